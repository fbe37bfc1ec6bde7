/*
 * SetCamera turns off every tagged camera and the default camera first. With -1 it re-enables the
 * default camera's controls; any other index enables the matching kit camera and remembers it.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

	public GameObject DefCamera;
	private GameObject LastActive;

	// Use this for initialization
	void Start () 
	{
	}
	
	public void SetCamera (int cam) 
	{
		if(cam == -1)
		{
			DisableAllCameras();
			DefCamera.GetComponent<CameraTransform>().enabled = true;
		}
		else
		{
			DisableAllCameras();
			// The camera is found by name, so index 3 finds "Cam-3".
			GameObject c = GameObject.Find("Cam-" + cam);
			c.GetComponent<Kit>().Init(true);
			c.GetComponent<CameraTransform>().enabled = true;
			LastActive = c;
		}
	}

	private void DisableAllCameras()
	{
		GameObject[] cameras = GameObject.FindGameObjectsWithTag("Camera");
		foreach(GameObject cam in cameras)
		{
			cam.GetComponent<Kit>().Init(false);
			cam.GetComponent<CameraTransform>().enabled = false;
		}

		DefCamera.GetComponent<CameraTransform>().enabled = false;
	}
}
