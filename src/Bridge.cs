/*
 * Spawns and clears physics dominos over this bridge's marker transforms. Ready hides each
 * marker's mesh, places a Domino clone half a unit below it, colours it and names it kitName.
 * Reset shows the markers again and destroys every object tagged Domino that carries that name.
 */
using UnityEngine;

public class Bridge : MonoBehaviour {

	public Transform[] DominoChild;
	public GameObject Domino;

	private string kitName;
	public bool hasDomino;

	private Color color;

	// Use this for initialization
	void Start () 
	{
		// The instance ID makes the name specific to this bridge, so Reset removes only the
		// dominos this bridge spawned.
		kitName = string.Empty + gameObject.GetInstanceID();
	}

    public void Ready()
	{
		if(hasDomino)
		{
			color = GetComponent<ColorController>().MyColor(true);

			foreach(Transform child in DominoChild)
			{
				child.transform.gameObject.GetComponent<MeshRenderer>().enabled = false;

				Vector3 pos = child.transform.position;
				pos.y -= 0.5f;
				GameObject newDomino = Instantiate(Domino, pos, child.transform.rotation);
				// Kinematic is turned off so physics moves the spawned domino.
				newDomino.GetComponent<Domino>().staticDomino = true;
				newDomino.GetComponent<Rigidbody>().isKinematic = false;
				newDomino.name = kitName;
				newDomino.GetComponent<ColorController>().ChangeColor(color, true);
			}
		}
	}

	public void Reset()
	{
		
		if(hasDomino)
		{
			foreach(Transform child in DominoChild)
			{
				child.transform.gameObject.GetComponent<MeshRenderer>().enabled = true;
			}

			GameObject[] dominos = GameObject.FindGameObjectsWithTag("Domino");
			foreach(GameObject old in dominos)
			{
				if(old.name == kitName)
				{
					Destroy(old.gameObject);
				}
			}
		}
	}
}
