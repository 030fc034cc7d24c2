using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace TorsaTra
{
    /// <summary>
    /// Frames a target UI control with this object's Image, optionally blinking. It can also slide
    /// a finger instance from the screen center to the target.
    /// </summary>
    public class LT_FingerMover : LT_TutorialStage
    {
        [SerializeField] private GameObject fingerBrefab;
        
        private GameObject FingerObj;
        private Transform objectGUI;
        private Vector3 centerOfScreen;
        private Image img;

        public float speedOfBlink = 1.0f;
        public float LerpSpeed = 3.0f;

        void Start()
        {
            // Read once at Start. Integer division, so a width of 1081 gives 540.
            centerOfScreen = new Vector3(Screen.width/2, Screen.height/2, 0);
        }

        public override void StartStage()
        {
            MoveTo(m_stageObject.transform, true, true);
        }

        public void MoveTo(Transform targetTransf, bool isBlinker, bool fingerPointer)
        {
            // Shows an earlier finger again. A call with the pointer flag moves that same finger
            // back to the screen centre, and makes one only when there is none yet.
            if (FingerObj != null)
            {
                FingerObj.GetComponent<Image>().enabled = true;
            }

                objectGUI = targetTransf;
            img = GetComponent<Image>();
            gameObject.GetComponent<Image>().enabled = true;

            // An earlier call's blinking stops, so blinks never stack. Without blinking the frame
            // stays enabled but fully transparent.
            StopCoroutine("Blinker");
            if (!isBlinker)
            {
                Color tmp = img.color;
                tmp.a = 0f;
                img.color = tmp;
            }
            else StartCoroutine("Blinker");

            // Copies position and sizeDelta, so the target needs a RectTransform. sizeDelta equals
            // the visible size only when the target's anchors meet at one point.
            MooveAndResize(targetTransf);

            if (fingerPointer) {

                if (fingerBrefab != null)
                {
                    if (FingerObj == null)
                        FingerObj = Instantiate(fingerBrefab, centerOfScreen, transform.rotation);
                    FingerObj.transform.SetParent(transform);
                    FingerObj.transform.position = centerOfScreen;
                    FingerObj.SetActive(true);
                    StartCoroutine(MoveFinger(FingerObj));
                }
                else print("GameObject Finger is not defined!");
            }
        }

        public void Disable()
        {
            gameObject.GetComponent<Image>().enabled = false;
            if (FingerObj != null)
            {
                FingerObj.GetComponent<Image>().enabled = false;
            }
        }

        /// <summary>
        /// Alpha climbs in 0.1 steps to 1, falls to about 0.2, then the routine starts itself
        /// again. Each step waits 0.1 / speedOfBlink seconds, so at speed 1 a cycle from 0.2 takes
        /// about 1.6 s. It runs until the next MoveTo, or until this object is disabled or destroyed.
        /// </summary>
        IEnumerator Blinker()
        {
            Color tmp = img.color;
            while (tmp.a < 1f)
            {
                tmp.a += 0.1f;
                img.color = tmp;
                yield return new WaitForSeconds(0.1f / speedOfBlink);
            }
            while (tmp.a > 0.2f)
            {
                tmp.a -= 0.1f;
                img.color = tmp;
                yield return new WaitForSeconds(0.1f / speedOfBlink);
            }
            StartCoroutine("Blinker");
        }

        void MooveAndResize(Transform targ)
        {
            gameObject.transform.position = targ.position;
            float actWidth = targ.gameObject.GetComponent<RectTransform>().sizeDelta.x;
            float actHeight = targ.gameObject.GetComponent<RectTransform>().sizeDelta.y;
            RectTransform recT = gameObject.transform.GetComponent<RectTransform>();
            recT.sizeDelta = new Vector2(actWidth, actHeight);
        }

        IEnumerator MoveFinger(GameObject actFing)
        {
            Vector3 offset = objectGUI.transform.position - actFing.transform.position;
            float sqrLen = offset.sqrMagnitude;
            float closeDistance = 1f;

            // Each frame the finger covers LerpSpeed * deltaTime of the remaining gap, about 5% at
            // 3 and 60 fps. It stops within 1 unit of the target.
            while (sqrLen > closeDistance * closeDistance)
            {
                actFing.transform.position = Vector3.Lerp(actFing.transform.position, objectGUI.transform.position, LerpSpeed * Time.deltaTime);
                sqrLen = (objectGUI.transform.position - actFing.transform.position).sqrMagnitude;
                yield return null;
            }
        }

    }
}
