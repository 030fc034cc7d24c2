/*
 * Blinks the attached UI Image once: its alpha drops by 1.5 per second for about half a second,
 * rises at the same rate for about as long, and then the whole object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Outback.Minigames
{
	public class ChangeImageAlfa : MonoBehaviour
	{

		Color color;

		void Start ()
		{
			color = GetComponent<Image>().color;

			StartCoroutine(AlfaCoroutine());
		}

		IEnumerator AlfaCoroutine ()
		{

			float counter = 0.5f;

			while (counter > 0)
			{
				color.a -= 1.5f * Time.deltaTime;            
				GetComponent<Image>().color = color;
				counter -= Time.deltaTime;
				yield return null;           
			}




			while (counter <= 0.5f)
			{
				color.a += 1.5f * Time.deltaTime;
				GetComponent<Image>().color = color;
				counter += Time.deltaTime;
				yield return null;
			}

			Destroy(gameObject);
		}


	}
}
