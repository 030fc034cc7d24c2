// Stand-in for the Unity engine (UnityEngine.EventSystems): routes the mouse or first touch to the UI under it.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public Vector2 pressPosition;
        // The object under the pointer (at a drop: the one it is dropped on).
        public GameObject pointerEnter;
        public GameObject pointerPress;
        public GameObject pointerDrag;
        public bool dragging;
        internal bool eligibleForClick;

        /// <summary>
        /// The eventSystem argument is dropped here, unlike Unity, where the event data keeps the
        /// event system it was made for.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current;

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
                current = null;
        }

        private void Update()
        {
            BaseInputModule module = GetComponent<BaseInputModule>();
            if (module != null && module.isActiveAndEnabled)
                module.Process();
        }

        // The top-most (last in hierarchy order) active Graphic with raycastTarget whose rectangle holds the point.
        internal static GameObject RaycastUI(Vector2 point)
        {
            // Unity raycasts through each Canvas's GraphicRaycaster and orders hits by canvas and
            // depth. This needs no canvas or raycaster and just keeps the last match in hierarchy
            // order.
            GameObject hit = null;
            foreach (UI.Graphic g in SceneWalk.All<UI.Graphic>())
                if (g.raycastTarget && g.isActiveAndEnabled && g.transform is RectTransform rt && rt.Holds(point))
                    hit = g.gameObject;
            return hit;
        }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        internal abstract void Process();
    }

    public abstract class PointerInputModule : BaseInputModule
    {
        public const int kMouseLeftId = -1;

        protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

        // True when the data was made now.
        protected bool GetPointerData(int id, out PointerEventData data, bool create)
        {
            if (!m_PointerData.TryGetValue(id, out data) && create)
            {
                data = new PointerEventData(EventSystem.current);
                m_PointerData.Add(id, data);
                return true;
            }
            return false;
        }

        protected PointerEventData GetLastPointerEventData(int id)
        {
            m_PointerData.TryGetValue(id, out PointerEventData data);
            return data;
        }
    }

    public class StandaloneInputModule : PointerInputModule
    {
        /// <summary>
        /// This is a fixed 10 pixels. In Unity it is the EventSystem's pixelDragThreshold, which is
        /// 10 by default but can be changed.
        /// </summary>
        const float dragThreshold = 10f;

        // One pointer a frame: the first touch, else the mouse's left button.
        internal override void Process()
        {
            // Unlike Unity's module, this sends no pointer enter or exit, begin-drag, drop, scroll
            // or navigation events, and it ignores every touch but the first.
            int id;
            Vector2 pos;
            bool pressed, released;
            if (Input.touchCount > 0)
            {
                Touch t = Input.GetTouch(0);
                id = t.fingerId;
                pos = t.position;
                pressed = t.phase == TouchPhase.Began;
                released = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
            }
            else
            {
                id = kMouseLeftId;
                pos = Input.mousePosition;
                pressed = Input.GetMouseButtonDown(0);
                released = Input.GetMouseButtonUp(0);
            }

            GetPointerData(id, out PointerEventData data, true);
            data.delta = pos - data.position;
            data.position = pos;
            GameObject over = EventSystem.RaycastUI(pos);
            data.pointerEnter = over;

            if (pressed)
            {
                data.pressPosition = pos;
                data.delta = Vector2.zero;
                data.dragging = false;
                data.eligibleForClick = true;
                data.pointerPress = handler<IPointerDownHandler>(over) ?? handler<IPointerClickHandler>(over);
                data.pointerDrag = handler<IDragHandler>(over);
                execute<IPointerDownHandler>(data.pointerPress, h => h.OnPointerDown(data));
            }
            else if (!released && data.pointerDrag != null && data.delta.sqrMagnitude > 0)
            {
                if (!data.dragging && (pos - data.pressPosition).sqrMagnitude >= dragThreshold * dragThreshold)
                    data.dragging = true;
                if (data.dragging)
                {
                    // A drag ends the press of another object.
                    if (data.pointerPress != data.pointerDrag)
                    {
                        execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
                        data.eligibleForClick = false;
                        data.pointerPress = null;
                    }
                    execute<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
                }
            }

            if (released)
            {
                GameObject press = data.pointerPress;
                execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
                if (data.eligibleForClick && press != null && press == handler<IPointerClickHandler>(over))
                    execute<IPointerClickHandler>(press, h => h.OnPointerClick(data));
                if (data.dragging)
                    execute<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
                data.pointerPress = null;
                data.pointerDrag = null;
                data.dragging = false;
                data.eligibleForClick = false;
            }
        }

        // The first object up the parent chain with an active handler of that kind.
        static GameObject handler<T>(GameObject go)
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                foreach (T h in t.GetComponents<T>())
                    if (!(h is Behaviour b) || b.isActiveAndEnabled)
                        return t.gameObject;
            return null;
        }

        static void execute<T>(GameObject go, Action<T> call)
        {
            if (go == null)
                return;
            foreach (T h in go.GetComponents<T>())
                if (!(h is Behaviour b) || b.isActiveAndEnabled)
                    call(h);
        }
    }
}
