/*
 * Saves and restores the dominoes and kits placed in a game scene to a file named after the game.
 * On Start it reads the name and load flag from PlayerPrefs; a flag of 1 rebuilds the scene
 * through Cloner.CloneLoad, and any other value overwrites the file with an empty record. SaveData
 * snapshots the children of DominoContainer and KitContainer through their Identity components
 * into a fresh DominoData and writes it. LoadData replays those lists in the same index order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace SaveGameFree
{
    public class SaveLoad : MonoBehaviour
    {
        public Cloner cloner;
        public Text InfoText;
        public GameObject SaveLoadPanel;
        public GameObject LoadingPanel;
        public InputField InputField;


        /// <summary>
        /// Both Save passes share this record, so the domino lists from the first pass are still
        /// present when the kit pass writes the file.
        /// </summary>
        public DominoData dominoData;

        string fileName;
        bool isCanvasOpen;


        void Awake()
        {
            Saver.OnSaved += Saver_OnSaved;
            Saver.OnLoaded += Saver_OnLoaded;

            dominoData = new DominoData();

            Saver.Initialize(FormatType.JSON);
        }

        /// <summary>
        /// Unsubscribing keeps the static Saver events from calling handlers on a destroyed object.
        /// </summary>
        void OnDestroy()
        {
            Saver.OnSaved -= Saver_OnSaved;
            Saver.OnLoaded -= Saver_OnLoaded;
        }

        void Start()
        {
            fileName = PlayerPrefs.GetString("_GAMENAME_", string.Empty);
            int l = PlayerPrefs.GetInt("_LOAD_", 0);

            // Prefills the field, so a later SaveData writes to the same file unless the name is
            // edited.
            InputField.text = fileName;


            if (l == 1)
            {
                LoadData();
                LoadingPanel.SetActive(false);
            }
            else
            {
                //for new game = null data to prevent saving previos data
                dominoData.isEmpty = true;
                Saver.Save(dominoData, fileName);

            }



        }


        public void SaveData()
        {
            fileName = InputField.text;

            if (fileName == string.Empty)
            {
                SetInfo("Error Saving! Enter GameName");
                return;
            }

            SetInfo("Please wait...", true);

            // Both containers are looked up by name and must exist in the scene.
            GameObject d = GameObject.Find("DominoContainer");
            GameObject k = GameObject.Find("KitContainer");

            //for new game = null data to prevent saving previos data
            if (k.transform.childCount <= 0 && d.transform.childCount <= 0)
            {
                // With both containers empty, only the empty flag is written, so a later load
                // places nothing.
                dominoData.isEmpty = true;
                Saver.Save(dominoData, fileName);
                return;
            }

            //fresh data, so pieces deleted since the last save or load are not written back
            dominoData = new DominoData();

            //save
            Save(true);
            // The domino pass runs first and each pass writes the file, so the kit pass's write
            // holds both sets. If one container is empty its pass returns early, and the other
            // pass does the writing.
            Save(false);

        }

        void Save(bool isDomino)
        {

            string c = "DominoContainer";

            if (!isDomino)
                c = "KitContainer";

            GameObject container = GameObject.Find(c);

            if (container.transform.childCount <= 0)
                return;

            List<int> _dominoCount = new List<int>();
            List<Vector3> _pos = new List<Vector3>();
            List<Quaternion> _rot = new List<Quaternion>();
            List<string> _name = new List<string>();
            List<int> _id = new List<int>();
            List<Color> _colordomino = new List<Color>();
            List<Color> _kitColor = new List<Color>();
            List<Color> _dominoColor = new List<Color>();
            List<int> _maxBuild = new List<int>();


            int counter = 0;
            foreach (Transform children in container.transform)
            {
                // A child with MainObject is saved from its Main object's Identity rather than
                // from its own.
                var _t = children;
                //if exist use the main
                if (children.gameObject.GetComponent<MainObject>())
                    _t = children.GetComponent<MainObject>().Main.transform;

                Identity id = _t.GetComponent<Identity>();

                // Entry i stores the value i, so the counts list runs 0 to n-1 and its length is
                // the number of pieces.
                _dominoCount.Add(counter);
                _pos.Add(id.pos);
                _rot.Add(id.rot);
                _id.Add(id.ID);
                _colordomino.Add(id.colordomino);

                // Logs the remaining kit count for every child, dominoes included.
                print(cloner.RemainingkitCount(id.ID));

                if (!isDomino)
                {
                    _name.Add("Kit-" + counter);
                    _kitColor.Add(id.colorkit);
                    // Stores how many of this kit type Cloner reports as remaining, and LoadData
                    // passes this value back to CloneLoad.
                    _maxBuild.Add(cloner.RemainingkitCount(id.ID));
                }


                else
                    _name.Add("Domino-" + counter);


                counter++;
            }

            if (isDomino)
            {
                dominoData.dominoCount = _dominoCount;
                dominoData.pos = _pos;
                dominoData.name = _name;
                dominoData.rot = _rot;
                dominoData.identity = _id;
                dominoData.color = _colordomino;
                // Three dominoes give dominoCount [0,1,2], names Domino-0 to Domino-2 and a
                // cloneCount of 2.
                dominoData.cloneCount = counter - 1;
            }

            else
            {
                dominoData.kitCount = _dominoCount;
                dominoData.kitPos = _pos;
                dominoData.kitName = _name;
                dominoData.kitRot = _rot;
                dominoData.kitIdentity = _id;
                dominoData.kitColor = _kitColor;
                dominoData.kitDominoColor = _colordomino;
                dominoData.kitCloneCount = counter - 1;

                dominoData.maxBuild = _maxBuild;


            }

            dominoData.isEmpty = false;

            Saver.Save(dominoData, fileName);


            SetInfo(string.Empty + fileName + " has been saved!", true);

            // Coins are saved in every pass that writes, which happens twice when both containers
            // hold pieces.
            GameObject.Find("CoinManager").GetComponent<CoinManager>().SaveCoin();


            

        }

        void SetInfo(string info, bool success = false)
        {
            if (success)
                InfoText.color = Color.green;
            else
                InfoText.color = Color.red;

            InfoText.text = string.Empty + info;
        }

        public void LoadData()
        {

            dominoData = Saver.Load<DominoData>(fileName);


            // An empty record, written for a new game or an empty scene, stops here before any
            // list is read.
            if (dominoData.isEmpty)
                return;

            //Load Domino
            if (dominoData.dominoCount.Count > 0)
            {
                for (int i = 0; i <= dominoData.dominoCount.Count - 1; i++)
                {
                    // Dominoes pass black as the kit colour, true as the domino flag and 0 as the
                    // build count, while the kit call passes its stored colours, false and
                    // maxBuild. Every list read at index i must have as many entries as its counts
                    // list.
                    cloner.CloneLoad(dominoData.pos[i], dominoData.rot[i], dominoData.name[i], dominoData.identity[i], dominoData.cloneCount, dominoData.color[i], Color.black, true,0);
                }
            }


            //Load kit
            if (dominoData.kitCount.Count > 0)
            {
                for (int i = 0; i <= dominoData.kitCount.Count - 1; i++)
                {
                    cloner.CloneLoad(dominoData.kitPos[i], dominoData.kitRot[i], dominoData.kitName[i], dominoData.kitIdentity[i], dominoData.kitCloneCount, dominoData.kitDominoColor[i], dominoData.kitColor[i], false, dominoData.maxBuild[i]);
                }
            }

        }

        /// <summary>
        /// Toggles the save panel and clears the info text.
        /// </summary>
        public void CancelSaving()
        {
            isCanvasOpen = !isCanvasOpen;
            SaveLoadPanel.gameObject.SetActive(isCanvasOpen);

            SetInfo(string.Empty);
        }

        void Saver_OnLoaded(object obj)
        {
        }

        void Saver_OnSaved(object obj)
        {
        }

    }
}
