using UnityEngine;

namespace Outback.TestGamePlay
{
    /// <summary>
    /// Plays the calm or the battle music on this object's AudioSource.
    /// </summary>
    public class TestGameMusicController : MonoBehaviour
    {
        public static TestGameMusicController Instance;

        [SerializeField]
        private AudioClip m_CalmMusic;
        [SerializeField]
        private AudioClip m_BattleMusic;

        private AudioSource source;

        private void Awake()
        {
            Instance = this;
            source = GetComponent<AudioSource>();
        }

        public void ChangeMusic(bool isBattle)
        {
            source.clip = isBattle ? m_BattleMusic : m_CalmMusic;
            source.Play();
        }
    }
}
