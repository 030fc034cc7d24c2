namespace Outback.GUI
{
    [System.Serializable]
    public class CharacterDescription
    {
        public string Name;
        public string Description;
    }
}
