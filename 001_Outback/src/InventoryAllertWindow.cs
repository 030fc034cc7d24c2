/*
 * Displays an alert by writing the given message into its text field and switching on both the
 * background and panel objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryAllertWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject m_AllertPanel;
    [SerializeField]
    private GameObject m_Background;
    [SerializeField]
    private Text m_Text;
    
    public void Show(string text)
    {
        m_Text.text = text;
        m_Background.SetActive(true);
        m_AllertPanel.SetActive(true);
    }
}
