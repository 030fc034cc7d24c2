/*
 * Drives an enemy's NavMesh agent toward a target each frame and chooses that target from the
 * controller's nearest character. Update halts the agent while IsStop is set. Otherwise it follows
 * Target, a plain transform, before CharacterTarget, and calls FindTarget when neither is set.
 * When the nearest character stands on a NavMesh_HightPlayerPoint, FindTarget sends the enemy to
 * that point's EnterPoint instead of the character.
 */
using Outback.TestGamePlay;
using UnityEngine;

public class EnemyMoveNavMesh : TestMoveNavMesh
{

    protected override void Update()
    {
        if (IsStop)
        {
            agent.isStopped = true;
            animationMovement();
            return;
        }
        base.Update();
        if (Target != null)
        {
            agent.isStopped = false;
            agent.SetDestination(Target.position);
        }
        else if (CharacterTarget != null)
        {
            // A character standing on a high point is dropped and a new target is searched for.
            // This frame then ends without the arrival check or the animation update.
            if (CharacterTarget.CurrentPoint.GetComponent<NavMesh_HightPlayerPoint>())
            {
                CharacterTarget = null;
                FindTarget();
                return;
            }
            agent.isStopped = false;
            agent.SetDestination(CharacterTarget.transform.position);
        }
        else
        {
            agent.isStopped = true;
            FindTarget();
        }
        if (agent.remainingDistance <= agent.stoppingDistance)
        {
            agent.isStopped = true;
        }
        animationMovement();
    }

    public override void FindTarget()
    {
        // An existing character target is kept, so a new search only happens after it has been
        // cleared.
        if (CharacterTarget != null)
            return;
        TestCharacter character = TestGameController.Instance.GetNearCharacter(transform.position);
        if (character)
        {

            if (character.CurrentPoint != null && character.CurrentPoint.GetComponent<NavMesh_HightPlayerPoint>())
            {
                NavMesh_HightPlayerPoint nm_hp = character.CurrentPoint.GetComponent<NavMesh_HightPlayerPoint>();
                if (nm_hp)
                {
                    Target = nm_hp.EnterPoint;
                    return;
                }
                else
                {

                    character = TestGameController.Instance.GetNearCharacter(transform.position, character);
                    if (!character)
                    {
                        Target = nm_hp.EnterPoint;
                        return;
                    }
                }
            }
            Target = null;
            CharacterTarget = character;
        }
    }

}
