// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) and its frame loop. Not Unity: only the members the game's scripts
// call, plus EngineHost, through which the host program makes prefabs and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        string _name;

        public virtual string name { get => _name; set => _name = value; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed, bNull = ReferenceEquals(b, null) || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Only a GameObject can be copied here; passing a component throws InvalidCastException,
        /// whereas Unity copies the component's object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => EngineHost.Clone((GameObject)original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            EngineHost.Clone((GameObject)original, t => { t.position = position; t.rotation = rotation; });
        public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) EngineHost._destroyQueue.Add(obj); }
        public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _active = true, _asset;

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform { _gameObject = this };
            _components.Add(_transform);
            EngineHost._objects.Add(this);
        }

        /// <summary>The first active object in the scene by this name.</summary>
        public static GameObject Find(string name) =>
            EngineHost._objects.FirstOrDefault(o => o.name == name && !o._destroyed && o.activeInHierarchy && !o.isAsset);

        public Transform transform => _transform;
        internal bool activeInHierarchy => _active && (ReferenceEquals(_transform._parent, null) || _transform._parent._gameObject.activeInHierarchy);
        internal bool isAsset => _transform.root._gameObject._asset;
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();

        public void SetActive(bool value)
        {
            _active = value;
            EngineHost.ActiveChanged(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (var t in _transform.Tree()) t._gameObject._active = state;
            EngineHost.ActiveChanged(this);
        }

        public Component GetComponent(Type type) => _components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponentInChildren(Type type) => _transform.GetComponentInChildren(type);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component._gameObject = this;
            _components.Add(component);
            EngineHost.AwakenTree(this);
            return component;
        }

        // How NGUI hands a click to a button: every script on the object gets the message.
        public void SendMessage(string methodName)
        {
            // With no script that has the method, nothing happens; Unity logs an error by default
            // when a message has no receiver.
            foreach (var c in _components.OfType<MonoBehaviour>().ToList()) EngineHost.Call(c, methodName);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken, _onEnabled, _started;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject._transform;
        public override string name { get => _gameObject.name; set => _gameObject.name = value; }
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => _gameObject.GetComponent<T>();
        public Component[] GetComponents(Type type) => _gameObject._components.Where(c => type.IsInstanceOfType(c) && !c._destroyed).ToArray();
        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();

        // Depth first from this object, skipping inactive objects, as Unity does by default.
        IEnumerable<Component> GetComponentsInChildren(Type type) =>
            transform.Tree().Where(t => t._gameObject.activeInHierarchy).SelectMany(t => t.GetComponents(type));

        // Engine components: when they come alive, and their share of each frame.
        internal virtual void OnLive() { }
        internal virtual void Tick(float deltaTime) { }
        internal virtual void AfterClone() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName) => EngineHost.StartCoroutine(this, methodName);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }
        Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, _localPosition);
            set => _localPosition = _parent == null ? value : Divide(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

        // Re-parenting keeps the world pose.
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                _parent?._children.Remove(this);
                _parent = value;
                value?._children.Add(this);
                position = p;
                rotation = r;
                _localScale = value == null ? s : Divide(s, value.lossyScale);
            }
        }

        internal Transform root => _parent == null ? this : _parent.root;
        /// <summary>
        /// Only a direct child with exactly this name is found; Unity's Transform.Find also follows
        /// paths such as "a/b".
        /// </summary>
        public Transform Find(string name) => _children.FirstOrDefault(c => c.name == name);
        public Transform GetChild(int index) => _children[index];
        public int GetChildCount() => _children.Count;
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => _localRotation = _localRotation * Quaternion.Euler(eulers);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        // The old form: turns in place about a world axis, the angle in radians.
        public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * 180f / MathF.PI, axis) * rotation;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(_children.ToList().SelectMany(c => c.Tree()));

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    /// <summary>
    /// The host's part of the engine: the scene's objects, prefabs, and the frame loop in Unity's
    /// order (Awake and OnEnable, Start, Update, coroutines, animation and sound time, LateUpdate,
    /// then the destroys of the frame).
    /// </summary>
    public static class EngineHost
    {
        internal static List<GameObject> _objects = new List<GameObject>();
        internal static List<Object> _destroyQueue = new List<Object>();
        static List<Routine> _routines = new List<Routine>();
        static bool _running;
        static int _frame;
        static Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        /// <summary>Empties the scene, as loading a new scene would: its objects are destroyed.</summary>
        public static void Reset()
        {
            foreach (var go in _objects.ToList()) DestroyNow(go);
            _objects.Clear();
            _destroyQueue.Clear();
            _routines.Clear();
            _running = false;
        }

        /// <summary>An asset: found by no Find, run by no frame; Instantiate makes live copies.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { _asset = true };

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float deltaTime)
        {
            // A frame in this stub never calls FixedUpdate, which Unity calls on scripts on its
            // own physics steps.
            _running = true;
            _frame++;
            Time.deltaTime = deltaTime;
            foreach (var go in _objects.ToList()) Awaken(go);
            var all = _objects.SelectMany(go => go._components).ToList();
            var scripts = all.OfType<MonoBehaviour>().ToList();
            foreach (var b in scripts)
                if (!b._started && Live(b)) { b._started = true; Call(b, "Start"); }
            foreach (var b in scripts)
                if (b._started && Live(b)) Call(b, "Update");
            foreach (var r in _routines.ToList())
            {
                if (!Live(r.owner)) { _routines.Remove(r); continue; }
                if (r.frame == _frame || (r.wait -= deltaTime) > 0) continue;
                if (!Advance(r)) _routines.Remove(r);
            }
            foreach (var c in all)
                if (Live(c)) c.Tick(deltaTime);
            foreach (var b in scripts)
                if (b._started && Live(b)) Call(b, "LateUpdate");
            foreach (var o in _destroyQueue.ToList()) DestroyNow(o);
            _destroyQueue.Clear();
            Input.EndFrame();
        }

        static bool Live(Component c) =>
            !c._destroyed && c._gameObject.activeInHierarchy && !c._gameObject.isAsset && (!(c is Behaviour b) || b.enabled);

        static void Awaken(GameObject go)
        {
            if (go._destroyed || !go.activeInHierarchy || go.isAsset) return;
            foreach (var c in go._components.ToList())
            {
                if (c is MonoBehaviour b)
                {
                    if (!b._awoken) { b._awoken = true; Call(b, "Awake"); }
                    if (b.enabled && !b._onEnabled) { b._onEnabled = true; Call(b, "OnEnable"); }
                }
                else if (!c._onEnabled) { c._onEnabled = true; c.OnLive(); }
            }
        }

        internal static void AwakenTree(GameObject go)
        {
            if (_running) foreach (var t in go._transform.Tree()) Awaken(t._gameObject);
        }

        internal static void ActiveChanged(GameObject go)
        {
            // Deactivation only resets the flags so that OnEnable runs again later; OnDisable is
            // never called, unlike in Unity.
            foreach (var t in go._transform.Tree())
                if (!t._gameObject.activeInHierarchy) foreach (var c in t._gameObject._components) c._onEnabled = false;
            AwakenTree(go);
        }

        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        // A script's message, private or inherited, found by name.
        static MethodInfo FindMethod(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return _methods[(type, name)] = m;
        }

        internal static object Call(Component c, string method)
        {
            try { return FindMethod(c.GetType(), method)?.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static void StartCoroutine(MonoBehaviour owner, string methodName)
        {
            var r = new Routine { owner = owner, body = (IEnumerator)Call(owner, methodName), frame = _frame };
            if (r.body != null && Advance(r)) _routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e) { Debug.LogError(e); return false; }
            // Any yielded value other than WaitForSeconds waits one frame here; Unity waits for a
            // yielded coroutine to finish, and for WaitForEndOfFrame until the end of the frame.
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0f;
            return true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed) return;
            if (obj is Component c)
            {
                Destroyed(c);
                c._gameObject._components.Remove(c);
                return;
            }
            obj._destroyed = true;
            if (!(obj is GameObject go)) return;
            foreach (var t in go._transform.Tree()) { t._gameObject._destroyed = true; t._gameObject._components.ForEach(Destroyed); }
            go._transform._parent?._children.Remove(go._transform);
            _objects.RemoveAll(o => o._destroyed);
        }

        // OnDestroy comes only to a script that woke up.
        static void Destroyed(Component c)
        {
            c._destroyed = true;
            if (c._awoken) Call(c, "OnDestroy");
        }

        // A deep copy of the object, its children and their components; references that point
        // inside the copied hierarchy point at the copy's parts.
        internal static GameObject Clone(GameObject original, Action<Transform> place)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (var t in original._transform.Tree())
            {
                map[t._gameObject] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
                foreach (var c in t._gameObject._components) map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
            }
            foreach (var pair in map)
                foreach (var f in Fields(pair.Key.GetType())) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            foreach (var o in map.Values)
            {
                if (o is GameObject g) { g._asset = false; _objects.Add(g); }
                if (o is Component c) { c._awoken = c._onEnabled = c._started = false; c.AfterClone(); }
            }
            var copy = (GameObject)map[original];
            copy._transform._parent = null;
            copy.name = original.name + "(Clone)";
            place?.Invoke(copy._transform);
            AwakenTree(copy);
            return copy;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (_fields.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
            return _fields[type] = list.ToArray();
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
