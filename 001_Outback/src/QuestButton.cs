using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Answer button of a QuestTextBlock; a press answers with its index.
/// </summary>
public class QuestButton : MonoBehaviour
{
    private int index;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(pressButton);
    }

    public void SetValues(string text, int nm)
    {
        GetComponentInChildren<Text>().text = text;
        index = nm;
    }

    private void pressButton()
    {
        GetComponentInParent<QuestTextBlock>().PressQuestButton(index);
    }
}
