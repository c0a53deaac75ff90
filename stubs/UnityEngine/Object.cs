// Stand-in for the Unity engine (UnityEngine): the object model. Object (names, Instantiate that
// copies a GameObject tree with its serialized fields, Destroy, Find), GameObject, Component,
// Behaviour and ScriptableObject, as the game calls them. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for Unity's object model. The == operator and the bool conversion treat a
    /// destroyed object as null. Instantiate copies the tree and its fields, places the copy,
    /// enters it into a scene and then activates it. The Find calls look only at active scene
    /// objects. A few cases below behave otherwise than in Unity.
    /// </summary>
    public class Object
    {
        private static int nextId;
        private readonly int instanceId = ++nextId;
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName ?? ""; } set { objectName = value; } }

        /// <summary>
        /// Ids count up from 1 for every object made here, while Unity gives objects created at run
        /// time negative ids.
        /// </summary>
        public int GetInstanceID() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override int GetHashCode() { return instanceId; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        #region Instantiate

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        public static Object Instantiate(Object original) { return Clone(original, null, null, null, true); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, null, null, false); }
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Clone(original, parent, null, null, worldPositionStays); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, position, rotation, true); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, position, rotation, true); }

        private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)Serialization.CopyObject(so, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original is GameObject go ? go : ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = GameObject.CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            // The fields are copied before a parent in the scene can wake the copy, as Unity has them before any Awake.
            GameObject.FinishClone(clone, map);
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            clone.EnterScene(parent != null ? parent.gameObject.sceneRecord : SceneManagement.SceneManager.ActiveSceneRecord);
            clone.UpdateActivation();
            return original is GameObject ? clone : (Object)map[original];
        }

        #endregion

        #region Destroy and find

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyNow(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform t) t.gameObject.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is GameObject g ? g : (target as Component)?.gameObject;
            if (go == null) return;
            // The root of the object's tree moves even when the object is not itself a root, while
            // Unity accepts only root objects and warns otherwise.
            go.transform.root.gameObject.EnterScene(SceneManagement.SceneManager.DontDestroyScene);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        /// <summary>Active objects only, as in Unity.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in GameObject.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) found.Add(c);
                }
            }
            return found.ToArray();
        }

        #endregion
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T so = (T)Activator.CreateInstance(typeof(T), true);
            Serialization.FillDefaults(so, null);
            return so;
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(so, null);
            return so;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        public bool CompareTag(string t) { return owner.tag == t; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessageUpwards(methodName, value, options); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { owner.SendMessageUpwards(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.BroadcastMessage(methodName, parameter, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { owner.BroadcastMessage(methodName, null, options); }

        /// <summary>Called once the component is attached, before any message.</summary>
        internal virtual void OnAttached() { }

        /// <summary>Called when the component leaves the engine for good.</summary>
        internal virtual void OnDetached() { }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (owner != null) owner.ComponentEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum PrimitiveType
    {
        Sphere,
        Capsule,
        Cylinder,
        Cube,
        Plane,
        Quad
    }

    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideAndDontSave = 61
    }
}
