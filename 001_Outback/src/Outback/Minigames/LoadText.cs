/*
 * Types a text asset into a UI Text one more character every 0.03 seconds and plays an attached
 * AudioSource if there is one; Stop halts the typing and clears the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Outback.Minigames
{
	public class LoadText : MonoBehaviour
	{

		public TextAsset inputText;

		[SerializeField]
		private Text m_text;

		public void PrintText()
		{
			StartCoroutine("AnimateText");

			AudioSource source = GetComponent<AudioSource>();
			if (source)
				source.Play();
		}

		public void Stop()
		{
			StopCoroutine("AnimateText");
			m_text.text = string.Empty;
		}

		IEnumerator AnimateText()
		{
			for (int i = 0; i < (inputText.text.Length + 1); i++)
			{
				m_text.text = inputText.text.Substring(0, i);
				yield return new WaitForSeconds(0.03f);
			}
		}

	}

}
