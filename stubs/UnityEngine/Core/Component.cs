// Stands in for the Unity engine: UnityEngine.Component (component lookup on a GameObject and its hierarchy).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;
        internal bool onEnableDelivered;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponentInParent<T>()
        {
            // This searches inactive objects too, unlike Unity's default, which returns components
            // only from active GameObjects.
            for (Transform current = transform; current != null; current = current.parent)
            {
                T found = current.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectInChildren(owner, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject gameObject, List<T> found)
        {
            if (!gameObject.activeInTree) return;
            foreach (Component component in gameObject.components)
                if (component is T match) found.Add(match);
            foreach (Transform child in gameObject.transform.children)
                CollectInChildren(child.gameObject, found);
        }
    }
}
