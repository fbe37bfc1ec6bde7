/*
 * Ready shows the kit's camera and lets its CameraTransform take input; Reset undoes both.
 */
using UnityEngine;

public class CameraKit : MonoBehaviour
{
	public GameObject cam;

    public void Ready()
	{
		cam.gameObject.SetActive(true);
		GetComponent<CameraTransform>().selected = true;
	}

	public void Reset()
	{
		cam.gameObject.SetActive(false);
		GetComponent<CameraTransform>().selected = false;
	}
}
