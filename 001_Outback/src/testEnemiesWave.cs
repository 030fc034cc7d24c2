/*
 * On each enable hides every enemy, then activates them in array order, waiting for the matching
 * DelayList entry before each one, or 3 seconds when the list has no entry for it. It sets each
 * animator's Speed to 1 and finally raises the last-enemy-started event.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Outback.Core;
using Outback.Minigames;

public class testEnemiesWave : MonoBehaviour
{
	public GameObject[] Enemies;   
	public List<float> DelayList;

	void OnEnable()
	{
		foreach (GameObject enemy in Enemies)
		{
			enemy.SetActive(false);
		}

		StartCoroutine(generator());

	}

	IEnumerator generator()
	{
		int counter = 0;

		while (counter < Enemies.Length)
		{
			if (DelayList.Count == 0 || counter >= DelayList.Count) 
				yield return new WaitForSeconds(3f);
			else
				yield return new WaitForSeconds(DelayList[counter]);
			
			Enemies[counter].SetActive(true);
			Enemies[counter].GetComponent<Animator>().SetFloat("Speed", 1f);

			counter++;
		}

		EnemiesInfo.Action_LastEnemyStarted.Invoke();

	}
	
	
}
