// Stand-in for the Unity engine (UnityEngine): GameObject, with its components, activation (which
// drives the MonoBehaviour messages), lookups, tags, messages and the copy of a tree for
// Instantiate. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's components in a list whose first entry is its own transform, and walks
    /// the transform tree for lookups, messages, scene entry, activation, destruction and copying.
    /// Changes in activity, enabling or added components reach each MonoBehaviour's life cycle
    /// through UpdateActivation and UpdateComponent, but only while the object has a scene record,
    /// so objects made by CreateAsset stay silent. Messages finds a script's message methods by
    /// reflection, caches them per type and name, and calls the one-argument form when the value
    /// fits. Instantiate is two steps: CloneTree builds the copies and a map from source to copy,
    /// then FinishClone copies the fields through that map and calls OnAttached.
    /// </summary>
    public sealed class GameObject : Object
    {
        /// <summary>Every object in a loaded scene, in creation order (assets are not here).</summary>
        internal static readonly List<GameObject> SceneObjects = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal SceneManagement.SceneManager.SceneRecord sceneRecord;
        private bool activeSelfValue = true;
        private readonly Transform ownTransform;

        public string tag = "Untagged";
        public int layer;
        public HideFlags hideFlags;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        private GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a new GameObject a plain
            // Transform.
            ownTransform = new RectTransform();
            ownTransform.owner = this;
            this.components.Add(ownTransform);
            if (inScene) EnterScene(SceneManagement.SceneManager.ActiveSceneRecord);
        }

        /// <summary>Not Unity's: an object that belongs to no scene, as a loaded prefab; its scripts get no messages.</summary>
        internal static GameObject CreateAsset(string name) { return new GameObject(name, false); }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return activeSelfValue && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); } }
        public SceneManagement.Scene scene { get { return new SceneManagement.Scene(sceneRecord); } }

        /// <summary>Live in a loaded scene and active: its scripts receive messages.</summary>
        internal bool IsLive { get { return sceneRecord != null && !destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            UpdateActivation();
        }

        /// <summary>
        /// Compares the strings only; Unity also logs an error when the tag is not defined in the
        /// project.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        #region Components

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) { return AddComponent(type, true); }

        internal Component AddComponent(Type type, bool fillDefaults)
        {
            // Asking for a Transform hands back the existing one, where Unity refuses a second
            // Transform, logs an error and returns null.
            if (typeof(Transform).IsAssignableFrom(type)) return ownTransform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (fillDefaults) Serialization.FillDefaults(c, this);
            c.OnAttached();
            if (sceneRecord != null) UpdateComponent(c, IsLive);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in ownTransform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in ownTransform.children) child.gameObject.CollectInChildren(found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        #endregion

        #region Messages

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            for (Transform t = ownTransform; t != null; t = t.parent) any |= t.gameObject.Deliver(methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = BroadcastDeliver(methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        private bool BroadcastDeliver(string methodName, object parameter)
        {
            bool any = Deliver(methodName, parameter);
            foreach (Transform child in ownTransform.children.ToArray()) any |= child.gameObject.BroadcastDeliver(methodName, parameter);
            return any;
        }

        /// <summary>Calls the method of that name on each script of this object; true when one had it.</summary>
        internal bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                any |= Messages.Call(mb, methodName, value, true);
            }
            return any;
        }

        #endregion

        #region Find

        /// <summary>An active object by name, or by a path such as "Canvas/Panel".</summary>
        public static GameObject Find(string name)
        {
            // Trimming the slashes drops the meaning of a leading one: "/Canvas" here matches an
            // active Canvas at any depth, while in Unity it finds only a root object.
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in SceneObjects.ToArray())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.parent;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--, t = t?.parent) match = t != null && t.name == parts[i];
                if (match) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return SceneObjects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }

        #endregion

        #region Scene membership and activation

        internal void EnterScene(SceneManagement.SceneManager.SceneRecord record)
        {
            bool wasInScene = sceneRecord != null;
            sceneRecord = record;
            if (!wasInScene && record != null && !destroyed) SceneObjects.Add(this);
            else if (wasInScene && record == null) SceneObjects.Remove(this);
            foreach (Transform child in ownTransform.children) child.gameObject.EnterScene(record);
        }

        /// <summary>Brings each script of the tree in line with its object's activity: Awake, OnEnable, OnDisable.</summary>
        internal void UpdateActivation()
        {
            if (sceneRecord == null || destroyed) return;
            bool live = IsLive;
            foreach (Component c in components.ToArray()) UpdateComponent(c, live);
            foreach (Transform child in ownTransform.children.ToArray()) child.gameObject.UpdateActivation();
        }

        internal void ComponentEnabledChanged(Behaviour b)
        {
            if (sceneRecord != null) UpdateComponent(b, IsLive);
        }

        private static void UpdateComponent(Component c, bool live)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb) mb.UpdateLifeCycle(live);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb) mb.Dispose();
            c.OnDetached();
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in ownTransform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.Dispose();
                c.OnDetached();
                c.destroyed = true;
            }
            destroyed = true;
            if (ownTransform.parent != null) ownTransform.parent.children.Remove(ownTransform);
            SceneObjects.Remove(this);
        }

        #endregion

        #region Copy (Instantiate)

        internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.activeSelfValue = source.activeSelfValue;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.ownTransform] = copy.ownTransform;
            copy.ownTransform.CopyFrom(source.ownTransform);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.ownTransform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.ownTransform.parentTransform = copy.ownTransform;
                copy.ownTransform.children.Add(childCopy.ownTransform);
            }
            return copy;
        }

        internal static void FinishClone(GameObject clone, Dictionary<object, object> map)
        {
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                if (pair.Key is Component src && !(src is Transform)) Serialization.CopyFields(src, (Component)pair.Value, map);
            }
            foreach (object value in map.Values.ToArray())
            {
                if (value is Component c && !(c is Transform)) c.OnAttached();
            }
        }

        #endregion
    }

    /// <summary>Not Unity's: finds and calls a script's message methods (Awake, Update, OnTriggerEnter2D, ...).</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Find(Type type, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
                        // An override or a hiding method below stands for the one it replaces.
                        if (list.Any(o => o.GetParameters().Length == m.GetParameters().Length)) continue;
                        list.Add(m);
                    }
                }
                found = list.ToArray();
                cache[(type, name)] = found;
                return found;
            }
        }

        internal static bool Has(MonoBehaviour target, string name) { return Find(target.GetType(), name).Length > 0; }

        /// <summary>Calls the method with the value when it takes one, or without it; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour target, string name, object value, bool allowNoArg)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0) return false;
            MethodInfo withArg = methods.FirstOrDefault(m => m.GetParameters().Length == 1);
            MethodInfo noArg = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            object result;
            try
            {
                if (withArg != null && (value == null || withArg.GetParameters()[0].ParameterType.IsInstanceOfType(value) || withArg.GetParameters()[0].ParameterType.IsEnum))
                    result = withArg.Invoke(target, new[] { ConvertArg(value, withArg.GetParameters()[0].ParameterType) });
                else if (noArg != null && allowNoArg)
                    result = noArg.Invoke(target, null);
                else
                    return false;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return true;
            }
            if (result is System.Collections.IEnumerator routine) target.StartCoroutine(routine);
            return true;
        }

        private static object ConvertArg(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsEnum && value is string s) return Enum.Parse(type, s);
            if (type.IsEnum && !(value.GetType().IsEnum)) return Enum.ToObject(type, value);
            return value;
        }
    }
}
