/*
 * Drives a kangaroo Animator from keyboard input by setting its bool parameters. Update checks
 * keys each frame in a fixed order, so a later block in the same frame overwrites flags an earlier
 * one set. Turning and hitting start coroutines that later restore idle.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public partial class Kangaroo : MonoBehaviour {
	/// <summary>
	/// Every method writes this Animator's parameters, and no code here assigns it.
	/// </summary>
	public Animator kangaroo;
	public virtual void Start() {
	}
	
	/// <summary>
	/// Each block sets only the flags it names, and the rest keep their last values. For example,
	/// holding up after down clears walk and sets run, but leaves idle false.
	/// </summary>
	public virtual void Update() {
		if (Input.GetKey(KeyCode.Alpha1)) {
			this.kangaroo.SetBool("idle", true);
			this.kangaroo.SetBool("walk", false);
			this.kangaroo.SetBool("turnright", false);
			this.kangaroo.SetBool("turnleft", false);
			this.kangaroo.SetBool("kick", false);
			this.kangaroo.SetBool("eat", false);
			this.kangaroo.SetBool("doublekick", false);
		}
		if (Input.GetKey("left")) {
			this.kangaroo.SetBool("turnleft", true);
			this.kangaroo.SetBool("idle", false);
			this.kangaroo.SetBool("walk", false);
			this.kangaroo.SetBool("run", false);
			this.kangaroo.SetBool("turnright", false);
			this.StartCoroutine(idle());
		}
		// Right acts only on the frame the key goes down. Left acts on every frame it is held,
		// starting another idle coroutine each time.
		if (Input.GetKeyDown("right")) {
			this.kangaroo.SetBool("turnright", true);
			this.kangaroo.SetBool("idle", false);
			this.kangaroo.SetBool("walk", false);
			this.kangaroo.SetBool("run", false);
			this.kangaroo.SetBool("turnleft", false);
			this.StartCoroutine(idle());
		}
		if (Input.GetKey("down")) {
			this.kangaroo.SetBool("walk", true);
			this.kangaroo.SetBool("turnleft", false);
			this.kangaroo.SetBool("turnright", false);
			this.kangaroo.SetBool("idle", false);
			this.kangaroo.SetBool("run", false);
			this.kangaroo.SetBool("kick", false);
		}
		if (Input.GetKey("up")) {
			this.kangaroo.SetBool("walk", false);
			this.kangaroo.SetBool("run", true);
			this.kangaroo.SetBool("turnleft", false);
		}
		if (Input.GetKey(KeyCode.Alpha2)) {
			this.kangaroo.SetBool("run", false);
			this.kangaroo.SetBool("kick", true);
			this.kangaroo.SetBool("idle", false);
			this.kangaroo.SetBool("walk", false);
		}
		if (Input.GetKey(KeyCode.Alpha3)) {
			this.kangaroo.SetBool("kick", false);
			this.kangaroo.SetBool("doublekick", true);
		}
		if (Input.GetKey(KeyCode.Alpha4)) {
			this.kangaroo.SetBool("hit", true);
			this.kangaroo.SetBool("doublekick", false);
			this.kangaroo.SetBool("boxing", false);
			this.kangaroo.SetBool("idle", false);
			this.StartCoroutine(idle2());
		}
		if (Input.GetKey(KeyCode.Alpha5)) {
			this.kangaroo.SetBool("boxing", true);
			this.kangaroo.SetBool("doublekick", false);
			this.kangaroo.SetBool("idle", false);
		}
		if (Input.GetKey(KeyCode.Alpha6)) {
			this.kangaroo.SetBool("eat", true);
			this.kangaroo.SetBool("boxing", false);
			this.kangaroo.SetBool("idle", false);
		}
		if (Input.GetKey(KeyCode.Alpha7)) {
			this.kangaroo.SetBool("eat", false);
			this.kangaroo.SetBool("die", true);
		}
	}
	
	/// <summary>
	/// Waits 1.8 seconds, then returns to idle and clears turning and movement. A right press at
	/// 10.0 s sets idle at about 11.8 s.
	/// </summary>
	public virtual IEnumerator idle() {
		yield return new WaitForSeconds(1.8f);
		this.kangaroo.SetBool("idle", true);
		this.kangaroo.SetBool("turnright", false);
		this.kangaroo.SetBool("turnleft", false);
		this.kangaroo.SetBool("walk", false);
		this.kangaroo.SetBool("run", false);
	}
	
	/// <summary>
	/// Returns to idle one second after a hit and clears hit.
	/// </summary>
	public virtual IEnumerator idle2() {
		yield return new WaitForSeconds(1);
		this.kangaroo.SetBool("idle", true);
		this.kangaroo.SetBool("hit", false);
	}
	
	public virtual void Main() {
	}
}
