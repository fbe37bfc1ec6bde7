/*
 * Shows a kit's rotate and drag buttons only on the piece whose name matches the one Cloner
 * reports as selected. Clicking a piece registers it with Cloner. Every instance checks again on
 * each mouse press and release, so the other pieces hide their buttons.
 */
using UnityEngine;

public class SelectedObject : MonoBehaviour {

    Cloner Cloner;
    Kit Kit;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            CheckSelected();


        if (Input.GetMouseButtonUp(0))
        {
            CheckSelected();
        }


    }

    void Start()
    {
        Cloner = GameObject.Find("Cloner").GetComponent<Cloner>();
        Kit = GetComponent<Kit>();

        // The buttons start shown and stay that way until the first mouse event triggers a check.
        SetSelected(true);
    }


    void OnMouseDown()
    {
        Cloner.SetSelectedDomino(this.gameObject);
        CheckSelected();
    }

    void CheckSelected()
    {
        var n = Cloner.GetSelectedDomino();
        bool isSelected = false;

        if (n == name)
            isSelected = true;

        SetSelected(isSelected);
    }

    void SetSelected(bool s)
    {
        Kit.Selected(s);
    }
}
