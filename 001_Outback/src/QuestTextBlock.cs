/*
 * Shows one player choice: the prompt text plus one button per answer. It passes the clicked index
 * back to QuestCanvas.Instance together with the node it was built for, then destroys itself so
 * the waiting dialog loop can continue.
 */
using GameQuests;
using UnityEngine;
using UnityEngine.UI;

public class QuestTextBlock : MonoBehaviour
{
    [SerializeField] private GameObject m_AnswerButton;
    [SerializeField] private Text m_Text;
    [SerializeField] int m_ButtonShift = 85;

    private DialogNodes answerNode;
    private string[] buttonsText;

    public void SetTextBlock(string text, string[] btnText, DialogNodes node)
    {
        answerNode = node;
        buttonsText = btnText;

        m_Text.text = text;
        for (int i = 0; i < buttonsText.Length; i++)
        {
            if (i == 0)
            {
                m_AnswerButton.GetComponentInChildren<QuestButton>().SetValues(buttonsText[i], i);
            }
            else
            {
                // Index 0 reuses the template button; each later one is cloned under the same
                // parent and moved down by m_ButtonShift times its index, so index 2 with a shift
                // of 85 sits 170 units lower.
                var go = Instantiate(m_AnswerButton.gameObject, m_AnswerButton.transform.position, m_AnswerButton.transform.rotation, m_AnswerButton.transform.parent);
                var rect = go.GetComponent<RectTransform>();
                Vector3 position = rect.localPosition;
                position.y -= m_ButtonShift*i;
                rect.localPosition = position;
                go.GetComponentInChildren<QuestButton>().SetValues(buttonsText[i], i);
            }
        }
    }

    public void PressExitButton()
    {
        QuestCanvas.Instance.ExitQuest();
    }

    public void PressQuestButton(int nm)
    {
        QuestCanvas.Instance.SetAnswer(nm, answerNode);

        Destroy(gameObject);
    }
}
