using UnityEngine.SceneManagement;

namespace Outback.Core
{
    /// <summary>
    /// Levels open through the loading scene, which then calls LoadCurrentLevel.
    /// </summary>
    public static class OutbackLevelsManager
    {
        // Build indices of the main menu and the loading scene.
        private const int MainMenuIndex = 1;
        private const int LoadingIndex = 2;

        private static int currentLevel;

        // -1 stands for the main menu.
        public static int CurrentLevel
        {
            get { return currentLevel; }
            set
            {
                currentLevel = value;
                SceneManager.LoadScene(LoadingIndex);
            }
        }

        public static void LoadCurrentLevel()
        {
            SceneManager.LoadScene(currentLevel == -1 ? MainMenuIndex : currentLevel);
        }
    }
}
