using UnityEngine;

public class TreeMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {

            transform.Translate(0, -0.03f, 0);

       transform.Rotate(0, 0.2f,  0);
    }
}
