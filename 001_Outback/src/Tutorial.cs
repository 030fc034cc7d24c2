/*
 * Runs a tutorial screen: a click or tap while the panel is showing hides it and shows the Ipad
 * and Help objects, and the help button records the active scene's build index as the current
 * level after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Outback.Core;

public class Tutorial : MonoBehaviour
{
	[SerializeField]
	private GameObject m_Ipad;
	[SerializeField]
	private GameObject m_Help;
	[SerializeField]
	private GameObject m_Panel;

	public void EnableIpad()
	{
		m_Ipad.SetActive(true);
		m_Panel.SetActive(false);
		m_Help.SetActive(true);
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(m_Panel.activeSelf)
				EnableIpad();
		}
	}

	public void HelpButton()
	{
		StartCoroutine(loadLevel());
	}	

	private IEnumerator loadLevel()
	{
		yield return new WaitForSeconds(1);
		OutbackLevelsManager.CurrentLevel = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;        
	}
}
