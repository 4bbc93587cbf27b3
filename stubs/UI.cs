// Stand-in for Unity's UI: texts, images and buttons. A button's click is what the scene wires to it.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;

        /// <summary>A click does nothing unless the button is shown and interactable.</summary>
        public bool Click()
        {
            if (!gameObject.activeInHierarchy || !interactable)
                return false;
            onClick?.Invoke();
            return true;
        }
    }
}
