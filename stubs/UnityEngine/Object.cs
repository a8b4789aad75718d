// Stand-in for the Unity engine's objects, components and their lifecycle. There is no engine here:
// the host builds a scene of these and calls Engine.Frame for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => name;

        /// <summary>The T components on objects active in the hierarchy.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
            => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal event Action enabled, disabled;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<RectTransform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>On an object active in the hierarchy a new behaviour gets Awake and OnEnable at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
                (component as MonoBehaviour)?.Enable();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive)
            => GetComponent<T>() ?? transform.children
                .Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .Select(t => t.gameObject.GetComponentInChildren<T>(includeInactive))
                .FirstOrDefault(c => c != null);

        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Send(!was);
        }

        // Awake (the first time) and OnEnable, or OnDisable, to this object's behaviours and its active children.
        void Send(bool enable)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (enable)
                    behaviour.Enable();
                else
                    behaviour.Message("OnDisable");
            }
            (enable ? enabled : disabled)?.Invoke();
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.Send(enable);
        }

        /// <summary>The object of that name; a '/' in the name walks down to a child.</summary>
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            var found = all.FirstOrDefault(g => g.name == path[0]);
            foreach (var child in path.Skip(1))
                found = found?.Child(child);
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
    }

    /// <summary>Its messages (Awake, OnEnable, OnDisable, Start, Update) are the script's own methods, found by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;

        internal void Message(string message)
            => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Message("Awake");
            }
            Message("OnEnable");
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    /// <summary>What the engine's player loop does, for the host.</summary>
    public static class Engine
    {
        public static bool quit;

        /// <summary>Start for each active behaviour not yet started, Update for each active one, then the tweens.</summary>
        public static void Frame()
        {
            var behaviours = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Message("Start");
            }
            behaviours.ForEach(b => b.Message("Update"));
            DG.Tweening.DOTween.Step();
            Input.down.Clear();
        }

        /// <summary>The key reads as pressed in the next frame.</summary>
        public static void Press(KeyCode key) => Input.down.Add(key);

        /// <summary>Disables the scene's root and forgets its objects.</summary>
        public static void Unload(GameObject root)
        {
            root.SetActive(false);
            GameObject.all.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Input.down.Clear();
            quit = false;
        }
    }
}
