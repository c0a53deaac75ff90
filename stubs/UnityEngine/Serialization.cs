// Stand-in for the Unity engine (UnityEngine): which fields Unity serializes, the copy of those
// fields that Instantiate makes, and the values a serialized field has when nothing set it (blank
// placeholders for engine objects, empty arrays and lists, "" for strings, new serializable
// classes). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        /// <summary>
        /// Unity stops at 10 levels of nested serialized classes; here a value deeper than 6 levels
        /// is copied as null or left unfilled.
        /// </summary>
        private const int MaxDepth = 6;
        private static readonly Assembly EngineAssembly = typeof(Object).Assembly;
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>A type of the stand-ins (the engine and the SDKs), as opposed to the game's own.</summary>
        internal static bool IsEngineType(Type t) { return t.Assembly == EngineAssembly; }

        /// <summary>The fields Unity serializes for this type: the game's public or [SerializeField] fields, and the stand-ins' own state.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral) continue;
                        if (IsEngineType(t))
                        {
                            if (!f.IsInitOnly) list.Add(f);
                            continue;
                        }
                        if (f.IsInitOnly) continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        if (!IsSerializableType(f.FieldType)) continue;
                        list.Add(f);
                    }
                }
                cached = list.ToArray();
                fieldCache[type] = cached;
                return cached;
            }
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            if (IsEngineType(t)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>Copies the serialized fields of one component (or object) to its copy, pointing references inside the copied tree at the copies.</summary>
        internal static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            if (source is Transform st) ((Transform)target).CopyFrom(st);
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
            }
        }

        internal static object CopyObject(object source, Dictionary<object, object> map)
        {
            object copy = Activator.CreateInstance(source.GetType(), true);
            map[source] = copy;
            CopyFields(source, copy, map);
            return copy;
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object uo) return map.TryGetValue(uo, out object mapped) ? mapped : uo;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType && IsEngineType(t)) return value;
            if (depth > MaxDepth) return null;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (typeof(Delegate).IsAssignableFrom(t)) return null;
            if (t.IsValueType)
            {
                object boxed = value;
                foreach (FieldInfo f in SerializedFields(t)) f.SetValue(boxed, CopyValue(f.GetValue(value), map, depth + 1));
                return boxed;
            }
            // Through the map, two fields that hold one plain object end up sharing one copy;
            // Unity writes a [Serializable] class field inline, so after Instantiate such fields
            // hold separate copies unless [SerializeReference] is used.
            if (map.TryGetValue(value, out object done)) return done;
            object result = Activator.CreateInstance(t, true);
            map[value] = result;
            foreach (FieldInfo f in SerializedFields(t)) f.SetValue(result, CopyValue(f.GetValue(value), map, depth + 1));
            return result;
        }

        /// <summary>Gives each serialized field that nothing set the value Unity would show: a blank placeholder for an engine object, empty arrays and lists, "", and new serializable classes.</summary>
        internal static void FillDefaults(object target, GameObject owner, ISet<string> none = null) { FillDefaults(target, owner, 0, none); }

        private static void FillDefaults(object target, GameObject owner, int depth, ISet<string> none = null)
        {
            if (depth > MaxDepth || IsEngineType(target.GetType())) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (IsEngineType(f.DeclaringType) || (none != null && none.Contains(f.Name))) continue;
                object value = f.GetValue(target);
                Type t = f.FieldType;
                if (value != null && !(value is Object o && o == null))
                {
                    if (!t.IsValueType && !(value is Object) && !(value is string) && t.IsDefined(typeof(SerializableAttribute), false))
                        FillDefaults(value, owner, depth + 1);
                    continue;
                }
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (typeof(Object).IsAssignableFrom(t))
                {
                    // Unity leaves an unset object reference field null; here a field of an engine
                    // type gets a placeholder from Placeholder, while a field of a game-defined
                    // type stays null.
                    if (IsEngineType(t)) f.SetValue(target, Placeholder(t, f.Name, owner));
                }
                else if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    object created = Activator.CreateInstance(t, true);
                    f.SetValue(target, created);
                    FillDefaults(created, owner, depth + 1);
                }
            }
        }

        /// <summary>A blank object of an engine type: a child object of the owner for a GameObject, a Transform or a component, else a bare asset.</summary>
        private static Object Placeholder(Type t, string fieldName, GameObject owner)
        {
            if (t.IsAbstract) t = EngineAssembly.GetTypes().FirstOrDefault(c => t.IsAssignableFrom(c) && !c.IsAbstract);
            if (t == null) return null;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = owner != null && owner.sceneRecord != null ? new GameObject(fieldName) : GameObject.CreateAsset(fieldName);
                if (owner != null) go.transform.SetParent(owner.transform, false);
                if (t == typeof(GameObject)) return go;
                if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
                return go.AddComponent(t);
            }
            Object blank = (Object)Activator.CreateInstance(t, true);
            blank.name = fieldName;
            return blank;
        }
    }
}
