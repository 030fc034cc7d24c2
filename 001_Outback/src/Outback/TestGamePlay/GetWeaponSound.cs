using Outback.Core;
using UnityEngine;

namespace Outback.TestGamePlay
{
    [System.Serializable]
    public class WeaponSound
    {
        public WeaponType WeaponType;
        public CharacterType CharacterType;
        public AudioClip Shot;
        public AudioClip Reload;
    }

    /// <summary>
    /// Shot and reload clips by weapon type and character type; null when none is set.
    /// </summary>
    public class GetWeaponSound : MonoBehaviour
    {
        [SerializeField]
        private WeaponSound[] m_Sounds;

        public AudioClip GetSoundShot(WeaponType weaponType, CharacterType characterType)
        {
            return find(weaponType, characterType)?.Shot;
        }

        public AudioClip GetSoundReload(WeaponType weaponType, CharacterType characterType)
        {
            return find(weaponType, characterType)?.Reload;
        }

        private WeaponSound find(WeaponType weaponType, CharacterType characterType)
        {
            return System.Array.Find(m_Sounds, x => x.WeaponType == weaponType && x.CharacterType == characterType);
        }
    }
}
