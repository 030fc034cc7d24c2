namespace Outback.TestGamePlay
{
    /// <summary>
    /// A mate's health: on death the mate leaves the battle, so enemies and the defeat check stop
    /// counting it.
    /// </summary>
    public class TestPlayerHealth : TestHealthBase
    {
        public override void Die()
        {
            if (TestGameController.Instance)
            {
                TestGameController.Instance.Characters.Remove(GetComponent<TestCharacter>());
            }
            // Without its character component the body stops aiming and firing.
            Destroy(GetComponent<PlayerCharacterBase>());
            base.Die();
        }
    }
}
