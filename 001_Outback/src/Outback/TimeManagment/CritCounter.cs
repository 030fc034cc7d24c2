/*
 * Counts critical hits inside a real-time window. The count restarts when a hit lands after the
 * window closes, and the fifth hit inside it returns true and resets both values.
 */
using UnityEngine;

namespace Outback.TimeManagment
{
	public class CritCounter : MonoBehaviour {

		[HideInInspector]
		public int CritCount;
		[HideInInspector]
		public float CritTimer;
		
		public float CritDurationTime = 5f;



		public bool TakeCritDamage()
		{
			if (Time.realtimeSinceStartup > CritTimer)
			{
				CritCount = 0;
				CritTimer = Time.realtimeSinceStartup + CritDurationTime;
			}
			CritCount++;


			if (CritCount == 5)
			{
				ResetValues();
				return true;
			}
			else
				return false;

		}

		public void ResetValues()
		{      
			CritTimer = 0;
			CritCount = 0;
		}
	}

}
