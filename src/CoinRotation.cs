/*
 * Makes a coin drift toward the object found as "Sphere" while InitializingScript's magnet flag is
 * set and it is within 3.5 units, at 20 units per second. Otherwise the coin moves back toward the
 * local position it had at Start, at the same speed.
 */
using UnityEngine;

public class CoinRotation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		originalPos = transform.localPosition;
		player = GameObject.Find("Sphere");
	}
	
	// Update is called once per frame
	void Update ()
	{
        if(InitializingScript.magneteffectunable)
        {
            if (Vector3.Distance(transform.position, player.transform.position) < 3.5)
            {
			    transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 20 * Time.deltaTime);
            }
            else
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, originalPos, 20 * Time.deltaTime);
            }
        }
        else
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, originalPos, 20 * Time.deltaTime);
        }
	}

	/// <summary>
	/// Local position captured in Start, which is the point the coin returns to when not attracted.
	/// </summary>
	Vector3 originalPos;
	public GameObject player;
	float rotSpeed = 150.0f;
}
