/*
 * Looks up inventory sprites by name from a serialized list through a static instance set in
 * Awake, and falls back to the sprite named "None".
 */
using UnityEngine;
using System.Collections.Generic;

public class GetInventoryGraphics : MonoBehaviour {

    public static GetInventoryGraphics Instance;

    [SerializeField] private List<Sprite> m_Sprites;

    private void Awake()
    {
        Instance = this;
    }

    

    public Sprite GetSprite(string spriteName)
    {
        foreach (Sprite s in m_Sprites)
            if (s.name == spriteName)
                return s;
        return m_Sprites.Find(x => x.name == "None");
    }
}
