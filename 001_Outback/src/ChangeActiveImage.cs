/*
 * Swaps the sibling Image's sprite between the active and normal sprites. If no Image was found in
 * Awake, ChangeImage does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeActiveImage : MonoBehaviour
{
    [SerializeField] private Sprite m_ActiveSprite;
    [SerializeField] private Sprite m_NormalSprite;
    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    public void ChangeImage(bool isActive)
    {
        if (image)
        {
            image.sprite = isActive ? m_ActiveSprite : m_NormalSprite;
        }
    }
}
