// Stand-in for the Unity engine (UnityEngine.UI and RectTransform): an overlay canvas in screen pixels; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    // Overlay canvas: position is in screen pixels at the centre (pivot 0.5); the size is sizeDelta (no anchors).
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        // The offset from the parent's centre.
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        // Whether a screen point lies in the scaled rectangle (rotation is ignored).
        internal bool Holds(Vector2 point)
        {
            Vector3 c = position, s = lossyScale;
            return Mathf.Abs(point.x - c.x) <= Mathf.Abs(sizeDelta.x * s.x) / 2 && Mathf.Abs(point.y - c.y) <= Mathf.Abs(sizeDelta.y * s.y) / 2;
        }
    }

    public static class RectTransformUtility
    {
        // Overlay canvases only: the camera plays no part.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) => rect.Holds(screenPoint);
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        private float fill = 1f;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }

        // Blank sprites have no pixel size, so the rectangle keeps its size.
        public void SetNativeSize()
        {
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Outline : UIBehaviour
    {
    }

    public class Button : UIBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable)
                onClick.Invoke();
        }
    }

    // Places its active children in rows of constraintCount (fixed column count) from the top left.
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public int constraintCount = 1;

        private void LateUpdate()
        {
            Vector2 size = ((RectTransform)transform).sizeDelta;
            int i = 0;
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf)
                {
                    child.localPosition = new Vector3((cellSize.x - size.x) / 2 + i % constraintCount * cellSize.x, (size.y - cellSize.y) / 2 - i / constraintCount * cellSize.y, 0);
                    i++;
                }
        }
    }

    public class Slider : UIBehaviour
    {
        public float minValue;
        public float maxValue = 1f;
        private float val;

        public float value
        {
            get => val;
            set => val = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class Dropdown : UIBehaviour
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        private int val;

        // Choosing an option shows its text in the caption.
        public int value
        {
            get => val;
            set
            {
                val = Mathf.Clamp(value, 0, System.Math.Max(options.Count - 1, 0));
                RefreshShownValue();
            }
        }

        private void Start()
        {
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (captionText != null && val >= 0 && val < options.Count)
                captionText.text = options[val].text;
        }
    }
}
