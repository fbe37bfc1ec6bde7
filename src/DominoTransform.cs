/*
 * Lets the player spin or slide a root object with the mouse. A click in Update picks rotate or
 * drag mode from the tag of the collider it hits. Each drag frame then moves root and has its
 * Domino or Kit component record the new pose. When isCam is set, it also refreshes the camera
 * preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class DominoTransform : MonoBehaviour {
	public Transform root;
	public bool isCam;
	bool rotate;
	Vector3 screenPoint;
	Vector3 offset;
	Vector3 scanPos;
	Vector3 dragOrigin;
	float rotSpeed = 5.0f;
	float rotX;

	/// <summary>
	/// The mode stays as last set when the ray hits nothing or hits a collider with another tag.
	/// The ray reaches 1000 units.
	/// </summary>
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			Vector3 pos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
			var ray = Camera.main.ScreenPointToRay (pos);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 1000)) {
				if (hit.collider.tag == "Rot")
					rotate = true;
				else if (hit.collider.tag == "Drag")
					rotate = false;
			}
		}
	}

    void OnMouseDown() {
        dragOrigin = Input.mousePosition;
    }
    

	void OnMouseDrag() {
		if (rotate) {
			// Horizontal mouse motion times 5 gives degrees, which are converted to radians for
			// this RotateAround overload. For example, an axis value of 2 turns root by 10
			// degrees.
			rotX = Input.GetAxis ("Mouse X") * rotSpeed * Mathf.Deg2Rad;
			root.RotateAround (Vector3.up, rotX);
			if (root.tag == "Domino")
				root.gameObject.GetComponent<Domino> ().SetPosition ();
			else if (root.tag == "Kit" || root.tag == "Camera")
				root.gameObject.GetComponent<Kit> ().SetPosition ();
			if (isCam)
				root.GetComponent<CameraPreview> ().Preview ();
		} else {
            // The offset is measured from the press point rather than the last frame. It is scaled
            // to a tenth and laid on the ground plane, so for a full-screen camera, holding the
            // mouse half a screen width away moves root 0.05 units every frame.
            Vector3 diff = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
            Vector3 offset_mouse = new Vector3(diff.x*0.1f, 0, diff.y*0.1f);
            root.Translate(offset_mouse, Space.World);
            
            if (root.tag == "Domino")
                root.gameObject.GetComponent<Domino>().SetPosition();
            else if (root.tag == "Kit" || root.tag == "Camera")
                root.gameObject.GetComponent<Kit>().SetPosition();
            if (isCam)
                root.GetComponent<CameraPreview>().Preview();
		}
	}
}
