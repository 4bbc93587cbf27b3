using UnityEngine;

public class FollowScript : MonoBehaviour
{
    public GameObject player;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Only the player's z is followed; x and y keep their current values.
        transform.position = new Vector3(transform.position.x, transform.position.y, player.transform.position.z);
	}
}
