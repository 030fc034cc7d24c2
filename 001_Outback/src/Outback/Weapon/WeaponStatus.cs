/*
 * Weapon states; the test weapon sets ready, inRate and reload.
 */
namespace Outback.Weapon
{
    public enum WeaponStatus
    {
        ready = 0,
        inRate = 1,
        reload = 2,
        brocken = 3,
    }
}
