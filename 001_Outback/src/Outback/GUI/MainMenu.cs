/*
 * Runs the main menu. Level buttons open a description panel filled from m_LevelsDesctiption, and
 * loading sets OutbackLevelsManager.CurrentLevel after a one-second wait. The exit button is shown
 * only on Android, and Escape quits from this menu.
 */
using System.Collections;
using System.Collections.Generic;
using Outback.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Outback.GUI
{
    [System.Serializable]
    public class LevelDiscription
    {
        public string Title;
        public string Discription;
        public string Difficulty;
        public string Duration;
    }

    public class MainMenu : MonoBehaviour
    {
        [SerializeField]
        LevelDiscription[] m_LevelsDesctiption;

        [SerializeField]
        GameObject m_DescriptionPanel;

        [SerializeField]
        Text m_TitleText;

        [SerializeField]
        Text m_DescriptionText;

        [SerializeField]
        Text m_DifficultyText;

        [SerializeField]
        Text m_DurationText;

        [SerializeField]
        GameObject m_ExitButton;

        [SerializeField]
        GameObject[] m_LevelsButtons;

        int selectedLevelIndex;

        void Start()
        {
            // Off Android the exit button is hidden here, and hideButtons returns early there, so
            // it never shows it again.
            if (Application.platform != RuntimePlatform.Android)
            {
                m_ExitButton.SetActive(false);
            }
        }

        public void LoadLevel(int nm)
        {
            StartCoroutine(loadLevel(nm));
        }

        public void EscapeGame()
        {
            Application.Quit();
        }

        public void OpenPrologue()
        {
        }
        IEnumerator loadLevel(int nm)
        {
            // The one-second wait comes before the level index is handed over; it uses scaled
            // time.
            yield return new WaitForSeconds(1);
            OutbackLevelsManager.CurrentLevel = nm;
        }

        void Update()
        {
            // GetKey is true on each frame the key is held, not only on the first one.
            if (Input.GetKey(KeyCode.Escape))
            {
                EscapeGame();
            }
        }

        public void LoadLevel(string name)
        {
            
        }

        public void LoadLevel()
        {
            StartCoroutine(loadLevel(selectedLevelIndex));
        }

        public void SetLevel(int levelIndex)
        {
            hideButtons(true);
            
            // Description entries are offset by 3 from the level index: SetLevel(3) reads entry 0
            // and SetLevel(5) reads entry 2. Any index below 3, or one past the array's end,
            // throws.
            m_TitleText.text = m_LevelsDesctiption[levelIndex - 3].Title;
            m_DescriptionText.text = m_LevelsDesctiption[levelIndex - 3].Discription;
            m_DifficultyText.text = m_LevelsDesctiption[levelIndex - 3].Difficulty;
            m_DurationText.text = m_LevelsDesctiption[levelIndex - 3].Duration;
            m_DescriptionPanel.SetActive(true);

            // Kept for the parameterless LoadLevel, which loads whichever level was last
            // described.
            selectedLevelIndex = levelIndex;
        }

        public void Back()
        {
            hideButtons(false);
            m_DescriptionPanel.SetActive(false);
        }

        void hideButtons(bool isHide)
        {
            foreach (GameObject button in m_LevelsButtons)
            {
                button.SetActive(!isHide);
            }
            
            if (Application.platform != RuntimePlatform.Android)
                return;

            m_ExitButton.SetActive(!isHide);        
        }
    }
}
