using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Title screen: types its texts (Resources/FirstScreen) letter by letter and carries out the
/// actions FirstScreenGER picks.
/// </summary>
public class FirstScreen : MonoBehaviour
{
    [SerializeField]
    private Text m_Text;
    [SerializeField]
    private AudioSource m_Music;

    private Coroutine printCoroutine;

    private void Start()
    {
        LoadMain();
    }

    public bool isCompletePrint()
    {
        return printCoroutine == null;
    }

    public void LoadMain()
    {
        printText("Main");
    }

    public void PlayAbout()
    {
        printText("About");
    }

    // Types the settings page Resources/FirstScreen/Settings<page>.
    public void SettingsText(int page)
    {
        printText("Settings" + page);
    }

    public void SetQuality(int level)
    {
        QualitySettings.SetQualityLevel(level);
    }

    public void LoadMusic()
    {
        m_Music.Play();
    }

    public void LoadLevel(int index)
    {
        SceneManager.LoadScene(index);
    }

    private void printText(string name)
    {
        printCoroutine = StartCoroutine(printRoutine(Resources.Load<TextAsset>("FirstScreen/" + name).text));
    }

    private IEnumerator printRoutine(string text)
    {
        // One more letter every 0.03 s.
        for (int i = 0; i <= text.Length; i++)
        {
            m_Text.text = text.Substring(0, i);
            yield return new WaitForSeconds(0.03f);
        }
        printCoroutine = null;
    }
}
