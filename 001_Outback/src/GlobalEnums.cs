/// <summary>
/// Two small enums: a character's kind, and an enemy color.
/// </summary>
public enum CharacterType
{
    Human = 0,
    Alien = 1,
}

[System.Serializable]
public enum EnemyColor
{
    Red = 0,
    Green = 1,
    Blue = 2,
}
