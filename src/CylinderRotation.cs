/*
 * Turns the object it sits on about Y to steer, sharing its direction state through ScoreManager's
 * static left and right flags. Arrow keys set the flags, and goLeft and goRight also set them,
 * turn one step at once and play the ball's tilt clip. Each frame Update keeps turning by
 * ScoreManager.RotateSpeed degrees in the flagged direction while the game is not over and time is
 * not paused.
 */
using UnityEngine;

public class CylinderRotation : MonoBehaviour
{
    public GameObject ball;
    public GameObject spawner;
	public AnimationClip leftRotate;
	public AnimationClip rightRotate;

	// Use this for initialization
	void Start ()
	{
        
	}
	
	// Update is called once per frame
	void Update ()
	{
        if(Input.GetKeyDown(KeyCode.LeftArrow) && !InitializingScript.TimeIsPaused)
        {
            ScoreManager.left = true;
            ScoreManager.right = false;
        }
        if(Input.GetKeyDown(KeyCode.RightArrow) && !InitializingScript.TimeIsPaused)
        {
            ScoreManager.left = false;
            ScoreManager.right = true;
        }

        // The turn is a fixed angle per frame with no Time.deltaTime scaling, so the turning rate
        // follows the frame rate.
        if(ScoreManager.right && !ScoreManager.GameOver && !InitializingScript.TimeIsPaused)
        {
            transform.Rotate(0, ScoreManager.RotateSpeed, 0);
        }
        if(ScoreManager.left && !ScoreManager.GameOver && !InitializingScript.TimeIsPaused)
        {
            transform.Rotate(0, -ScoreManager.RotateSpeed, 0);
        }
	}

    /// <summary>
    /// Gives an immediate step in addition to the per-frame turn that starts because the left flag
    /// is now set.
    /// </summary>
    public void goLeft()
    {
        if(!ScoreManager.GameOver && !InitializingScript.TimeIsPaused)
        {
            transform.Rotate(0, -ScoreManager.RotateSpeed, 0);
            ball.GetComponent<Animation>().clip = leftRotate;
            ball.GetComponent<Animation>().Play();
            ScoreManager.left = true;
            ScoreManager.right = false;            
        }
    }
    
    public void goRight()
    {
        if(!ScoreManager.GameOver && !InitializingScript.TimeIsPaused)
        {
            transform.Rotate(0, ScoreManager.RotateSpeed, 0);
            ball.GetComponent<Animation>().clip = rightRotate;
            ball.GetComponent<Animation>().Play();
            ScoreManager.left = false;
            ScoreManager.right = true;            
        }
    }
}
