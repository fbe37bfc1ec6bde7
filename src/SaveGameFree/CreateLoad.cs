/*
 * Drives the new-game and load-game menu around a single save file, gamedata, which holds the list
 * of game names. SaveData checks that the typed name is neither empty nor already listed, and then
 * Save appends it, writes the file, stores the name with load flag 0 in PlayerPrefs and loads
 * scene 1. LoadData adds one button per saved name; clicking one stores that name with load flag 1
 * before loading scene 1. SaveLoad reads those two PlayerPrefs keys on Start to choose between
 * loading a game file and writing an empty one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SaveGameFree
{
    public class CreateLoad : MonoBehaviour
    {
        public GameObject LoadingPanel;

        public Text InputField;
        public Text InfoText;

        public GameObject NewGamePanel;
        public GameObject GameList;

        public GameObject buttonPrefab;
        public GameObject panelToAttachButtonsTo;

        public GameData gameData;

        bool isCanvasOpen;
        bool done;

        string gameName = string.Empty;
        string fileName = "gamedata";


        /// <summary>
        /// Clearing the keys here means EmptyGame opens scene 1 with an empty name and load flag 0.
        /// </summary>
        void Start()
        {
            SetPrefs();

            LoadingPanel.SetActive(false);
        }

        /// <summary>
        /// _GAMENAME_ picks the per-game file, and an _LOAD_ value of 1 asks SaveLoad to load that
        /// file.
        /// </summary>
        void SetPrefs(string gn = "", int l = 0)
        {
            PlayerPrefs.SetString("_GAMENAME_", gn);
            PlayerPrefs.SetInt("_LOAD_", l);
        }

        public void SaveData()
        {
            gameName = InputField.text;

            if (gameName == string.Empty)
            {
                SetInfo("Error Saving! Enter GameName");
                return;
            }

            if (CheckGameName())
            {
                SetInfo(string.Empty + gameName + " is not available");
                return;
            }

            SetInfo("Please wait...", true);

            Save();
        }

        void Save()
        {
            LoadingPanel.SetActive(true);

            // Reloads the list from disk before appending, so the write keeps every name already
            // stored.
            gameData = Saver.Load<GameData>(fileName);

            //just to make sure the gamedata is constructed;
            if (gameData.gamename.Count < 0)
                return;

            gameData.gamename.Add(gameName);

            Saver.Save(gameData, fileName);

            PlayerPrefs.SetString("_GAMENAME_", gameName);

            SetInfo(string.Empty + gameName + " has been saved!", true);

            // Toggles isCanvasOpen, which closes the new-game panel if it was opened through
            // CancelSaving.
            CancelSaving();
            SetPrefs(gameName, 0);

            Application.LoadLevel(1);
        }

        /// <summary>
        /// Uses an exact, case-sensitive match: with "Level" saved, "level" is still accepted.
        /// </summary>
        bool CheckGameName()
        {
            gameData = Saver.Load<GameData>(fileName);

            foreach (string s in gameData.gamename)
            {
                if (gameName == s)
                    return true;
            }

            return false;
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
            GameList.SetActive(true);

            gameData = Saver.Load<GameData>(fileName);

            // With no saved names, the list panel opens empty.
            if (gameData.gamename.Count <= 0)
                return;

            foreach (string s in gameData.gamename)
            {
                GameObject button = Instantiate(buttonPrefab);
                button.transform.SetParent(panelToAttachButtonsTo.transform);
                 
                // Every button shares OnClick, which tells the buttons apart by the label of the
                // currently selected UI object.
                button.GetComponent<Button>().onClick.AddListener(OnClick);

                button.transform.GetChild(0).GetComponent<Text>().text = string.Empty + s;
            }

           
        }

        public void CancelSaving()
        {
            isCanvasOpen = !isCanvasOpen;
            NewGamePanel.gameObject.SetActive(isCanvasOpen);
        }

        public void EmptyGame()
        {
            Application.LoadLevel(1);
        }

        /// <summary>
        /// Runs before Start, so Saver is set to JSON before any load or save here.
        /// </summary>
        void Awake()
        {
            gameData = new GameData();
            Saver.Initialize(FormatType.JSON);
        }

        void OnClick()
        {
            // done blocks a second click from starting another scene load.
            if (done)
                return;

            LoadingPanel.SetActive(true);

            GameObject g = EventSystem.current.currentSelectedGameObject;
            string game = g.transform.GetChild(0).GetComponent<Text>().text;

            SetPrefs(game,1);
            
            Application.LoadLevel(1);

            done = true;

        }

        public void Shop()
        {
            Application.LoadLevel(2);
        }

        public void ExitGame()
        {
            Application.Quit();
        }

        public void CancelLoad()
        {
            Application.LoadLevel(0);
        }
    }
}
