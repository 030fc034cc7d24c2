/*
 * Drives a row of lamp meshes through their emission color. Init turns every lamp off, rewinds the
 * cursor and stops any running loop. EnableNextLamp lights the lamps in array order, green or red
 * per result, and SetEndGameLight starts an endless flashing loop, so Init must run before the
 * lamps are reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Outback.Minigames
{
	public class TopLampsController : MonoBehaviour
	{

		public MeshRenderer[] m_lamps;

		private int currentLamp;

		public void Init()
		{
			StopAllCoroutines();
			currentLamp = 0;

			foreach (MeshRenderer mesh in m_lamps)
			{
				mesh.material.SetColor("_EmissionColor", Color.black);
			}
		}

		public void EnableNextLamp(bool state)
		{
			// Calls past the last lamp are ignored, so with 5 lamps a sixth result changes
			// nothing.
			if (currentLamp < m_lamps.Length)
			{
				if (state)
					m_lamps[currentLamp].material.SetColor("_EmissionColor", Color.green);
				else
					m_lamps[currentLamp].material.SetColor("_EmissionColor", Color.red);

				currentLamp++;
			}
		}

		public void SetEndGameLight(bool state)
		{

			StartCoroutine(EndGameCourotine(state));

		}

		IEnumerator EndGameCourotine(bool state)
		{

			foreach (MeshRenderer mesh in m_lamps)
			{
				mesh.material.SetColor("_EmissionColor", Color.black);
			}

			// Runs until Init stops all coroutines or the object is disabled.
			while (true)
			{
				if (state)
				{

					// Success sweeps green across the lamps one at a time, every 0.05 seconds,
					// then sweeps them dark the same way.
					foreach (MeshRenderer mesh in m_lamps)
					{
						mesh.material.SetColor("_EmissionColor", Color.green);
						yield return new WaitForSeconds(0.05f);
					}

					foreach (MeshRenderer mesh in m_lamps)
					{
						mesh.material.SetColor("_EmissionColor", Color.black);
						yield return new WaitForSeconds(0.05f);
					}


				}
				else
				{
					// Failure flashes every lamp red twice, 0.1 seconds on and 0.1 off, then stays
					// dark for half a second.
					for (int i = 0; i < 2; i++)
					{

						foreach (MeshRenderer mesh in m_lamps)
						{
							mesh.material.SetColor("_EmissionColor", Color.red);
						}
						yield return new WaitForSeconds(0.1f);
						foreach (MeshRenderer mesh in m_lamps)
						{
							mesh.material.SetColor("_EmissionColor", Color.black);
						}
						yield return new WaitForSeconds(0.1f);
					}

					yield return new WaitForSeconds(0.5f);
				}
				yield return null;
			}

		}


	}
}
