/*
 * Cycles through pages one at a time, showing the new page and hiding the one just left.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pagination : MonoBehaviour {

    public GameObject[] pages;
    public Button NextButton, PrevButton;


    /// <summary>
    /// Both start at 0, so page 0 is taken to be the page shown at first.
    /// </summary>
    int activePage, prevPage;

    public void Next()
    {
        prevPage = activePage;
        activePage++;
        ShowPage();
    }

    public void Prev()
    {
        prevPage = activePage;
        activePage--;
        ShowPage();
    }

    void ShowPage()
    {
       
        int lp = pages.Length;

        // Wraps around at both ends: with 3 pages, Next from page 2 goes to 0 and Prev from page 0
        // goes to 2.
        if (activePage == lp)
            activePage = 0;
        else if (activePage < 0)
            activePage = lp-1;


        pages[activePage].SetActive(true);
        pages[prevPage].SetActive(false);

    }
}
