// Stand-in for the game engine's object model (UnityEngine): objects, components, the hierarchy and
// the lifecycle messages. It is not the engine; Engine.RunFrame plays the part of its player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool _destroyed;

        public virtual string name { get => _name; set => _name = value; }

        /// <summary>
        /// Takes effect at once: children are destroyed and the component is removed before the
        /// call returns, and no OnDestroy is sent. Unity defers destruction to the end of the frame
        /// and calls OnDestroy on each MonoBehaviour that has awoken.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
                go.DestroyTree();
            else if (obj is Component c)
                c.gameObject.RemoveComponent(c);
            obj._destroyed = true;
        }

        // There is one scene and it is never unloaded, so nothing needs keeping.
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).OfType<T>().FirstOrDefault();
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            var aNull = a is null || a._destroyed;
            var bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        private bool _active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object here gets a RectTransform, where Unity gives a plain Transform to
            // objects not made for UI.
            transform = new RectTransform();
            transform.gameObject = this;
            Components.Add(transform);
            All.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => !_destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value)
                return;
            var was = activeInHierarchy;
            _active = value;
            Engine.HierarchyChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            Components.Add(component);
            if (component is Behaviour b)
                Engine.Wake(b);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(Components.OfType<T>());
            foreach (var child in transform.Children)
                child.gameObject.Collect(found, includeInactive);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b)
                Engine.Sleep(b, true);
            Components.Remove(c);
        }

        internal void DestroyTree()
        {
            if (activeInHierarchy)
                Engine.Deactivate(this);
            transform.SetParent(null);
            MarkDestroyed();
        }

        private void MarkDestroyed()
        {
            _destroyed = true;
            All.Remove(this);
            foreach (var c in Components)
                c._destroyed = true;
            foreach (var child in transform.Children)
                child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;

        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => Children.Count;

        public void SetParent(Transform newParent)
        {
            var was = gameObject.activeInHierarchy;
            _parent?.Children.Remove(this);
            _parent = newParent;
            newParent?.Children.Add(this);
            Engine.HierarchyChanged(gameObject, was);
        }

        public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();

        // A child by name, or a descendant by a path of names split by '/', active or not.
        public Transform Find(string path)
        {
            var found = this;
            foreach (var name in path.Split('/'))
                if ((found = found?.Children.FirstOrDefault(c => c.name == name)) == null)
                    return null;
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (value)
                    Engine.Wake(this);
                else
                    Engine.Sleep(this, false);
            }
        }

        // What the engine moves on each frame for this component (audio, video), in unscaled time.
        internal virtual void EngineTick(float unscaledDeltaTime) { }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool _awoken, _live, _started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        // Engine messages are found on the class and its bases, private or not; the most derived wins.
        internal void Send(string message)
        {
            var key = (GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                for (var t = GetType(); t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
                _messages[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    /// <summary>
    /// The stand-in's player loop. RunFrame is one frame; Reset empties the scene.
    /// </summary>
    public static class Engine
    {
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>
        /// Sends only Start and Update, then steps coroutines. Unity also sends FixedUpdate and
        /// LateUpdate each frame, and caps Time.deltaTime by Time.maximumDeltaTime; neither is done
        /// here.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += deltaTime;
            Time.frameCount++;
            foreach (var b in Live())
                if (b is MonoBehaviour mb && mb._live && !mb._started)
                {
                    mb._started = true;
                    mb.Send("Start");
                }
            foreach (var b in Live())
                if (b is MonoBehaviour mb && mb._live)
                    mb.Send("Update");
            foreach (var c in _coroutines.ToList())
                c.Tick();
            _coroutines.RemoveAll(c => c.Done);
            foreach (var b in Live())
                b.EngineTick(deltaTime);
        }

        public static void Reset()
        {
            // Latest first, so that what an object's OnDisable calls is still there; what that makes goes too.
            while (GameObject.All.Count > 0)
                foreach (var go in RootObjects.Reverse())
                    Object.Destroy(go);
            _coroutines.Clear();
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = 0f;
        }

        public static IEnumerable<GameObject> RootObjects => GameObject.All.Where(g => g.transform.parent == null).ToList();

        private static List<Behaviour> Live()
        {
            return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).OfType<Behaviour>().Where(b => b.enabled).ToList();
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy && !wasActive)
                Activate(go);
            else if (!go.activeInHierarchy && wasActive)
                Deactivate(go);
        }

        private static void Activate(GameObject go)
        {
            foreach (var b in go.Components.OfType<Behaviour>().ToList())
                Wake(b);
            foreach (var child in go.transform.Children.ToList())
                if (go.activeInHierarchy && child.gameObject.activeSelf)
                    Activate(child.gameObject);
        }

        // Awake once, when first active in the hierarchy; OnEnable whenever it becomes live.
        internal static void Wake(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy || b._destroyed)
                return;
            if (!mb._awoken)
            {
                mb._awoken = true;
                mb.Send("Awake");
            }
            if (mb.enabled && !mb._live && !mb._destroyed && mb.gameObject.activeInHierarchy)
            {
                mb._live = true;
                mb.Send("OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.Components.OfType<Behaviour>().ToList())
                Sleep(b, true);
            foreach (var child in go.transform.Children.ToList())
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
        }

        internal static void Sleep(Behaviour b, bool objectInactive)
        {
            if (!(b is MonoBehaviour mb))
                return;
            if (objectInactive)
                StopCoroutines(mb);
            if (!mb._live)
                return;
            mb._live = false;
            mb.Send("OnDisable");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in _coroutines.Where(c => c.Owner == owner))
                c.Done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator _routine;
        private object _wait;
        private float _waitLeft;
        private int _lastFrame;
        private Coroutine _waiter;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        // Runs the routine to its next yield.
        internal void Step()
        {
            _lastFrame = Time.frameCount;
            bool more;
            try
            {
                more = _routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || Done)
            {
                Done = true;
                if (_waiter != null && !_waiter.Done)
                    _waiter.Step();
                return;
            }
            _wait = _routine.Current;
            if (_wait is IEnumerator nested)
                _wait = Owner.StartCoroutine(nested);
            if (_wait is WaitForSeconds w)
                _waitLeft = w.Seconds;
            else if (_wait is Coroutine c && !c.Done)
                c._waiter = this;
        }

        // Once a frame: resumes unless it stepped this frame already or is still waiting.
        internal void Tick()
        {
            if (Done || _lastFrame == Time.frameCount)
                return;
            if (_wait is Coroutine c && !c.Done)
                return;
            if (_wait is WaitForSeconds)
            {
                _waitLeft -= Time.deltaTime;
                if (_waitLeft > 0f)
                    return;
            }
            Step();
        }
    }
}
