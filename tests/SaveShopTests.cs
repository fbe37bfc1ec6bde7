/*
 * Checks that a game saved in one Host.Start run comes back in a later run, and that the shop adds
 * coins only when the store stub pays. The save panel is prefilled with the game name, rejects an
 * empty one and writes the pieces' names, kits and allowances through Saver. Coins persist through
 * PlayerPrefs.
 */
using SaveGameFree;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class SaveShopTests : Play
{
    [Fact]
    public void SavedGameLoadsBackInALaterRun()
    {
        Host.Start(0);
        Host.Click("New");
        Host.Type("GameName", "omega");
        Host.Click("Create");
        Host.Click("Save");
        Assert.Equal("omega", TextOf("SaveName"));
        // An empty save name gives the error and writes nothing new.
        Host.Type("SaveName", "");
        Host.Click("SaveGame");
        Assert.Equal("Error Saving! Enter GameName", TextOf("SaveInfo"));
        Host.Type("SaveName", "omega");
        Host.Click("SaveGame");
        Assert.True(Saver.Load<DominoData>("omega").isEmpty);

        Host.Click("Starter");
        Host.Click("CloneStarter");
        Host.Click("ToolBox");
        Host.Click("Domino1");
        Host.Tap(400, 475);
        Host.Click("Blue");
        Host.Click("ToolBox");
        Host.Click("Slider");
        Host.Tap(300, 375);
        Host.Click("SaveGame");
        Assert.Equal("omega has been saved!", TextOf("SaveInfo"));
        // 300 minus one domino and one slider kit of 5 gives 294.
        Assert.Equal(294, PlayerPrefs.GetInt("_GOLD_"));
        DominoData data = Saver.Load<DominoData>("omega");
        Assert.Equal(new[] { "Domino-0" }, data.name);
        Assert.Equal(new[] { "Kit-0" }, data.kitName);
        // The saved allowance for the slider kit is 9 after one placement.
        Assert.Equal(new[] { 9 }, data.maxBuild);

        Host.Start(0);
        Host.Click("Load");
        Host.Click("omega");
        Host.Wait(0.1f);
        Assert.Equal(new Vector3(0, 0.5f, 18.5f), Host.Find("DominoContainer/Domino-0").transform.position);
        Assert.Equal(Color.blue, Host.Find("Domino-0/Body").GetComponent<Renderer>().materials[0].color);
        // The kit is compared within 1e-4 and is not required to be exact.
        Assert.True(Vector3.Distance(new Vector3(-2, 0.5f, 16.5f), Host.Find("KitContainer/Kit-0").transform.position) < 1e-4f);
        Assert.Equal("Coin: 294", TextOf("CoinText"));
        Host.Click("Starter");
        Host.Click("CloneStarter");
        Host.Click("ToolBox");
        Host.Click("Domino0");
        Host.Tap(500, 475);
        // A piece placed after loading is numbered from 1.
        Assert.NotNull(Host.Find("DominoContainer/Domino-1"));

        // A loaded kit deleted before saving is not written back.
        Host.Tap("Kit-0");
        Host.Click("Delete");
        Host.Click("Save");
        Host.Click("SaveGame");
        // The deleted kit leaves no kit names, and the domino list holds the loaded one and the
        // new one.
        Assert.Empty(Saver.Load<DominoData>("omega").kitName);
        Assert.Equal(2, Saver.Load<DominoData>("omega").name.Count);
    }

    [Fact]
    public void ShopAddsCoinsOnlyWhenTheStorePays()
    {
        Host.Start(2);
        Host.Click("Buy150");
        Assert.NotNull(Host.Find("PurchaseInfo"));
        // The stub declines by default, so the error shows and the balance keeps its 300 fallback.
        Assert.Equal("Unexpected Error! Try again Later.", TextOf("Info"));
        Assert.Equal(300, PlayerPrefs.GetInt("_GOLD_", 300));
        Host.Click("ClosePurchase");
        Assert.Null(Host.Find("PurchaseInfo"));

        UnityPurchasing.AnswerPaidForTests(true);
        try
        {
            Host.Click("Buy500");
        }
        finally
        {
            // The paid flag is static, so it is reset even if the click throws, keeping later
            // tests unpaid.
            UnityPurchasing.AnswerPaidForTests(false);
        }
        // A paid purchase of 500 raises 300 to 800.
        Assert.Equal(800, PlayerPrefs.GetInt("_GOLD_"));
        Assert.Equal("Thank you! 500 Coins has been successfully added to your account", TextOf("Info"));

        Host.Click("Restore");
        Assert.Contains("ReStorePurchases FAIL. Not supported", Screen.ToString());
        Host.Click("Exit");
        Assert.Equal(0, Engine.LoadedScene);
    }
}
