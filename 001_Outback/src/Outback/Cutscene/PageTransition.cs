using UnityEngine;

namespace Outback.Cutscene
{
    /// <summary>
    /// Hides its page and shows the next one; the last page stays on screen.
    /// </summary>
    public class PageTransition : MonoBehaviour
    {
        public void StartTransition()
        {
            var pages = ComicsController.Instance.Pages;
            int next = pages.IndexOf(GetComponent<ComicsPage>()) + 1;
            if (next < pages.Count)
            {
                gameObject.SetActive(false);
                ComicsController.Instance.ShowPage(next);
            }
        }
    }
}
