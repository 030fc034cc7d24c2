/*
 * Drives a menu screen as a small state machine: each button handler checks curState, calls the
 * FirstScreen component on the same GameObject, and may move curState to another screen. Every
 * handler does nothing unless screen.isCompletePrint() returns true, so presses are dropped while
 * that check fails. Settings, About and PlayMusic are entered by button presses. Back returns any
 * of them to Main, and from Main it quits.
 */
using UnityEngine;

public class FirstScreenGER : MonoBehaviour {
    private enum ScreenState
    {
        Main,
        PlayMusic,
        loadlevel,
        About,
        Settings
    }

    /// <summary>
    /// Starts at Main, so the first Yellow press loads music and the first Back press quits.
    /// </summary>
    private ScreenState curState = ScreenState.Main;
    private FirstScreen screen;
    // Use this for initialization
    void Start () {
        // Cached once here; every press handler assumes a FirstScreen sits on this GameObject and
        // that Start has run before any press.
        screen = GetComponent<FirstScreen>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PressRedButton()
    {
        if (screen.isCompletePrint())
        {
            // Red acts only on the Settings screen, where it picks quality level 2; Yellow and
            // Green pick levels 1 and 0 there.
            switch (curState)
            {
                case ScreenState.Settings:
                    {
                        screen.SetQuality(2);
                        break;
                    }
                default:
                    break;
            }
        }
    }

    public void PressYellowButtom()
    {
        if (screen.isCompletePrint())
        {
            switch (curState)
            {
                case ScreenState.Main:
                    {
                        screen.LoadMusic();
                        // After this, further Yellow presses fall to the default case until Back
                        // returns to Main.
                        curState = ScreenState.PlayMusic;
                        break;
                    }
                case ScreenState.Settings:
                    {
                        screen.SetQuality(1);
                        break;
                    }
                default:
                    break;
            }
        }
    }

    public void PressGreenButton()
    {
        if (screen.isCompletePrint())
        {
            // Green starts level 1 from Main, PlayMusic or About; with no default case, any other
            // state ignores the press.
            switch (curState)
            {
                case ScreenState.Main:
                    {
                        screen.LoadLevel(1);
                        break;
                    }
                case ScreenState.PlayMusic:
                    {
                        screen.LoadLevel(1);
                        break;
                    }
                case ScreenState.About:
                    {
                        screen.LoadLevel(1);
                        break;
                    }
                case ScreenState.Settings:
                    {
                        screen.SetQuality(0);
                        break;
                    }

            }
        }
    }

    public void PressSettingsButton()
    {
        if (screen.isCompletePrint())
        {
            switch (curState)
            {
                // Pressing Settings again while already there does nothing, so SettingsText(0)
                // runs only on entering the screen.
                case ScreenState.Settings:
                    {
                        break;
                    }
                default:
                    {
                        screen.SettingsText(0);
                        curState = ScreenState.Settings;
                        break;
                    }
            }
        }
    }

    public void PressAboutButton()
    {
        if (screen.isCompletePrint())
        {
            switch (curState)
            {
                case ScreenState.About:
                    {
                        break;
                    }
                default:
                    {
                        screen.PlayAbout();
                        curState = ScreenState.About;
                        break;
                    }
            }
        }
    }

    public void PressBackButton()
    {
        if (screen.isCompletePrint())
        {
            switch (curState)
            {
                // Back from Main leaves the application; from any other screen it reloads the main
                // view and resets curState.
                case ScreenState.Main:
                    {
                        Application.Quit();
                        break;
                    }
                default:
                    {
                        screen.LoadMain();
                        curState = ScreenState.Main;
                        break;
                    }
            }
        }
    }
}
