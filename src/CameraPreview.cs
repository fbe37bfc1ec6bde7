/*
 * Clicking this object snaps FocusCam to Cam's position, rotation and field of view.
 */
using UnityEngine;

public class CameraPreview : MonoBehaviour 
{	
	public Transform Cam;

	public void Preview () 
	{
		GameObject.Find("FocusCam").GetComponent<CameraFocus>().FocusSelectedCam(Cam.transform);
	}

	void OnMouseDown()
	{
		Preview();
	}
}
