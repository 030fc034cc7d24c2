/*
 * Player character that registers itself and listens for enemy selection to set both its weapon's
 * target and its own. It also runs an endless per-frame coroutine that turns toward the target
 * through Animator floats and fires once aligned. Subscribing in Awake is paired with
 * unsubscribing in OnDestroy.
 */
using System.Collections;
using UnityEngine;

using Outback.Core;
using Outback.Weapon;

namespace Outback {
	public class PlayerCharacterBase : MonoBehaviour {
		[SerializeField]
		private int m_PlayerID;

		public int PlayerID {
			get {
				return m_PlayerID;
			}
		}

		protected WeaponBase weapon;
		protected GameObject targetObj;
		protected GameObject currentTarget;

		public GameObject CurrentTarget {
			set {
				currentTarget = value;
			}
		}


		Animator animator;

		protected void Awake ()
		{						
			RegisterCharacter ();
			GameInput.Action_SelectEnemy += selectEnemy;
			weapon = GetComponent<WeaponBase> ();
			animator = GetComponent<Animator>();
		}


		protected void OnDestroy ()
		{
			GameInput.Action_SelectEnemy -= selectEnemy;
		}

		protected virtual void RegisterCharacter ()
		{
			CharactersInfo.Players.Add (this);
		}

		void selectEnemy (HealthBase health,EnemyBase enemy,SniperTarget target)
		{
			weapon.CurrentTarget = health;
			weapon.currentSniperTarget = target;
			currentTarget = health.gameObject;

		}


		public virtual void StartTargeting(Transform shootPoint, WeaponBase weapon){
			StartCoroutine (lookTargetRoutine (shootPoint,weapon));
		}

		/// <summary>
		/// Uses the weapon passed in as a parameter, not the cached field.
		/// </summary>
		protected System.Collections.IEnumerator lookTargetRoutine(Transform shootPoint, WeaponBase weapon){
			float rX =0f;
			float rY = 0f;

			float steer = 0f;

			// A helper child created once; its local position expresses the target in this
			// character's space, so a negative x means the target is to the left.
			if (!targetObj) {
				targetObj = new GameObject ();
				targetObj.transform.parent = transform;
			}

			while (true) {
				if (currentTarget) {

					targetObj.transform.position = currentTarget.transform.position;
					targetObj.transform.localEulerAngles = Vector3.zero;
					Vector3 toTarget = targetObj.transform.position - transform.position;
					float angle = Vector3.Angle (transform.forward, toTarget);
					// Beyond 35 degrees the character steers: 70 degrees gives a target steer of
					// 1, and steer eases toward that target each frame.
					if (angle > 35f) {
						float newStear = angle/35f-1f;
						if (targetObj.transform.localPosition.x < 0f) {
							newStear *= -1f;
						}
						steer = Mathf.Lerp (steer, newStear, Time.deltaTime * 5f);
						animator.SetFloat ("Steer", steer);
					} else {
						steer = Mathf.Lerp (steer, 0f, Time.deltaTime * 5f);
					}

					// Aiming and firing wait until steering has nearly settled. RotateY follows
					// the horizontal offset and RotateX the shoot point's vertical angle, both
					// scaled so that 90 degrees gives 1.
					if(Mathf.Abs(steer)<0.2f){

						float newRX = Mathf.Clamp (angle,0f,90)/90f;
						if (targetObj.transform.localPosition.x < 0f) {
							newRX *= -1f;
						}

						toTarget = targetObj.transform.position - shootPoint.position;
						angle = Vector3.Angle (shootPoint.forward,toTarget);

						float newRY = Mathf.Clamp (angle,0f,90)/90f;

						if (targetObj.transform.position.y < shootPoint.transform.position.y) {
							newRY *= -1f;
						}


						rY = Mathf.Lerp (rY, newRX, Time.deltaTime * 3f);
						rX = Mathf.Lerp (rX, newRY, Time.deltaTime * 3f);
						if (weapon.Status == WeaponStatus.ready) {
							weapon.Attack ();
						}
					}




				} else {
					
					// Without a target, every parameter eases back to zero.
					steer = Mathf.Lerp (steer, 0f, Time.deltaTime * 3f);
					rX = Mathf.Lerp (rX, 0f, Time.deltaTime * 3f);
					rY = Mathf.Lerp (rY, 0f, Time.deltaTime * 3f);
				}

				animator.SetFloat ("Steer", steer);
				animator.SetFloat ("RotateX",rX);
				animator.SetFloat ("RotateY",rY);
				yield return null;
			}
		}
	}
}
