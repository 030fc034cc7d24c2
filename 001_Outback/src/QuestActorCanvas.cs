using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speech bubble over an actor: shows a line for its time, then hides.
/// </summary>
public class QuestActorCanvas : MonoBehaviour
{
    [SerializeField] private Text m_Text;
    [SerializeField] private Image m_Mark;

    public string ActorName { get; set; }

    public Sprite ActorMark
    {
        set { m_Mark.sprite = value; }
    }

    public void Show(string text, float seconds)
    {
        m_Text.text = text;
        // A new line replaces the previous one and its timer.
        StopAllCoroutines();
        StartCoroutine(hideRoutine(seconds));
    }

    private IEnumerator hideRoutine(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }
}
