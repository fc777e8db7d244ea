// Stand-in for Unity's Instantiate (not Unity): copies a hierarchy, remapping references into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool posed, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component comp) source = comp.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> originals = new List<Component>();
            Engine.BeginBatch();
            try
            {
                GameObject root = CopyTree(source, null, map, originals);
                root.name = source.name + "(Clone)";
                Transform rt = root.transform;
                if (parent != null)
                {
                    rt.SetParentRaw(parent);
                }
                else
                {
                    rt.localPosition = source.transform.position;
                    rt.localRotation = source.transform.rotation;
                }
                if (posed)
                {
                    rt.position = position;
                    rt.rotation = rotation;
                }
                foreach (Component c in originals)
                {
                    Component copy = (Component)map[c];
                    if (c is Behaviour b) ((Behaviour)copy).mEnabled = b.mEnabled;
                    CopyFields(c, copy, c.GetType(), map);
                }
                return (Object)map[original];
            }
            finally
            {
                Engine.EndBatch();
            }
        }

        static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<object, object> map, List<Component> originals)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.mActiveSelf = source.mActiveSelf;
            Transform t = go.transform, st = source.transform;
            if (parent != null) t.SetParentRaw(parent.transform);
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.mComponents.ToArray())
            {
                if (c.mDestroyed || c is Transform) continue;
                map[c] = go.AddComponent(c.GetType());
                originals.Add(c);
            }
            foreach (Transform child in st.mChildren.ToArray())
            {
                if (!child.mDestroyed) CopyTree(child.mGameObject, go, map, originals);
            }
            return go;
        }

        // The serialized fields (public or [SerializeField], not [NonSerialized]) of every class from
        // the type down to, not including, Object.
        static void CopyFields(object source, object target, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            // Any struct passes here and is copied whole, while Unity serializes only primitives,
            // enums, its own structs and [Serializable] structs.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays or lists whose elements are arrays or lists pass here and get copied, though
            // Unity does not serialize such nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return UserSerializable(t);
        }

        // A [System.Serializable] class of the game's own (copied by value, as Unity does).
        static bool UserSerializable(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
                && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object value, Type type, Dictionary<object, object> map)
        {
            // A null field stays null in this copy, while Unity cannot store null for a
            // [Serializable] class field, so its clone gets a fresh instance.
            if (value == null) return null;
            if (value is Object o)
            {
                object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
            }
            if (type.IsArray)
            {
                Array src = (Array)value;
                Type e = type.GetElementType();
                Array dst = Array.CreateInstance(e, src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), e, map), i);
                return dst;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = type.GetGenericArguments()[0];
                IList dst = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) dst.Add(CopyValue(item, e, map));
                return dst;
            }
            if (UserSerializable(value.GetType()))
            {
                object dst = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, dst, value.GetType(), map);
                return dst;
            }
            return value;
        }
    }
}
