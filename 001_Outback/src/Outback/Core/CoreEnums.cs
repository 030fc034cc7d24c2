/*
 * Enum values shared by core gameplay code: screen movement modes, aimed hit zones, targeting
 * priorities, target kinds and weapon kinds.
 */
namespace Outback.Core
{
    public enum ScreenMovementOptions
    {
        move = 0,
        rotate = 1,
        zoom = 2,
    }

    /// <summary>
    /// The zone a shot aims at; the weapon passes it to the target's accuracy multiplier and damage
    /// call.
    /// </summary>
    [System.Serializable]
    public enum SniperTarget
    {
        BaseBody = 0,
        HeadShot = 1,
        MovementBody = 2,
        Weapon = 3,
        CriticalPoint = 4,
        None = 5,
    }

    public enum TargetPriority
    {
        Distance = 0,
        Strong = 1,
        Weak = 2,
        Dangerous = 3,
    }

    public enum TargetType
    {
        None = 0,
        Player = 1,
        Enemy = 2,
    }

    /// <summary>
    /// A pistol picks the pistol animator states; any other value picks the rifle states.
    /// </summary>
    public enum WeaponType
    {
        shotgun = 0,
        sniper = 1,
        claws = 2,
        pistol = 3,
    }
}
