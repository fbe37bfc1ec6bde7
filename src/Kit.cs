/*
 * Passes a ready-or-reset signal from a placed kit to the one behaviour its flags pick, and shows
 * or hides its rotate and drag buttons. Init stores the flag and routes it through ChooseTool to
 * the matching component's Ready or Reset. It then hides the buttons, which SelectedObject shows
 * again through Selected.
 */
using UnityEngine;

public class Kit : MonoBehaviour
{
    public bool isSlider;
    public bool isLauncher;
    public bool isBridge;
    public bool isSwitcher;
    public bool isCamera;
    public bool isLightSwitch;

    public GameObject RotButton;
    public GameObject DragButton;


    bool ready;
	 
	/// <summary>
	/// Takes the name of the topmost ancestor, or keeps its own name when it has no parent, so
	/// SelectedObject's name comparison sees the root's name.
	/// </summary>
	void Awake () {
        var p = transform.root;
        if (p)
            name = p.name;
    }
	
    public void Selected(bool _s)
    {
        RotButton.SetActive(_s);
        DragButton.SetActive(_s);
    }

	public void Init(bool r)
    {
        ready = r;
        ChooseTool(); 
        Selected(false);
    }

    void ChooseTool()
    {
        // Flags are checked in this fixed order and only the first one set runs; with none set,
        // Init only hides the buttons.
        if (isSlider)
            Slider();
        else if (isLauncher)
            Launcher();
        else if (isBridge)
            Bridge();
        else if (isSwitcher)
            Switcher();
        else if(isCamera)
            Camera();
        else if(isLightSwitch)
            LightSwitch();
    }

    void Slider()
    {
        if (ready)
            GetComponent<Slider>().Ready();
        else
            GetComponent<Slider>().Reset();
    }

    void Launcher()
    {
        if (ready)
            GetComponent<KitLauncher>().Ready();
        else
            GetComponent<KitLauncher>().Reset();
    }

    void Bridge()
    {
        if (ready)
            GetComponent<Bridge>().Ready();
        else
            GetComponent<Bridge>().Reset();
    }

    void Switcher()
    {
        if (ready)
            GetComponent<Switcher>().Ready();
        else
            GetComponent<Switcher>().Reset();
    }

    void Camera()
    {
        if (ready)
            GetComponent<CameraKit>().Ready();
        else
            GetComponent<CameraKit>().Reset();
    }

    void LightSwitch()
    {
        if (ready)
            GetComponent<KitLightSwitch>().Ready();
        else
            GetComponent<KitLightSwitch>().Reset();
    }

    /// <summary>
    /// Hands the current world position and rotation to the Identity component on this object.
    /// </summary>
    public void SetPosition()
    {
        var pos = transform.position;
        var rot = transform.rotation;

        GetComponent<Identity>().SetTransform(pos, rot);
    }

}
