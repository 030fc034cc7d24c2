/*
 * Damages a player health component that enters this trigger: entering starts one repeating attack
 * coroutine, and leaving clears the target and stops that coroutine.
 */
using System.Collections;
using UnityEngine;
using Outback.TestGamePlay;
using Outback.Core;

public class FlyingEnemy : Outback.EnemyBase
{
    private Animator animator;
    private Coroutine coroutine; 

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        TestPlayerHealth targetPH = other.GetComponent<TestPlayerHealth>();
        // The null-coroutine check keeps a second entering collider from starting a parallel
        // attack loop.
        if (targetPH && coroutine == null)
        {
            target = targetPH;   
            coroutine = StartCoroutine(AtackCoroutine(2f));
        }
    }

    private void OnTriggerExit(Collider other)
    {
        TestPlayerHealth targetPH = other.GetComponent<TestPlayerHealth>();
        if (targetPH)
        {
            target = null;
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = null;
        }    
    }

    public override IEnumerator AtackCoroutine(float delay)
    {
        // With a delay of 2, hits land about 0.5, 2.5 and 4.5 seconds after entry while the target
        // stays set.
        yield return new WaitForSeconds(0.5f);
        
        while (true)
        {
            // Checked before each hit, so a cleared target ends the loop.
            if (!target) { break; }
            
            animator.SetTrigger("Attack");
            target.SetDamage(m_Damage, SniperTarget.BaseBody);
            
            yield return new WaitForSeconds(delay);
        }
    }
}
