using UnityEngine;

/// <summary>
/// A quest cast member: its name picks its lines, its mark shows on its speech bubble.
/// </summary>
public class Actor : MonoBehaviour
{
    [SerializeField] private string m_ActorName;
    [SerializeField] private Sprite m_ActorMark;

    public string ActorName
    {
        get { return m_ActorName; }
    }

    public Sprite ActorMark
    {
        get { return m_ActorMark; }
    }

    public string SetName
    {
        set { m_ActorName = value; }
    }
}
