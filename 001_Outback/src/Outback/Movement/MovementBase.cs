/*
 * Base for movement components: its serialized type is what control points compare against, its
 * movement commands are empty virtuals for subclasses, and it tracks a speed multiplier.
 */
using UnityEngine;

using Outback;

namespace Outback.Movement
{
	public class MovementBase : MonoBehaviour
	{
		[SerializeField]
		private MovementTypes m_Type;

		public MovementTypes Type {
			get {
				return m_Type;
			}
		}

		[SerializeField]
		protected AudioSource m_MoveSound;

		protected float speedMultiplayer;

		protected virtual void Start ()
		{
			// The AudioSource found on this object replaces any serialized one.
			m_MoveSound = GetComponent<AudioSource> ();
		}

		protected virtual void OnDestroy ()
		{
			// Removes the audio source component along with this one.
			Destroy (m_MoveSound);
		}

		public virtual void MoveToDir (float speed, float steer)
		{
			
		}

		public virtual void MoveTo (float speedZ, float speedX)
		{

		}

		public virtual void StopDir (float value = 0)
		{

		}


		public virtual void Stop (float value = 0)
		{

		}

		public virtual void Jump (float value = 0)
		{

		}

		public virtual void SetRoute (int nextBranchIndex, ref int currentControlPoint)
		{

		}

		public virtual BezierCurve GetRoute ()
		{
			return null;
		}

		public virtual void Grounded (){

		}


		public virtual void SetSpeedMultiplayer (float multiplayer)
		{
			// Zero is ignored, and only the largest multiplier is kept.
			if(multiplayer==0f){
				return;
			}
			if(speedMultiplayer<multiplayer){
				speedMultiplayer = multiplayer;
			}
		}
	}
}
