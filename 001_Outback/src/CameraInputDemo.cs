/*
 * Holds an object's spline movement until the player presses Up Arrow. Start begins the move and
 * pauses it at once. Update resumes it on that key only while the tween exists and isn't playing,
 * and OnGUI shows infoText in a box under a similar condition. ShowInformation replaces the shown
 * text.
 */
using DG.Tweening;
using UnityEngine;

public class CameraInputDemo : MonoBehaviour
{

    private SWS.splineMove myMove;
    public string infoText = "Welcome to this customized input example";

    void Start()
    {
        myMove = gameObject.GetComponent<SWS.splineMove>();

        myMove.StartMove();
        myMove.Pause(0f);
    }

    void Update()
    {
        //wait for the path to completed
        if (myMove.tween == null || myMove.tween.IsPlaying()) return;

        //if we hit UPARROW
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            //resume path
            myMove.Resume();
        }
    }

    void OnGUI()
    {
        // Unlike Update, a null tween does not hide the box; only a playing tween does.
        if (myMove.tween != null && myMove.tween.IsPlaying())
        {
            return;
        }

        //a simple box to display information
        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);
        Rect labelRect = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
        GUI.Label(labelRect, infoText);
    }

    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
