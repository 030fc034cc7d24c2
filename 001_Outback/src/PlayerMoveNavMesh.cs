/*
 * Moves the player's NavMesh agent toward Target each frame and stops it on arrival. IsMove is
 * false when the agent is off the NavMesh. The Target setter ignores new values until the agent is
 * within stopping distance, so a move cannot be redirected midway.
 */
using UnityEngine;

public class PlayerMoveNavMesh : TestMoveNavMesh
{
    public bool IsMove
    {
        get
        {
            if (agent.isOnNavMesh)
            {
                return !agent.isStopped;
            }
            return false;
        }
    }

    public override Transform Target
    {
        get
        {
            return target;
        }

        set
        {
            if (agent.remainingDistance <= agent.stoppingDistance)
                target = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
        if (Target != null)
        {
            agent.isStopped = false;
            agent.SetDestination(Target.position);
        }
        if (agent.remainingDistance <= agent.stoppingDistance)
        {
            agent.isStopped = true;
        }
        animationMovement();
    }

    
}
