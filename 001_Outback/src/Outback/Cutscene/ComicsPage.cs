using UnityEngine;
using UnityEngine.UI;
namespace Outback.Cutscene{
	[RequireComponent(typeof(PageTransition))]
	public class ComicsPage : MonoBehaviour
	{

		//EXPOSED VARIABLES==========================
		[SerializeField]
		int m_ID;               //ID of frame
		[SerializeField]
		float m_PageTimer = 3f; //timer, for auto move between pages
		//END EXPOSED VARIABLES=======================

		PageTransition transition;
		//------------------------------------------------
		// GETTERS SETTERS
		//------------------------------------------------
		public int ID { get { return m_ID; } set { m_ID = value; } }
		void Start ()
		{
			transition = GetComponent<PageTransition>();
			// ComicsController.Instance must already exist here. The page registers itself and
			// then hides until something activates it.
			ComicsController.Instance.Pages.Add(this);
			gameObject.SetActive(false);
		}
		//Page activation
		public void Show()
		{
		    // After m_PageTimer seconds the transition starts. Invoke goes by method name, so
		    // renaming stop breaks it. Each call to Show schedules another transition.
		    Invoke("stop",m_PageTimer);
		}

		// Start transition to another page
		void stop()
		{
		    transition.StartTransition();
		}
	}
}
