/*
 * Holds a ball frozen until Ready lets physics move it, and Reset freezes it again at its start
 * position.
 */
using UnityEngine;

public class Slider : MonoBehaviour {

	public GameObject Ball;
    Vector3 ballStartPos;
    

	// Use this for initialization
	void Start ()
    {
        // Recorded once, so each Reset returns the ball to the position it had at Start.
        ballStartPos = Ball.transform.position;
        
	}
	

    public void Ready()
    {
        Ball.GetComponent<Rigidbody>().isKinematic = false;
    }

    public void Reset()
    {
        Ball.GetComponent<Rigidbody>().isKinematic = true;
        Ball.transform.position = ballStartPos;
    }
}
