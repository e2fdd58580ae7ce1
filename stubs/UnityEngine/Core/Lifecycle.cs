// Stands in for the Unity engine: the Awake / OnEnable / OnDisable / OnDestroy rules of components.
namespace UnityEngine
{
    internal static class Lifecycle
    {
        /// <summary>Delivers Awake / OnEnable / OnDisable as this object and its children's activation now asks.</summary>
        internal static void Refresh(GameObject gameObject)
        {
            if (gameObject.destroyed) return;
            foreach (Component component in gameObject.components.ToArray()) RefreshComponent(component);
            foreach (Transform child in gameObject.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void RefreshComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (ReferenceEquals(behaviour, null) || behaviour.destroyed) return;
            GameObject gameObject = behaviour.gameObject;
            if (!behaviour.awoken && gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                Messages.Send(behaviour, "Awake");
            }
            bool shouldBeEnabled = behaviour.awoken && !behaviour.destroyed && behaviour.enabledFlag && gameObject.activeInHierarchy;
            if (shouldBeEnabled && !behaviour.onEnableDelivered)
            {
                behaviour.onEnableDelivered = true;
                Messages.Send(behaviour, "OnEnable");
            }
            else if (!shouldBeEnabled && behaviour.onEnableDelivered)
            {
                behaviour.onEnableDelivered = false;
                Messages.Send(behaviour, "OnDisable");
            }
        }

        /// <summary>Destroys an object at once: OnDisable and OnDestroy, then it leaves the scene and its parent.</summary>
        internal static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            // A Transform passed here is skipped without a word, whereas Unity refuses to destroy
            // a Transform component and logs an error.
            if (target is GameObject gameObject) DestroyGameObject(gameObject, true);
            else if (target is Component component && !(component is Transform)) DestroyComponent(component, true);
            else if (!(target is Component)) target.destroyed = true;
        }

        static void DestroyGameObject(GameObject gameObject, bool detach)
        {
            if (gameObject.destroyed) return;
            foreach (Component component in gameObject.components.ToArray())
                if (!(component is Transform)) DestroyComponent(component, false);
            foreach (Transform child in gameObject.transform.children.ToArray()) DestroyGameObject(child.gameObject, false);
            Transform parent = gameObject.transform.parentTransform;
            if (detach && !ReferenceEquals(parent, null)) parent.children.Remove(gameObject.transform);
            gameObject.transform.destroyed = true;
            gameObject.destroyed = true;
            EngineHost.sceneObjects.Remove(gameObject);
        }

        static void DestroyComponent(Component component, bool remove)
        {
            if (component.destroyed) return;
            if (component is MonoBehaviour behaviour)
            {
                if (behaviour.onEnableDelivered)
                {
                    behaviour.onEnableDelivered = false;
                    Messages.Send(behaviour, "OnDisable");
                }
                if (behaviour.awoken) Messages.Send(behaviour, "OnDestroy");
            }
            component.destroyed = true;
            if (remove) component.gameObject.components.Remove(component);
        }
    }
}
