/*
 * Waits a quarter second after the scene starts, then asks OutbackLevelsManager to load the
 * current level.
 */
using System.Collections;
using UnityEngine;
using Outback.Core;

namespace Outback
{
	public class LoadingLevelController : MonoBehaviour
	{
		void Start(){
			StartCoroutine (LoadingRoutine	());
		}

		System.Collections.IEnumerator LoadingRoutine ()
		{
			yield return new WaitForSeconds (0.25f);
			OutbackLevelsManager.LoadCurrentLevel ();
		}
	}
}
