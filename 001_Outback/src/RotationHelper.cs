using DG.Tweening;
using UnityEngine;

// This script creates an advanced rotation animation for the door boss (the parts can be separated
// by creating an empty Game Object as their parent and then assigning this script to the parent object).


public class RotationHelper : MonoBehaviour {
    public float duration;
    public int rotation;
         
    void Start ()
    {
        // Adds rotation degrees on local X every duration seconds, linear and endless. 360 over 2
        // gives one turn every 2 s.
        transform.DORotate(new Vector3(rotation, 0, 0), duration, RotateMode.LocalAxisAdd).
            SetEase(Ease.Linear).SetLoops(-1);
    }
}
