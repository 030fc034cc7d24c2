/*
 * Names two GUI actions: weapon magazine and player health.
 */
namespace Outback.GUI
{
    public enum GUIAction
    {
        weaponMagazine = 0,
        playerHealth = 1,
    }
}
