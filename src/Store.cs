/*
 * Shows store messages and credits purchased coins to the _GOLD_ total in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour {

    public Text Info;
    int myCoin;
    public GameObject PurchaseInfo;


	// Use this for initialization
	void Start ()
    {
        myCoin = PlayerPrefs.GetInt("_GOLD_",300);
        Info.text = "Welcome to our Store";
	
	}
	


    public void InfoPurchasing(string s)
    {
        Info.text = s;
    }

    public void SuccessPurchasing(int c,bool success = true)
    {
        // The info panel opens for both outcomes, and only a success changes the coin total.
        OpenPurchaseInfo(true);

        if (success)
        {
            // Adds to the stored total and uses 300 when the key is missing, so a first purchase
            // of 150 stores 450.
            PlayerPrefs.SetInt("_GOLD_", c + PlayerPrefs.GetInt("_GOLD_",300));
            InfoPurchasing("Thank you! " + c + " Coins has been successfully added to your account");
        }
        else
        {
            InfoPurchasing("Unexpected Error! Try again Later.");
        }

    }

    public void ExitStore()
    {
        Application.LoadLevel(0);
    }

    public void OpenPurchaseInfo(bool b)
    {
        PurchaseInfo.SetActive(b);
    }
}
