/*
 * Spawns a chosen starter tool at a fixed position and hides the panel, at most maxCloneStarter
 * times, which is once by default.
 */
using UnityEngine;

public class StarterTool : MonoBehaviour {


    public GameObject ToolPanel;
    public GameObject[] Tools;
    int cloneStarter;
    int maxCloneStarter = 1;

    public void ShowPanel(bool b)
    {
        ToolPanel.SetActive(b);
    }

    public void CloneStarter(int x)
    {
        // After the limit is reached, further calls do nothing and leave the panel open; x must be
        // a valid index into Tools.
        if (cloneStarter >= maxCloneStarter)
            return;

        var pos = new Vector3(0, 0.5f, 19.849f);
        Instantiate(Tools[x], pos, Quaternion.identity);

        cloneStarter++;
        ToolPanel.SetActive(false);
    }
}
