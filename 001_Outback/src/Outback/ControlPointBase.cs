/*
 * Trigger volume that reacts only to MovementBase objects whose movement type matches its own, and
 * hands them to the overridable DoMovementPointTrigger hook.
 */
using UnityEngine;

using Outback.Movement;

namespace Outback
{
	public class ControlPointBase : MonoBehaviour
	{
		[SerializeField]
		private MovementTypes m_Type;

		public MovementTypes Type {
			get {
				return m_Type;
			}
		}

		protected void OnTriggerEnter (Collider other)
		{
			MovementBase target = other.gameObject.GetComponent<MovementBase> ();

			if (target && Type == target.Type) {
				DoMovementPointTrigger (target);
			}

		}

		public virtual void DoMovementPointTrigger (MovementBase target)
		{
		}

	}
}
