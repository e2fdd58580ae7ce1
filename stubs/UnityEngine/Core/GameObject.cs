// Stands in for the Unity engine: UnityEngine.GameObject (components, activation, layer, tag, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool activeSelfFlag = true;
        internal bool isPrefab;
        internal bool dontDestroyOnLoad;

        public int layer;
        /// <summary>
        /// Any string is accepted here, unlike Unity, whose tag setter throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            objectName = name;
            Attach(new Transform());
            EngineHost.sceneObjects.Add(this);
        }

        public Transform transform { get { return transformComponent; } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy { get { return !isPrefab && activeInTree; } }

        /// <summary>activeSelf of this object and all its parents (prefab or not).</summary>
        internal bool activeInTree
        {
            get
            {
                Transform parent = transformComponent.parentTransform;
                return activeSelfFlag && (ReferenceEquals(parent, null) || parent.gameObject.activeInTree);
            }
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (component is Transform transform) transformComponent = transform;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform)) return ReplaceTransformByRectTransform();
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            Lifecycle.RefreshComponent(component);
            return component;
        }

        /// <summary>As Unity does: the RectTransform takes the Transform's place, parent, children and local TRS.</summary>
        internal RectTransform ReplaceTransformByRectTransform()
        {
            if (transformComponent is RectTransform existing) return existing;
            Transform old = transformComponent;
            RectTransform replacement = new RectTransform();
            replacement.owner = this;
            replacement.localPosition = old.localPosition;
            replacement.localRotation = old.localRotation;
            replacement.localScale = old.localScale;
            replacement.parentTransform = old.parentTransform;
            if (!ReferenceEquals(old.parentTransform, null))
            {
                List<Transform> siblings = old.parentTransform.children;
                siblings[siblings.IndexOf(old)] = replacement;
            }
            replacement.children.AddRange(old.children);
            foreach (Transform child in replacement.children) child.parentTransform = replacement;
            components[components.IndexOf(old)] = replacement;
            transformComponent = replacement;
            old.destroyed = true;
            return replacement;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T match) return match;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component)) return component;
            return null;
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Lifecycle.Refresh(this);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour && !behaviour.destroyed)
                    Messages.Send(behaviour, methodName, value);
        }

        /// <summary>
        /// Any tag string is accepted, and one that no object has gives null, unlike Unity, which
        /// throws for a tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject gameObject in EngineHost.sceneObjects)
                if (!gameObject.destroyed && gameObject.tag == tag && gameObject.activeInHierarchy) return gameObject;
            return null;
        }
    }
}
