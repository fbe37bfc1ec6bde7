/*
 * Switches scenes by build index and toggles the menu panel.
 */
using UnityEngine;

public class Menu : MonoBehaviour {


    public GameObject MenuPanel;
    bool open;

    public void GoToMainMenu()
    {
        Application.LoadLevel(0);
    }

    public void GoToShop()
    {
        Application.LoadLevel(2);
    }

    public void OpenPanel()
    {
        // open starts false, so the first call shows the panel and the next hides it.
        open = !open;

        MenuPanel.SetActive(open);
    }
}
