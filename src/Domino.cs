/*
 * Drives one placed domino or kit piece. It shows its rotate and drag buttons only while Cloner's
 * selection name matches its own. It turns horizontal drags into clones through
 * Cloner.DuplicateDomino and plays a sound on its first hit by another domino or hitter. It
 * remembers a home pose, which SetPosition records and passes to Identity and ResetPosition
 * restores along with the hit state. Static pieces skip input but still react to collisions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Domino : MonoBehaviour
{
	public bool staticDomino = false;

	private bool done = false;

	public bool selected = true;

	private Rigidbody rb;
	/// <summary>
	/// Countdown after a hit; when it expires the rigidbody mass is set to 2.
	/// </summary>
	private float delay=0.1f;
	private Vector3 myPos;
	private Quaternion rot;

	private bool rotate = false;
	private bool move = false;
	private bool hitted = false;
	private bool onDrag = false;

	public Quaternion lastDominoRotation;

	public GameObject RotButton;
	public GameObject DragButton;

	private Cloner Cloner;

	/// <summary>
	/// Pixel thresholds for the next right and left clone; each crossing moves the threshold 100
	/// further out.
	/// </summary>
	private float dragx = 100f;
	private float dragxn = -100f;
	private float lastdragx = 0;
	private float lastdragxn = 0;

	private float dX = 0;
	private float dY = 0;
	private float duplicateDelay = 0;
	private float temps;

	private Vector3 dragOrigin;

	bool _duplicate = false;

	// Start is called before the first frame update
	private void Start()
	{
		rb = GetComponent<Rigidbody>();
		myPos = transform.position;
		rot = transform.rotation;

		Cloner = GameObject.Find("Cloner").GetComponent<Cloner>();

		Selected(selected);
	}

	// Update is called once per frame
	private void Update()
	{
		if (done)
		{
			delay -= Time.deltaTime;
			if (delay <= 0)
			{
				rb.mass = 2;
				done = false;
			}
		}

		if (IsPointerOverUIObject())
		{
			return;
		}


		if (staticDomino)
			return;

		if (Input.GetMouseButtonDown(0))
		{
			CheckSelected();
		}
		if (Input.GetMouseButtonUp(0))
		{
			CheckSelected();
		}
		if (!Input.GetMouseButton(0))
		{
			_duplicate = false;
		}
	}

	private void OnMouseDown()
	{
		if (staticDomino)
			return;


		if (IsPointerOverUIObject())
		{
			return;
		}

		Cloner.SetSelectedDomino(this.gameObject);

		CheckSelected();

		dragOrigin = Input.mousePosition;
	}

	public void CheckSelected()
	{
		if (staticDomino)
			return;

		string selected = Cloner.GetSelectedDomino();

		bool result = false;

		// Selection is by name, so pieces sharing a name would all show their buttons.
		if (selected == name)
		{
			result = true;
		}
		if (tag == "Domino")
		{
			RotButton.SetActive(result);
			DragButton.SetActive(result);
		}
	}

	public void Selected(bool _s)
	{
		if (staticDomino)
			return;

		RotButton.SetActive(_s);
		DragButton.SetActive(_s);
	}

	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Domino" || other.gameObject.tag == "Hitter")
		{
			done = true;

			PlaySound();
			// hitted is set after PlaySound, so the sound plays on the first hit only, until
			// ResetPosition clears it.
			hitted = true;
		}
	}

	public void ResetPosition()
	{
		transform.position = myPos;
		transform.rotation = rot;

		done = false;
		delay = 0.1f;
		hitted = false;
	}

	public void SetPosition()
	{
		myPos = transform.position;
		rot = transform.rotation;

		GetComponent<Identity>().SetTransform(myPos, rot);

	}

	private void PlaySound()
	{
		if (hitted) return;
		GetComponent<AudioSource>().Play();
	}

	private void OnMouseDrag()
	{
		if (staticDomino)
			return;

		// Duplicate when Drag on the domino

		CheckSelected();
		if (IsPointerOverUIObject())
		{
			return;
		}


		Vector3 pos_move = Input.mousePosition - dragOrigin;

		// Dragging 250 pixels right crosses 100 in one frame (clone, threshold 200) and 200 in a
		// later one (second clone, threshold 300); frames without a crossing pass 0, which
		// DuplicateDomino ignores.
		if (pos_move.x > dragx && pos_move.x != lastdragx)
		{
			lastdragx = pos_move.x;
			dragx = dragx + 100;
			dX = 1f;
		}
		else if (pos_move.x < dragxn && pos_move.x != lastdragxn)
		{
			lastdragxn = pos_move.x;
			dragxn = dragxn - 100;
			dX = -1f;
		}
		else
		{
			dX = 0;
		}

		Cloner.DuplicateDomino(dX, 0);


	}

	private bool IsPointerOverUIObject()
	{
		PointerEventData pointerData = new PointerEventData(EventSystem.current);
		pointerData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(pointerData, results);
		return results.Count > 0;
	}
}
