/*
 * In-game menu that pauses and resumes through Time.timeScale and shows the victory or defeat
 * panel. It also sets OutbackLevelsManager.CurrentLevel for the main menu, a restart or the next
 * level. Start hides both panels, hooks the escape input and starts a check that declares defeat
 * once TestGameController has no characters left.
 */
using Outback.Core;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Outback.TestGamePlay
{
    public class TestGameMenu : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_VictoryPanel;
        [SerializeField]
        private GameObject m_DefeatePanel;

        [SerializeField]
        private Button m_PauseButton;


        private void Start()
        {
            m_DefeatePanel.SetActive(false);
            m_VictoryPanel.SetActive(false);

            StartCoroutine(checkEndGame());
            TestGameInput.Action_EscapeGame += escapeAction;
        }

        private void OnDestroy()
        {
            // Action_EscapeGame is reached through the type, so the handler must be removed here
            // or the event keeps pointing at this destroyed menu.
            TestGameInput.Action_EscapeGame -= escapeAction;
        }

        public void LoadMainMenu()
        {
            Time.timeScale = 1;
            OutbackLevelsManager.CurrentLevel = -1;
        }

        public void RestartLevel()
        {
            Time.timeScale = 1;
            OutbackLevelsManager.CurrentLevel = SceneManager.GetActiveScene().buildIndex;
        }

        public void LoadNextLevel()
        {
            OutbackLevelsManager.CurrentLevel = SceneManager.GetActiveScene().buildIndex + 1;
        }

        public void StopGame()
        {
            setGameTimescale(0);
        }

        public void StartGame()
        {
            setGameTimescale(1);
        }

        private void setGameTimescale(float timescale)
        {
            Time.timeScale = timescale;
        }

        public void Defeate()
        {
            setGameTimescale(0);
            m_DefeatePanel.SetActive(true);
        }

        public void Victory()
        {
            setGameTimescale(0);
            m_VictoryPanel.SetActive(true);
        }

        private void escapeAction()
        {
            // Escape only pauses a running game. When pausing, it invokes the pause button's
            // listeners as if the button were pressed.
            if (Time.timeScale != 0)
            {
                StopGame();
                m_PauseButton.onClick.Invoke();
            }
        }

        private IEnumerator checkEndGame()
        {
            // These waits use scaled time, so the check freezes while the game is paused. Defeat
            // follows 2 s after the last character is gone.
            yield return new WaitForSeconds(2);

            while (true)
            {
                if (TestGameController.Instance.Characters.Count == 0)
                {
                    break;
                }

                yield return new WaitForSeconds(.5f);
            }

            yield return new WaitForSeconds(2);
            Defeate();
        }
    }
}
