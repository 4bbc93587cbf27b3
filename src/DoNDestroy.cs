using UnityEngine;

public class DoNDestroy : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(transform.gameObject);	
	}
	
	void Start()
	{
		
	}

	void Update ()
	{
		
	}

}
