/*
 * Scene-switch button. Awake hides the Outline found on the button or its children. LoadScene
 * turns that outline on and loads the named scene, unless the name is null or empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


namespace Outback.Inventory
{
    public class InventoryGoToButton : MonoBehaviour
    {
        private Outline outline;


        private void Awake()
        {
            outline = GetComponentInChildren<Outline>();

            if (outline)
                outline.enabled = false;
        }


        public void LoadScene(string sceneName)
        {
            if (outline)
                outline.enabled = true;

            if (!string.IsNullOrEmpty(sceneName))
                SceneManager.LoadScene(sceneName);
        }
    }
}
