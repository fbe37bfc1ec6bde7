/*
 * Round-trips DominoData through Saver's JSON format in a fresh folder; loading the missing
 * gamedata file gives an empty name list.
 */
using System.IO;
using SaveGameFree;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaverTests
{
    [Fact]
    public void SavedGameLoadsBackAndAMissingFileLoadsEmpty()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Saver.Initialize(FormatType.JSON);

        Assert.Empty(Saver.Load<GameData>("gamedata").gamename);

        DominoData data = new DominoData { isEmpty = false, cloneCount = 1 };
        data.pos = new System.Collections.Generic.List<Vector3> { new Vector3(1, 0.5f, 2) };
        Saver.Save(data, "game");
        DominoData loaded = Saver.Load<DominoData>("game");

        // Fields not set before saving, such as kitName, load as empty lists.
        Assert.Equal(2f, loaded.pos[0].z);
        Assert.Equal(1, loaded.cloneCount);
        Assert.Empty(loaded.kitName);
    }
}
