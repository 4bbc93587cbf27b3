using UnityEngine;

/// <summary>
/// Moves the object vertically at speed, reversing every 2 seconds.
/// </summary>
public class ButtonAnim : MonoBehaviour
{
	// Use this for initialization
	public float speed = 5f;
	void Start ()
	{
		Invoke("ButtonMovement", 2f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Translate(0, speed * Time.deltaTime, 0);
	}

	void ButtonMovement()
	{
		// It reschedules itself, so the reversal repeats.
		Invoke("ButtonMovement", 2f);
		speed = -speed;
	}
}
