/*
 * Singleton set in Awake that maps a character name to its CharacterType by finding the first
 * matching entry in the serialized Characters list.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryCharactersInfo : MonoBehaviour {
	public List<CharacterInfo> Characters;

	public static InventoryCharactersInfo Instance;

	public void Awake() {
		Instance = this;
	}

	public CharacterType GetCharacterType(string name) {
		return Characters.Find(x => x.Name == name).Type;
	}
}

[System.Serializable]
public class CharacterInfo {
	public string Name;
	public CharacterType Type;
}
