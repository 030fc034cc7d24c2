/*
 * Fills the name and description labels from a serialized array of character descriptions, chosen
 * by character index; the index must lie within that array's bounds.
 */
using Outback.GUI;
using UnityEngine;
using UnityEngine.UI;
public class InventoryCharacterDescriptionCanvas : MonoBehaviour
{
    [SerializeField]
    private CharacterDescription[] m_CharacterDescription;
    [SerializeField]
    private Text m_NameText;
    [SerializeField]
    private Text m_DiscriptionText;

    public void ShowDisctiption(int charIndex)
    {
        m_NameText.text = m_CharacterDescription[charIndex].Name;
        m_DiscriptionText.text = m_CharacterDescription[charIndex].Description;
    }
}
