using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (!ScoreManager.GameOver && !InitializingScript.TimeIsPaused)
        {
            transform.Translate(0, ScoreManager.speed, 0);
        }

    }

}
