using UnityEngine;
using System.Collections.Generic;

namespace SaveGameFree
{
    /// <summary>
    /// Contents of the "gamedata" file, listing every profile name so duplicates can be refused.
    /// </summary>
    [System.Serializable]
    public class GameData
    {
        //to check if the game name is taken
        //save all profile created
        public List<string> gamename;
    }
}
