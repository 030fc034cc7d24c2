/*
 * Shows a health value in one of two modes. When m_HpFill is set, it drives that image's fill and
 * colour and forwards each value to a chained m_HealthActive. Otherwise it drives a slider that
 * stays hidden until the first SetValue. In slider mode, a miss briefly whitens the fill and
 * background for half a second before restoring their colours.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GUIHealthSlider : MonoBehaviour
{
    [SerializeField]
    protected Slider m_slider;

    [SerializeField]
    protected Image m_background;

    [SerializeField]
    protected Image m_fill;

    [SerializeField]
    GUIHealthSlider m_HealthActive;
    [SerializeField]
    Image m_HpFill;
    Color fillClr, bgClr;
    // Use this for initialization
    void Start()
    {
        if (m_HpFill)
        {
            return;        }

        m_slider.gameObject.SetActive(false);
        // Taken once: a flash restarted mid-way would otherwise keep the flash colours for good.
        if (m_background && m_fill)
        {
            fillClr = m_fill.color;
            bgClr = m_background.color;
        }
    }

    public virtual void SetValue(float val, bool miss)
    {
        if (m_HpFill)
        {
            if (m_HealthActive)
            {
                m_HealthActive.SetValue(val, miss);              
            }

            // Fill spans 0 to 0.75 and colour runs from red to green; val 0.5 gives fill 0.375 and
            // a colour halfway between.
            m_HpFill.fillAmount = Mathf.Lerp(0,0.75f, val / 1);
            m_HpFill.color = Color.Lerp(Color.red, Color.green, val / 1);
        }
        else
        {
            m_slider.gameObject.SetActive(true);
            m_slider.value = val;
        }

        if (miss && m_background && m_fill)
        {
            // Stopped and started by name so a new miss restarts the flash instead of running two
            // at once.
            StopCoroutine("missEffect");
            StartCoroutine("missEffect");
        }
    }    

    IEnumerator missEffect()
    {
        if (!m_HpFill)
        {
            m_fill.color = Color.white;
            m_background.color = new Color(1, 1, 1, 0.5f);

            yield return new WaitForSeconds(0.5f);

            m_fill.color = fillClr;
            m_background.color = bgClr;
        }
    }    
}
