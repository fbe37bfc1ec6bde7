/*
 * Drives the main menu (scene 0) and checks the scene it loads and the files Saver writes in the
 * fresh data folder. Creating a game rejects an empty or already used name. Loading lists one
 * button for each name in gamedata.
 */
using System.IO;
using SaveGameFree;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Reads the game name held by the build scene's SaveLoad input field.
    /// </summary>
    static string SaveName() { return GameObject.Find("SaveLoad").GetComponent<SaveLoad>().InputField.text; }

    [Fact]
    public void NewGameChecksTheNameAndOpensAnEmptyGame()
    {
        Host.Start(0);
        Host.Click("New");
        Host.Click("Create");
        Assert.Equal("Error Saving! Enter GameName", TextOf("InfoText"));
        Assert.Equal(Color.red, Host.Find("InfoText").GetComponent<UnityEngine.UI.Text>().color);

        Host.Type("GameName", "alpha");
        Host.Click("Create");
        Assert.Equal(1, Engine.LoadedScene);
        Assert.Equal("alpha", SaveName());
        // Creating a game writes an empty DominoData under its name and appends the name to the
        // gamedata list.
        Assert.True(Saver.Load<DominoData>("alpha").isEmpty);
        Assert.Equal(new[] { "alpha" }, Saver.Load<GameData>("gamedata").gamename);

        Host.Start(0);
        Host.Click("New");
        Host.Type("GameName", "alpha");
        Host.Click("Create");
        // A name already in gamedata is refused.
        Assert.Equal("alpha is not available", TextOf("InfoText"));
        Host.Click("Cancel");
        Assert.Null(Host.Find("NewGamePanel"));
    }

    [Fact]
    public void LoadListsTheSavedGamesAndOpensOne()
    {
        Saver.Save(new GameData { gamename = new System.Collections.Generic.List<string> { "alpha", "beta" } }, "gamedata");
        Host.Start(0);
        Host.Click("Load");
        // One GameButton clone is created for each saved name.
        Assert.Equal(2, Engine.FindAll<UnityEngine.UI.Button>().FindAll(b => b.name == "GameButton(Clone)").Count);

        Host.Click("beta");
        Assert.Equal(1, Engine.LoadedScene);
        // Choosing a game stores its name and a load flag of 1 in PlayerPrefs before the build
        // scene opens.
        Assert.Equal("beta", PlayerPrefs.GetString("_GAMENAME_"));
        Assert.Equal(1, PlayerPrefs.GetInt("_LOAD_"));
    }

    [Fact]
    public void MenuButtonsOpenTheirScenes()
    {
        Host.Start(0);
        Host.Click("Empty");
        Assert.Equal(1, Engine.LoadedScene);
        // Empty opens the build scene with no game name.
        Assert.Equal("", SaveName());

        Host.Start(0);
        Host.Click("Load");
        Host.Click("Back");
        Assert.Equal(0, Engine.LoadedScene);
        Host.Click("Shop");
        Assert.Equal(2, Engine.LoadedScene);

        Host.Start(0);
        Host.Click("Exit");
        Assert.True(Engine.QuitRequested);
    }
}
