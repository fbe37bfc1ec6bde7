/*
 * Serializable record of one game's layout. Index i across pos, rot, name, identity and color
 * describes one domino, and the kit lists describe kits the same way, with extra kit colours and a
 * build count for each kit.
 */
using UnityEngine;
using System.Collections.Generic;


namespace SaveGameFree
{
    [System.Serializable]
    public class DominoData
    {
        public bool isEmpty; //no save data or data deleted    

        public List<int> dominoCount;
        public List<int> identity;
        public List<string> name;
        public List<Vector3> pos;
        public List<Quaternion> rot;
        public List<Color> color;

        public List<int> kitCount;
        public List<int> kitIdentity;
        public List<string> kitName;
        public List<Vector3> kitPos;
        public List<Quaternion> kitRot;
        public List<Color> kitDominoColor;
        public List<Color> kitColor;
        public List<int> maxBuild;

        /// <summary>
        /// Each is one less than the number of pieces saved of that kind.
        /// </summary>
        public int cloneCount, kitCloneCount;

        void Start()
        {


        }

        public override string ToString()
        {
            return string.Empty;
        }

    }
}
