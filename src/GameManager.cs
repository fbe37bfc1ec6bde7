/*
 * Drives the edit and play cycle of the domino scene. Play shows a three-second countdown and
 * switches to the play camera. When the countdown runs out, it releases dominoes, kits and the
 * starter into physics. Reset puts them back into edit mode. It also toggles the tool panel,
 * stores the chosen build index and recolors whatever the Cloner reports as selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public GameObject Cam;
	public GameObject DominoControlCanvas;
	public GameObject MainToolBoxCanvas;
    public GameObject FocusCam;
	public GameObject TimerPanel;
	public Text TimerText;
	public Color[] colors;
	/// <summary>
	/// Seconds left in the countdown; Play sets it back to 3.
	/// </summary>
	float timer = 3;

	bool play;
	bool openMainTool;
	bool doneCounter;
	int ToBuildIndex;
	public GameObject CameraListPanel;
	public Button[] CameraButton;
	public Transform KitContainer;
	public Transform DominoContainer;
	public GameObject ColorPanel;

	bool isDominoToChangeColor=true;
	Vector3 currentPos = Vector3.zero;
	Quaternion currentRot = Quaternion.identity;
	void Update() {
		// doneCounter stops the countdown after it fires once, until Reset clears it.
		if (play && !doneCounter) {
			timer -= Time.deltaTime;
			// N0 shows whole rounded seconds, so 2.4 reads 2.
			TimerText.text = "" + timer.ToString ("N0");
			if (timer <= 0) {
				doneCounter = true;
                TimerPanel.SetActive (false);
                InitDomino(true);
            }
		}
	}

	/// <summary>
	/// When r is true, this hides the edit controls and focus camera and turns on the play camera;
	/// false reverses it.
	/// </summary>
	void Init(bool r) {
        DominoControlCanvas.SetActive (!r);
		FocusCam.SetActive (!r);
		GameObject.Find("Cloner").GetComponent<Cloner>().onPreview = r;
        Cam.SetActive (r);
	}

	void InitDomino(bool r) {
        DominoReady(r);
        KitReady(r);
        StarterReady(r);
    }

	public void Play() {
		if (play)
			return;
        timer = 3;
        play = true;
		TimerPanel.SetActive (true);
		CameraListPanel.SetActive (true);
        Init (true);
	}

	public void Reset() {
        InitDomino(false);
        Init (false);
		KitReady (false);
        play = false;
        doneCounter = false;
		TimerPanel.SetActive (false);
		CameraListPanel.SetActive (false);
	}
	/// <summary>
	/// When r is true, isKinematic is cleared so physics moves each domino. When false, each domino
	/// is frozen, returned to its stored position and given a mass of 0.1.
	/// </summary>
	void DominoReady(bool r) {
		foreach (Transform it in DominoContainer) {
			it.GetComponent<Rigidbody> ().isKinematic = !r;
			it.GetComponent<Domino> ().Selected (!r);
			if (!r) {
				it.GetComponent<Domino> ().ResetPosition ();
				it.GetComponent<Rigidbody> ().mass = 0.1f;
				it.GetComponent<Domino> ().CheckSelected ();
			}
		}
	}
	void StarterReady(bool r) {
		GameObject starter = GameObject.FindGameObjectWithTag ("Starter");
		starter.GetComponent<Starter> ().Init (r);
	}
	/// <summary>
	/// Camera kits are numbered from 1 in container order, so the second camera kit becomes Cam-2
	/// and uses CameraButton[2]. CameraButton therefore needs one more entry than there are camera
	/// kits. Camera kits are only re-initialised when r is false.
	/// </summary>
	void KitReady(bool r) {
        CameraButton[0].gameObject.SetActive(r);
        int index = 1;
		foreach (Transform it in KitContainer) {
			if (it.GetComponent<Kit>().isCamera) {
				it.name = "Cam-" + index;
				CameraButton [index].gameObject.SetActive (r);
				if (!r) 
					it.GetComponent<Kit> ().Init (r);
				index++;
			}
			else
				it.GetComponent<Kit> ().Init (r);
		}
	}
	public void SetToBuild(int i) {
		ToBuildIndex = i;
		OpenMainToolBoxPanel ();
	}

	public int GetToBuild() {
		return ToBuildIndex;
	}

	public void OpenMainToolBoxPanel() {
		openMainTool = !openMainTool;
		MainToolBoxCanvas.SetActive (openMainTool);
	}
	public void SetObjectToChangeColor(bool isDomino) {
		isDominoToChangeColor = isDomino;
		string title = "Change Domino Color";
		if (!isDomino)
			title = "Change Kit Color";
		GameObject.Find ("ColorGuideTitle").GetComponent<Text> ().text = title;
	}
	/// <summary>
	/// colors must hold index i. Nothing changes when the Cloner reports no selected domino.
	/// </summary>
	public void ChangeSelectedColor(int i=0) {
		Color col = colors [i];
		string name = GameObject.Find ("Cloner").GetComponent<Cloner> ().GetSelectedDomino ();
		if (name != null) {
			GameObject d = GameObject.Find (name);
			d.GetComponent<ColorController> ().ChangeColor (col, isDominoToChangeColor);
		}
	}
}
