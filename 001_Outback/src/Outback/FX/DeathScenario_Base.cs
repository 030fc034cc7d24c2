/*
 * Base class whose StartScenario does nothing; StopScenario destroys only this component, not its
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Outback.FX
{
	public class DeathScenario_Base : MonoBehaviour
	{
		[SerializeField]
		protected string m_trigger="Die";

		public virtual void StartScenario(){
		}

		public virtual void StopScenario(){
			Destroy(this);
		}
	}
}
