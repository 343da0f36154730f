// Stand-in for the Unity engine (not available here): objects, components and their hierarchy.
// Only what the app's scripts and the host's part call; behaviour as the scripts rely on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// A destroyed object compares equal to null and converts to false, as in Unity.
    /// </summary>
    public class Object
    {
        private string _name;
        internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a._destroyed;
            bool bNull = (object)b == null || b._destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !(o == null);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static Object Instantiate(Object original)
        {
            return Scene.Instantiate(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Scene.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            Scene.Destroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Scene.Destroy(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal readonly bool _live;
        private readonly Transform _transform;

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>
        /// live is false for prefab assets: they are not in the scene and their components get no
        /// Awake.
        /// </summary>
        internal GameObject(string name, bool live)
        {
            this.name = name;
            _live = live;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            if (live)
                Scene.Roots.Add(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            if (value)
                Scene.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = Scene.Attach(this, type);
            Scene.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Host-facing: the components in the order they were added (the Transform first).
        /// </summary>
        public IList<Component> Components
        {
            get { return _components.AsReadOnly(); }
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in _components.ToArray())
            {
                if (c is MonoBehaviour && !c._destroyed)
                    Scene.Call(c, methodName, value);
            }
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (Transform t = _transform; t != null; t = t.parent)
                t.gameObject.SendMessage(methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        /// <summary>
        /// Runs the routine up to its first yield before returning, as Unity does.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            if (co.Step())
                Scene.Coroutines.Add(co);
            return co;
        }
    }

    public sealed class Coroutine
    {
        private readonly MonoBehaviour _owner;
        private readonly IEnumerator _routine;
        private int _yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        internal bool Alive
        {
            get { return _owner != null && _owner.gameObject.activeInHierarchy; }
        }

        internal bool Ready
        {
            get
            {
                WWW www = _routine.Current as WWW;
                return Scene.Frame > _yieldFrame && (www == null || www.isDone);
            }
        }

        /// <summary>
        /// Runs to the next yield; false once the routine has ended or thrown.
        /// </summary>
        internal bool Step()
        {
            _yieldFrame = Scene.Frame;
            try
            {
                return _routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return false;
            }
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                    _parent._children.Remove(this);
                else
                    Scene.Roots.Remove(gameObject);
                _parent = value;
                if (value != null)
                    value._children.Add(this);
                else if (gameObject._live)
                    Scene.Roots.Add(gameObject);
                Scene.AwakeTree(gameObject);
            }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// Finds a child by name, or a descendant by a path such as "a/b".
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t._children.Find(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }
    }
}
