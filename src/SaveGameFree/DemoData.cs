/*
 * A serializable save record holding a click count, a position and a name; ToString prints all
 * three.
 */
using System;
using UnityEngine;

namespace SaveGameFree
{
    [Serializable]
    public class DemoData
    {
        public int clickCount;
        public Vector3 pos;
        public string yourName = "Enter Your Name";

        public override string ToString()
        {
            return string.Format("[DemoData] Click Count: {0}, Your Name: {1}, Position: {2}", this.clickCount, this.yourName, this.pos);
        }
    }
}
