// Stand-in for Unity's Object (UnityEngine): the base of engine objects, with the destroyed-equals-null rule,
// Destroy at the end of the frame, FindObjectsOfType and Instantiate (hierarchy copy by the serialized-field rule).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal string objectName = string.Empty;
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return destroyed;
            }
            Object o = other as Object;
            return o != null && this == o;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null;
            bool yNull = (object)y == null;
            if (xNull && yNull)
            {
                return true;
            }
            if (xNull)
            {
                return y.destroyed;
            }
            if (yNull)
            {
                return x.destroyed;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T g)
                {
                    found.Add(g);
                }
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, true, position, rotation);
        }

        // ---- the copy ----

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                // Only the fields are copied, and only one level deep, so lists and nested objects
                // stay shared with the original and fields Unity does not serialize keep their
                // values; Unity's Instantiate of such an object copies it through serialization,
                // which deep-copies serialized data and leaves non-serialized fields at their
                // defaults.
                Object copy = (Object)original.MemberwiseClone();
                copy.objectName = original.objectName + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            List<GameObject> made = new List<GameObject>();
            GameObject root = CloneTree(source, null, map, pairs, made);
            for (int i = 0; i < pairs.Count; i += 2)
            {
                CopyFields(pairs[i], pairs[i + 1], map);
            }
            root.objectName = source.objectName + "(Clone)";
            if (placed)
            {
                root.transform.m_LocalPosition = position;
                root.transform.m_LocalRotation = rotation;
            }
            else if (parent != null)
            {
                root.transform.AttachRaw(parent);
            }
            foreach (GameObject go in made)
            {
                Engine.Register(go);
            }
            Engine.Refresh(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map,
            List<Component> pairs, List<GameObject> made)
        {
            GameObject dst = new GameObject(src.objectName, false);
            dst.m_Active = src.m_Active;
            dst.m_Tag = src.m_Tag;
            map[src] = dst;
            map[src.transform] = dst.transform;
            pairs.Add(src.transform);
            pairs.Add(dst.transform);
            made.Add(dst);
            if (parent != null)
            {
                dst.transform.AttachRaw(parent);
            }
            for (int i = 1; i < src.components.Count; i++)
            {
                Component sc = src.components[i];
                Component dc = (Component)Activator.CreateInstance(sc.GetType(), true);
                dc.gameObject = dst;
                dst.components.Add(dc);
                map[sc] = dc;
                pairs.Add(sc);
                pairs.Add(dc);
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                CloneTree(child.gameObject, dst.transform, map, pairs, made);
            }
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            // A null value stays null here; Unity's serializer gives a null field of a
            // [Serializable] class type a new default instance in the copy.
            if (value == null)
            {
                return null;
            }
            if (value is Object)
            {
                object copy;
                return map.TryGetValue(value, out copy) ? copy : value;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string)
            {
                return value;
            }
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    dst.SetValue(CopyValue(src.GetValue(i), map), i);
                }
                return dst;
            }
            if (value is IList && t.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            object obj;
            try
            {
                // The copy takes the value's runtime type, so a derived instance in a field
                // declared as a base class stays derived; Unity without [SerializeReference]
                // stores such a field as the declared type, losing the derived part.
                obj = Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                obj = RuntimeHelpers.GetUninitializedObject(t);
            }
            CopyFields(value, obj, map);
            return obj;
        }

        // Unity's rule: instance fields that are public or [SerializeField], not [NonSerialized], not readonly,
        // of a type Unity can store (primitives, strings, enums, structs, engine objects, arrays and List<T> of
        // those, classes marked [Serializable]); delegates and other types (Dictionary, ...) are not copied.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    if (!IsStorable(f.FieldType, true))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        static bool IsStorable(Type t, bool allowCollection)
        {
            if (typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            // Every value type counts as storable here, so any struct field is copied; Unity
            // stores a custom struct only when it is marked [Serializable] and does not store
            // types such as decimal or DateTime.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return allowCollection && t.GetArrayRank() == 1 && IsStorable(t.GetElementType(), false);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowCollection && IsStorable(t.GetGenericArguments()[0], false);
            }
            return t.IsClass && !t.IsAbstract && t.Assembly != typeof(object).Assembly
                && t.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
