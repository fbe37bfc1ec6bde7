/*
 * Holds an object's id, clone id, name, pose and two colors so they can be recorded and read back.
 */
using UnityEngine;

public class Identity : MonoBehaviour {
	public int ID;
	int cloneId;
	public Transform me;
	public string name;
	public Vector3 pos;
	public Quaternion rot;
	public Color colordomino;
	public Color colorkit;
	/// <summary>
	/// Captures the starting position, rotation and name of me, plus the domino and kit colors from
	/// ColorController.
	/// </summary>
	void Start() {
		SetTransform (me.transform.position, me.transform.rotation);
		name = me.name;
		colordomino = GetComponent<ColorController> ().MyColor (true);
		colorkit = GetComponent<ColorController> ().MyColor (false);
	}

	public int GetID() {
		return ID;
	}
	public void SetCloneID(int i) {
		cloneId = i;
	}
	public int GetCloneID() {
		return cloneId;
	}
	public void SetName() {
		name = me.name;
	}
	public void SetTransform(Vector3 p, Quaternion r) {
		pos = p;
		rot = r;
	}
	public void SetColor(Color c, bool isdomino) {
		if (isdomino)
			colordomino = c;
		else
			colorkit = c;
	}
	/// <summary>
	/// Destroys the object of me, which may differ from the object holding this component.
	/// </summary>
	public void Delete() {
		Destroy (me.gameObject);
	}
}
