/*
 * Turns pointer and joystick input into a domino layout: taps on the ground place a piece, held
 * stick axes or drags on a piece clone the selection beside itself, and drags across the ground
 * pan the main camera. Placing and cloning both go through CloneDomino. It charges CoinManager,
 * consumes MaxBuild allowances for kits, parents and names the clone and makes it the new
 * selection. That one selected Transform is shared with deletion, the selection label, the focus
 * camera and each Domino's buttons. CloneLoad rebuilds saved pieces without charging.
 */
using System.Collections;
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Cloner : MonoBehaviour
{
	public Transform DominoContainer;

	public Transform KitContainer;

	public GameObject[] Domino;

	/// <summary>
	/// Remaining allowance per prefab index; only kit IDs above 3 consume it, DeleteDomino refunds
	/// it and CloneLoad overwrites it.
	/// </summary>
	public int[] MaxBuild;

	public Text SelectedDominoText;

	public GameObject[] Starter;

	public CoinManager CoinManager;

	private float temps;

	/// <summary>
	/// Blocks tap placement until an object tagged Starter exists; once cleared it stays false.
	/// </summary>
	private bool firstBuild = true;

	private Vector3 currentPos;

	private Vector3 desiredPos;

	private Vector3 dragOrigin;

	private Vector3 pubWorldPos;

	private bool onGround;

	public bool onPreview = false;

	private Transform SelectedDomino;

	private Transform LastSelected;

	private int kitCount = 0;

	/// <summary>
	/// Running counter behind the Domino-N names.
	/// </summary>
	private int cloneCount = 0;

	private int max = 100;

	private int cloneStarter = 0;

	private float space = 0.5f;

	private float radius = 0.5f;

	private int maxCloneCount = 500;

	private int maxCloneStarter = 1;

	private Color defaultDominoColor = Color.black;

	private float duplicateDelay = 0;

	private GameManager GameManager;

	private void Start()
	{
		GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	// Update is called once per frame
	private void Update()
	{
		if (onPreview)
			return;

		if (IsPointerOverUIObject())
		{
			return;
		}
		// Duplicate Horizontal
		var horizontal = CnInputManager.GetAxis("Horizontal");
		var vertical = CnInputManager.GetAxis("Vertical");
		// Holding the stick clones at once, then every 0.25 seconds; axes are rounded, so a tilt
		// of 0.6 clones one step and 0.4 none.
		if (horizontal != 0 || vertical != 0)
		{
			duplicateDelay -= Time.deltaTime;
			if (duplicateDelay <= 0)
			{
				duplicateDelay = 0.25f;

				DuplicateDomino(Mathf.Round(horizontal), Mathf.Round(vertical));
			}
		}
		else
		{
			duplicateDelay = 0;
		}

		// Zoom In/Out
		if (Input.touchCount == 2)
		{
			Camera.main.GetComponent<CameraZoom>().Zoom();
		}
		else
		{
			ObjectClicked();
		}
	}

	private void ObjectClicked()
	{
		Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;

		if (Input.GetMouseButtonDown(0))
		{
			onGround = false;
			if (Physics.Raycast(ray, out hit, 1000))
			{
				if (hit.collider.tag == "Ground")
				{
					temps = Time.time;

					dragOrigin = Input.mousePosition;

					onGround = true;
				}
				else
				{
					onGround = false;
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			// A tap is a release within 0.2 seconds of the last press that hit the ground.
			if (Time.time - temps < 0.2f)
			{
				if (GameObject.FindGameObjectWithTag("Starter") != null)
				{
					firstBuild = false;
				}
				if (Physics.Raycast(ray, out hit, 1000))
				{
					if (hit.collider.tag == "Ground")
					{
						Vector3 localpos = hit.point;

						// Build Domino Only once a starter exists
						if (!firstBuild)
						{
							// isDomino stays false here, so IDs above 3 are placed as kits.
							int toBuild = GameManager.GetToBuild();
							CloneDomino(localpos, Domino[toBuild].transform.rotation, toBuild);
						}
					}
				}
			}
		}

		if (Input.GetMouseButton(0))
		{
			if (onGround)
			{
				// dragOrigin stays fixed, so the camera keeps moving each frame while held: with a
				// full-screen camera, a drag of half the screen width to the right gives viewport
				// x 0.5 and a step of -0.2 on x.
				Vector3 pos_move = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
				Vector3 move = new Vector3(-pos_move.x * 0.4f, 0, -pos_move.y * 0.4f);

				Camera.main.transform.Translate(move, Space.World);

				GameObject.Find("FocusCam").GetComponent<CameraFocus>().SetTarget(Camera.main.transform);
			}
		}

	}

	public int RemainingCloneCount()
	{
		return cloneCount;
	}

	public int RemainingkitCount(int id)
	{
		return MaxBuild[id];
	}

	/// <summary>
	/// IDs 0 to 3 are dominoes costing 1 coin, and higher IDs are kits costing 5. With too few
	/// coins, or no allowance left for that kit, nothing is placed. isDomino is forced true for
	/// those low IDs and otherwise keeps the caller's value.
	/// </summary>
	private void CloneDomino(Vector3 worldPos, Quaternion rot, int toBuild = 0, bool isDomino = false, float gapX = 0.5f, float gapY = 2.5f, float x = 0f, float y = 0f)
	{
		int coin = CoinManager.GetCoin();
		
		if (toBuild <= 3)
		{
			if (coin < 1)
				return;

			isDomino = true;
		}
		else
		{
			if (coin < 5 || MaxBuild[toBuild] <= 0)
				return;
		}


		GameObject temp = Instantiate(Domino[toBuild], worldPos, rot);

		// The clone copies the selected piece's color for its channel; with no selection the last
		// color used, initially black, is kept.
		if (SelectedDomino != null)
		{
			defaultDominoColor = SelectedDomino.GetComponent<ColorController>().MyColor(isDomino);
		}

		if (isDomino)
		{
			cloneCount += 1;
			temp.name = "Domino-" + cloneCount;
			temp.transform.parent = DominoContainer;
			CoinManager.DeductCoin(1);
		}
		else
		{
			kitCount += 1;
			MaxBuild[toBuild] -= 1;
			temp.name = "Kit-" + kitCount;
			temp.transform.parent = KitContainer;
			CoinManager.DeductCoin(5);

			
		}
		print(MaxBuild[toBuild] + " "+toBuild);

		// Rename Pivot


		temp.GetComponent<Identity>().SetName();

		// Change Color

		temp.GetComponent<ColorController>().ChangeColor(defaultDominoColor, isDomino);

		// Set Selected Domino
		SetSelectedDomino(temp.transform.gameObject);

		// Duplicate Horizontal

		if (x == 0 && y == 0)
			return;
		
		// Offset is x*(1-gapX) along the Cloner's right and y*(1-gapY) along its back, applied in
		// the clone's local axes: domino x=1 moves 0.5, y=1 moves 1.5 forward; kit x=1 with gap 4
		// moves 3 against right.
		temp.transform.Translate(transform.right * (x-gapX*x));


		// Duplicate Vertical

		temp.transform.Translate(-transform.forward * (y-gapY*y));




	}

	/// <summary>
	/// Clones the selected piece at its pose; skipped with no selection, zero input or the ground
	/// selected. Kits and Camera-tagged objects use gap 4 and keep the kit path.
	/// </summary>
	public void DuplicateDomino(float x, float y)
	{
		if (x == 0 && y == 0)
			return;

		if (SelectedDomino != null && SelectedDomino.tag != "Ground")
		{
			float gapx = 0.5f; float gapy = 2.5f; bool dominoOnly = true;
			if (SelectedDomino.tag == "Kit" || SelectedDomino.tag == "Camera")
			{
				gapx = 4f;
				gapy = 4f;
				dominoOnly = false;
			}
			int toBuild = SelectedDomino.GetComponent<Identity>().GetID();

			CloneDomino(SelectedDomino.transform.position, SelectedDomino.transform.rotation, toBuild, dominoOnly, gapx, gapy, x, y);
		}
	}

	/// <summary>
	/// Rebuilds a saved piece without coin checks; each call overwrites the counter and, for kits,
	/// the allowance, so the last piece loaded sets them.
	/// </summary>
	public void CloneLoad(Vector3 pos, Quaternion rot, string name, int id, int cloneremaining, Color c, Color kc, bool isDomino, int kitMaxBuild = 0)
	{
		GameObject temp = Instantiate(Domino[id], pos, rot);

		if (isDomino)
		{
			temp.GetComponent<Domino>().selected = false;
			temp.transform.parent = DominoContainer;
			cloneCount = cloneremaining;
		}
		else
		{
			temp.GetComponent<Kit>().Selected(false);
			temp.transform.parent = KitContainer;
			kitCount = cloneremaining;
			MaxBuild[id] = kitMaxBuild;
		}
		 

		temp.name = name;

		// Change Color

		temp.GetComponent<ColorController>().ChangeColor(c, true);
		temp.GetComponent<ColorController>().ChangeColor(kc, false);
	}

	/// <summary>
	/// Refunds 5 coins and one allowance for kits and Camera-tagged objects, 1 coin otherwise, then
	/// removes the piece and clears the selection.
	/// </summary>
	public void DeleteDomino()
	{
		if (SelectedDomino != null)
		{
			if (SelectedDomino.tag == "Kit" || SelectedDomino.tag == "Camera")
			{
				int toBuild = SelectedDomino.GetComponent<Identity>().GetID();
				MaxBuild[toBuild] += 1;
				CoinManager.AddCoin(5);
			}
			else
			{
				maxCloneCount += 1;
				CoinManager.AddCoin(1);
			}

			SelectedDomino.GetComponent<Identity>().Delete();
			SelectedDomino = null;
			DisplaySelectedDomino();
		}
	}

	public void SetSelectedDomino(GameObject selectedObject)
	{
		if (selectedObject == null)
		{
			return;
		}
		SelectedDomino = selectedObject.transform;

		DisplaySelectedDomino();
	}

	private void DisplaySelectedDomino()
	{
		string result = "Nothing Selected";

		if (SelectedDomino != null)
		{
			result = SelectedDomino.name;
        }

		SelectedDominoText.text = string.Empty + result;

		// Also runs with no selection, passing null as the focus target.
		GameObject.Find("FocusCam").GetComponent<CameraFocus>().SetTarget(SelectedDomino);
	}

	public string GetSelectedDomino()
	{
		if (SelectedDomino != null)
		{
			return SelectedDomino.name;
		}

		return null;
	}

	public void FocusTopCam()
	{
		if (SelectedDomino == null)
		{
			return;
		}

		Camera.main.GetComponent<CameraFocus>().FocusTopCam(SelectedDomino.transform);
	}

	/// <summary>
	/// Any UI raycast hit under the mouse blocks world input for the frame.
	/// </summary>
	private bool IsPointerOverUIObject()
	{
		PointerEventData pointerData = new PointerEventData(EventSystem.current);
		pointerData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(pointerData, results);
		return results.Count > 0;
	}

}
