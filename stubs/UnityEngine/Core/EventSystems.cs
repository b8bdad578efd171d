// Stand-in for the Unity engine: UnityEngine.EventSystems (pointer handlers and the pointer's delivery
// of a tap or a drag, as Unity's input module sends them).
using System;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class PointerEventData
    {
        /// <summary>Screen pixels.</summary>
        public Vector2 position { get; set; }
        /// <summary>What the pointer is over.</summary>
        public RaycastResult pointerCurrentRaycast { get; set; }
        /// <summary>The object that took the press.</summary>
        public GameObject pointerPress { get; set; }

        internal PointerEventData() { }
    }

    /// <summary>
    /// Delivers pointer events: a handler is the nearest object, from the one under the pointer up
    /// through its parents, with an enabled component implementing the interface; every such component
    /// of it is called. The pointer's screen position follows the object (Input.mousePosition).
    /// </summary>
    internal static class Pointer
    {
        internal static void Tap(GameObject go)
        {
            PointerEventData data = Over(new PointerEventData(), go);
            data.pointerPress = Press(go, data);
            Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            if (data.pointerPress != null && data.pointerPress == HandlerOf<IPointerClickHandler>(go))
                Execute<IPointerClickHandler>(data.pointerPress, h => h.OnPointerClick(data));
        }

        /// <summary>Press on <paramref name="from"/>, move onto <paramref name="to"/>, release there.</summary>
        internal static void Drag(GameObject from, GameObject to)
        {
            PointerEventData data = Over(new PointerEventData(), from);
            data.pointerPress = Press(from, data);
            GameObject dragged = HandlerOf<IDragHandler>(from);
            bool eligibleForClick = true;
            if (dragged != null)
            {
                Execute<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
                if (data.pointerPress != dragged)
                {
                    Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
                    eligibleForClick = false;
                    data.pointerPress = null;
                }
            }
            Over(data, to);
            if (dragged != null) Execute<IDragHandler>(dragged, h => h.OnDrag(data));
            Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            if (eligibleForClick && data.pointerPress != null && data.pointerPress == HandlerOf<IPointerClickHandler>(to))
                Execute<IPointerClickHandler>(data.pointerPress, h => h.OnPointerClick(data));
            if (dragged != null) Execute<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
        }

        static PointerEventData Over(PointerEventData data, GameObject go)
        {
            Camera camera = Camera.main;
            Vector3 screen = camera != null ? camera.WorldToScreenPoint(go.transform.position) : go.transform.position;
            Input.mousePosition = screen;
            data.position = screen;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = go };
            return data;
        }

        /// <summary>The press goes to the pointer-down handler, else to the object a click would reach.</summary>
        static GameObject Press(GameObject go, PointerEventData data) =>
            ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(data)) ?? HandlerOf<IPointerClickHandler>(go);

        static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class
        {
            GameObject handler = HandlerOf<T>(go);
            Execute(handler, call);
            return handler;
        }

        static GameObject HandlerOf<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components)
                        if (c is T && Listens(c)) return t.gameObject;
            return null;
        }

        static bool Listens(Component c) => c is not Behaviour b || b.isActiveAndEnabled;

        static void Execute<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is T handler && Listens(c))
                {
                    try { call(handler); }
                    catch (Exception e) { Debug.LogError(e); }
                }
        }
    }
}
