// Stands in for the Unity engine: delivery of messages (Awake, Update, OnCollisionEnter2D ...) by method name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The method of that name taking at most one argument, most derived type first, private ones included.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type current = type; found == null && current != null && current != typeof(MonoBehaviour); current = current.BaseType)
                foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (method.Name == name && method.GetParameters().Length <= 1)
                    {
                        found = method;
                        break;
                    }
            cache[(type, name)] = found;
            return found;
        }

        internal static void Send(MonoBehaviour target, string name, object argument = null)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null) return;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException exception)
            {
                // Here an exception from the script reaches whoever called Send, whereas Unity
                // logs it and carries on with the frame.
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }
    }
}
