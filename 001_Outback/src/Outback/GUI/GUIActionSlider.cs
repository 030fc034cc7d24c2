/*
 * Mirrors one GUI value from the static GameUIManager.Action_GUI event into a text or a slider. It
 * acts only on events whose action and id match the serialized m_action and m_ID.
 */
using UnityEngine.UI;
using UnityEngine;
using Outback.Core;

namespace Outback.GUI
{
    public class GUIActionSlider : MonoBehaviour
    {
        [SerializeField]
        GUIAction m_action;
        [SerializeField]
        int m_ID;

        [SerializeField]
        Slider m_slider;

        [SerializeField]
        Text m_CountText;

        void Start()
        {
            GameUIManager.Action_GUI += guiAction;
        }

        void OnDestroy()
        {
            GameUIManager.Action_GUI -= guiAction;
        }

        void guiAction(GUIAction action, int id, float val)
        {
            if (action == m_action && id == m_ID)
            {
                // When a count text is assigned it takes priority, and the slider is left
                // untouched; val 3 shows as "3".
                if (m_CountText)
                {
                    m_CountText.text = val.ToString();
                }
                else
                {
                    m_slider.value = val;
                }
            }
        }
    }
}
