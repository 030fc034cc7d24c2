using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Outback.Cutscene
{
    /// <summary>
    /// Holds the pages that register themselves and shows them in ID order.
    /// </summary>
    public class ComicsController : MonoBehaviour
    {
        public static ComicsController Instance;

        public List<ComicsPage> Pages = new List<ComicsPage>();

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            StartCoroutine(showFirstPage());
        }

        private IEnumerator showFirstPage()
        {
            // Pages register in their own Start, so the first one is shown a frame later.
            yield return null;
            Pages.Sort((a, b) => a.ID.CompareTo(b.ID));
            ShowPage(0);
        }

        public void ShowPage(int index)
        {
            Pages[index].gameObject.SetActive(true);
            Pages[index].Show();
        }
    }
}
