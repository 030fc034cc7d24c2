using Outback.Movement;
using Outback.TestGamePlay;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// NavMesh mover: subclasses steer the agent toward Target or CharacterTarget each frame.
/// </summary>
public class TestMoveNavMesh : MovementBase
{
    protected NavMeshAgent agent;
    protected Transform target;
    private Animator animator;
    private float speed;

    public virtual Transform Target
    {
        get { return target; }
        set { target = value; }
    }

    public TestCharacter CharacterTarget { get; set; }

    /// <summary>
    /// Holds the mover in place while set.
    /// </summary>
    public bool IsStop;

    protected virtual void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    protected override void Start()
    {
        base.Start();
        // Taken at Start, after a preset may have set the agent's speed.
        speed = agent.speed;
    }

    protected virtual void Update()
    {

    }

    public virtual void FindTarget()
    {

    }

    public override void SetSpeedMultiplayer(float multiplayer)
    {
        base.SetSpeedMultiplayer(multiplayer);
        // The strongest slowing hit takes its share off the speed.
        agent.speed = speed * (1f - speedMultiplayer);
    }

    protected void animationMovement()
    {
        animator.SetFloat("Speed", agent.velocity.magnitude);
    }
}
