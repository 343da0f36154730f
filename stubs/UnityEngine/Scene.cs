// Stand-in for the Unity engine (not available here): the scene, the frame loop, cloning and the
// host-facing calls that the player and the tests use in place of the engine's own loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static int Frame;
        internal static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> PendingKeys = new HashSet<KeyCode>();

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, MethodInfo[]> _methods = new Dictionary<string, MethodInfo[]>();

        /// <summary>
        /// Components are made through their constructor even when it is private.
        /// </summary>
        internal static Component Attach(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = go;
            go._components.Add(c);
            foreach (FieldInfo f in SerializedFields(type))
            {
                // Unity's serializer gives a serialized field of a plain [Serializable] class an
                // instance of its own.
                if (f.GetValue(c) == null && f.FieldType.IsClass && !f.FieldType.IsArray && f.FieldType.IsSerializable
                    && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string))
                    f.SetValue(c, f.FieldType.GetConstructor(Members & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(f.FieldType, true) : RuntimeHelpers.GetUninitializedObject(f.FieldType));
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && go._live)
                Behaviours.Add(mb);
            return c;
        }

        /// <summary>
        /// Runs Awake on every component of the tree that is active in the scene and not awake yet.
        /// </summary>
        internal static void AwakeTree(GameObject go)
        {
            if (!go._live || !go.activeInHierarchy)
                return;
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb._awoken && !mb._destroyed)
                {
                    mb._awoken = true;
                    Call(mb, "Awake", null);
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
                AwakeTree(child.gameObject);
        }

        /// <summary>
        /// Calls every method of that name found on the object's class chain (private ones too) that
        /// takes no argument or the given one; an exception is logged and ends only this call.
        /// </summary>
        internal static void Call(Component c, string name, object arg)
        {
            MethodInfo m = Find(c.GetType(), name, arg);
            if (m == null)
                return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        private static MethodInfo Find(Type type, string name, object arg)
        {
            string key = type.FullName + "." + name;
            MethodInfo[] found;
            if (!_methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Members))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && list.TrueForAll(x => x.GetBaseDefinition() != m.GetBaseDefinition()))
                            list.Add(m);
                    }
                }
                found = list.ToArray();
                _methods[key] = found;
            }
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 0 || arg == null || p[0].ParameterType.IsInstanceOfType(arg))
                    return m;
            }
            return null;
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform._children.ToArray())
                    Destroy(child.gameObject);
                foreach (Component c in go._components.ToArray())
                    Destroy(c);
                if (go.transform.parent != null)
                    go.transform.parent._children.Remove(go.transform);
                Roots.Remove(go);
                go._destroyed = true;
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                comp.gameObject._components.Remove(comp);
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                    Behaviours.Remove(mb);
            }
            obj._destroyed = true;
        }

        internal static void RunFrame()
        {
            Frame++;
            KeysDown = PendingKeys;
            PendingKeys = new HashSet<KeyCode>();
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (Runs(mb) && !mb._started)
                {
                    mb._started = true;
                    Call(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (Runs(mb) && mb._started)
                    Call(mb, "Update", null);
            }
            foreach (Coroutine co in Coroutines.ToArray())
            {
                if (!co.Alive)
                    Coroutines.Remove(co);
                else if (co.Ready && !co.Step())
                    Coroutines.Remove(co);
            }
            KeysDown = new HashSet<KeyCode>();
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb._destroyed && mb._awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        #region clone

        /// <summary>
        /// Fields that Unity serializes: public or [SerializeField], not static, readonly or
        /// [NonSerialized], of a type the serializer keeps (no delegates, interfaces, dictionaries).
        /// </summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        continue;
                    Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    if (typeof(Delegate).IsAssignableFrom(ft) || ft.IsInterface || (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>)))
                        continue;
                    list.Add(f);
                }
            }
            return list;
        }

        /// <summary>
        /// Clones the whole hierarchy: new objects with the same names and components, serialized
        /// fields copied, and references into the cloned hierarchy pointed at the clones.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform)
                    continue;
                foreach (FieldInfo f in SerializedFields(from.GetType()))
                    f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            }
            clone._activeSelf = source._activeSelf;
            AwakeTree(clone);
            return original is GameObject ? clone : map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, true);
            go._activeSelf = false;
            go.layer = source.layer;
            if (parent != null)
                go.transform.parent = parent;
            Transform from = source.transform, to = go.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localRotation = from.localRotation;
            to.localEulerAngles = from.localEulerAngles;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source._components)
            {
                if (!(c is Transform))
                    map[c] = Attach(go, c.GetType());
            }
            foreach (Transform child in from._children)
                CloneTree(child.gameObject, to, map)._activeSelf = child.gameObject._activeSelf;
            return go;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null)
                return map.ContainsKey(o) ? map[o] : o;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            if (value != null && !(value is string) && value.GetType().IsClass)
                return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            return value;
        }

        #endregion
    }

    /// <summary>
    /// Host-facing calls (the player and the tests): the engine's own loop, input and settings.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every message logged with Debug.LogError since the start or the last UnloadScene.
        /// </summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>
        /// Where Debug writes; null writes nothing.
        /// </summary>
        public static TextWriter LogWriter = Console.Error;

        /// <summary>
        /// WWW requests that have not finished.
        /// </summary>
        public static int PendingRequests
        {
            get { return WWW._pending; }
        }

        /// <summary>
        /// Runs one frame: Start for new behaviours, every Update, then the coroutines that wait.
        /// </summary>
        public static void RunFrame()
        {
            Scene.RunFrame();
        }

        /// <summary>
        /// The key reads as pressed (Input.GetKeyDown) during the next frame only.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Scene.PendingKeys.Add(key);
        }

        public static IList<GameObject> Roots
        {
            get { return Scene.Roots.AsReadOnly(); }
        }

        public static string DataPath
        {
            set
            {
                Directory.CreateDirectory(value);
                Application._persistentDataPath = value;
            }
        }

        public static NetworkReachability Reachability
        {
            set { Application._reachability = value; }
        }

        /// <summary>
        /// Destroys every object of the scene and its routines, as loading an empty scene does.
        /// </summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in Scene.Roots.ToArray())
                Scene.Destroy(go);
            Scene.Coroutines.Clear();
            Errors.Clear();
        }
    }
}
