/*
 * Positions this camera in three ways. SetTarget jumps it to a fixed height, 10 units behind a
 * transform. FocusTopCam makes Update glide it at 150 units per second until it is over the
 * target's x and z. FocusSelectedCam copies another camera's pose and field of view and stops the
 * glide. Start records the rotation and field of view that these calls restore.
 */
using UnityEngine;

public class CameraFocus : MonoBehaviour {

	private Transform Target;
	private Quaternion defRot = Quaternion.identity;
	private bool focus;

	private float speed = 150.0f;
	private float defFOV;

	// Use this for initialization
	void Start () 
	{
		defRot = transform.rotation;
		defFOV = GetComponent<Camera>().fieldOfView;
	}

	public void SetTarget(Transform t)
	{
		if(t == null)
		{
			return;
		}

		GetComponent<Camera>().fieldOfView = defFOV;

		Vector3 pos = t.transform.position;
		pos.z -= 10f;
		pos.y = 12.55f;

		transform.position = pos;
		transform.rotation = defRot;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Target == null)
		{
			return;
		}

		if(focus)
		{
			float Dist = speed * Time.deltaTime;

			Vector3 Target_Pos = new Vector3(Target.position.x, transform.position.y, Target.position.z);
			transform.position = Vector3.MoveTowards(transform.position, Target_Pos, Dist);

			// MoveTowards lands exactly on the target once it is within Dist, so the exact zero
			// test ends the glide.
			if(Vector3.Distance(transform.position, Target_Pos) == 0f)
			{
				focus = false;
			}
		}
	}

	public void FocusTopCam(Transform target)
	{
		GetComponent<Camera>().fieldOfView = defFOV;
		Target = target;
		focus = true;
	}

	public void FocusSelectedCam(Transform cam)
	{
		GetComponent<Camera>().fieldOfView = cam.GetComponent<Camera>().fieldOfView;
		focus = false;
		transform.position = cam.transform.position;
		transform.rotation = cam.transform.rotation;
	}
}
