// Stand-in for Unity's script messages (not Unity): finds script methods by name for SendMessage and lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<(Type, string, Type, bool), MethodInfo> sHandlers = new Dictionary<(Type, string, Type, bool), MethodInfo>();

        // The most derived method of that name taking the value (when one is sent), else the most
        // derived one without parameters.
        internal static MethodInfo FindHandler(Type type, string name, object value, bool hasValue)
        {
            Type valueType = value == null ? null : value.GetType();
            var key = (type, name, valueType, hasValue);
            MethodInfo found;
            if (sHandlers.TryGetValue(key, out found)) return found;
            if (hasValue) found = Search(type, name, m => Accepts(m, value, valueType));
            if (found == null) found = Search(type, name, m => m.GetParameters().Length == 0);
            sHandlers[key] = found;
            return found;
        }

        static bool Accepts(MethodInfo m, object value, Type valueType)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length != 1) return false;
            Type p = ps[0].ParameterType;
            if (valueType == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null;
            return p.IsAssignableFrom(valueType);
        }

        static MethodInfo Search(Type type, string name, Predicate<MethodInfo> fits)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && fits(m)) return m;
                }
            }
            return null;
        }

        // Calls a script method; an exception in it is logged, as Unity does, and the game goes on.
        internal static object Invoke(MonoBehaviour target, MethodInfo m, object value)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // A lifecycle call such as "Update": the parameterless method of that name, if any; one that
        // returns IEnumerator runs as a coroutine.
        internal static void Call(MonoBehaviour target, string name)
        {
            MethodInfo m = FindHandler(target.GetType(), name, null, false);
            if (m == null) return;
            object r = Invoke(target, m, null);
            if (r is IEnumerator e && !Object.IsNull(target)) target.StartCoroutine(e);
        }

        // SendMessage: every script on an active object gets the call.
        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (Object.IsNull(mb)) continue;
                MethodInfo m = FindHandler(mb.GetType(), name, value, hasValue);
                if (m == null) continue;
                received = true;
                object r = Invoke(mb, m, value);
                if (r is IEnumerator e && !Object.IsNull(mb)) mb.StartCoroutine(e);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
