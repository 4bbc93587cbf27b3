using UnityEngine;

public class SetUpMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (!ScoreManager.GameOver)
            GetComponent<Rigidbody>().velocity = new Vector3(0, -1, 0);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
