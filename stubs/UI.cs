// Stand-in for UnityEngine.UI (Text, InputField, Button), UnityEngine.Events (UnityEvent) and
// UnityEngine.EventSystems (EventSystem). UI is clicked by name by the host, never under a world tap.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public UnityEvent() { }

        internal UnityEvent(UnityEvent other) { calls.AddRange(other.calls); }

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        /// <summary>The button being clicked.</summary>
        public GameObject currentSelectedGameObject;

        void Awake() { current = this; }

        /// <summary>Adds nothing: no UI lies under a world tap here.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
    }
}
