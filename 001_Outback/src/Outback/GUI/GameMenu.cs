/*
 * Handles the in-game menu: pausing through Time.timeScale, showing the victory or defeat panel,
 * and choosing the next level through OutbackLevelsManager.CurrentLevel. A coroutine started in
 * Start waits until no players are left and then declares defeat. The escape input opens the pause
 * menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Outback.Core;

namespace Outback.GUI
{
    public class GameMenu : MonoBehaviour
    {
        [SerializeField]
        GameObject m_VictoryPanel;
        [SerializeField]
        GameObject m_DefeatePanel;
        [SerializeField]
        Button m_PauseButton;

        void Start()
        {
            m_DefeatePanel.SetActive(false);
            m_VictoryPanel.SetActive(false);
            StartCoroutine(checkEndGame());

            GameInput.Action_EscapeGame += escapeAction;
        }

        void OnDestroy()
        {
            GameInput.Action_EscapeGame -= escapeAction;
        }

        public void LoadMainMenu()
        {
            // Resets the time scale first, because Defeate, Victory and pausing all leave it at 0.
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

        void setGameTimescale(float timescale)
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

        void escapeAction()
        {
            // Escape only pauses a running game and is ignored while time is stopped. Invoking the
            // pause button's onClick runs the same handlers as a real click.
            if (Time.timeScale != 0)
            {
                StopGame();
                m_PauseButton.onClick.Invoke();
            }
        }

        IEnumerator checkEndGame()
        {
            while (true)
            {
                if (CharactersInfo.GetLeavePlayers() == 0)
                    break;

                // WaitForSeconds uses scaled time, so this polling and the 2-second delay below
                // both stall while the game is paused.
                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(2);
            Defeate();
        }
    }
}
