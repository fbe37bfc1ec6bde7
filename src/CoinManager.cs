/*
 * Holds the coin balance, loaded from PlayerPrefs with a default of 300 and written back only when
 * SaveCoin is called; every change refreshes the label. Deductions are not bounded here, so
 * callers check GetCoin first.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinManager : MonoBehaviour
{
    private int coin;
    public Text CoinText;
    // Start is called before the first frame update
    void Start()
    {
        coin = PlayerPrefs.GetInt("_GOLD_",300);
        DisplayCoin(coin);
    }

    public int GetCoin()
    {
        return coin;
    }

    public void DeductCoin(int c)
    {
        coin -= c;
        DisplayCoin(coin);
    }

    public void AddCoin(int c)
    {
        coin += c;
        DisplayCoin(coin);
    }

    void DisplayCoin(int c)
    {
        CoinText.text = "Coin: "+c;
    }

    public void SaveCoin()
    {
        PlayerPrefs.SetInt("_GOLD_", coin);
    }
}
