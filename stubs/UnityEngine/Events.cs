// Stand-in for Unity's events and event system: listeners added at run time, and the persistent ones
// that a scene sets, each of which can be turned off.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off, EditorAndRuntime, RuntimeOnly }

    public class UnityEvent
    {
        class Persistent
        {
            public UnityAction call;
            public UnityEventCallState state = UnityEventCallState.RuntimeOnly;
        }

        readonly List<Persistent> persistent = new List<Persistent>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        /// <summary>A listener set in the scene, as the Inspector sets it.</summary>
        public void AddPersistentListener(UnityAction call) => persistent.Add(new Persistent { call = call });
        public int GetPersistentEventCount() => persistent.Count;
        public void SetPersistentListenerState(int index, UnityEventCallState state) => persistent[index].state = state;

        public void Invoke()
        {
            foreach (var p in persistent.Where(p => p.state != UnityEventCallState.Off).ToArray())
                p.call();
            foreach (var call in listeners.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Empty here and made with no arguments, unlike Unity's, whose constructor takes an
    /// EventSystem and which carries position and button data.
    /// </summary>
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
