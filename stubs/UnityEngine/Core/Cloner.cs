// Stands in for the Unity engine: Instantiate's copy of a GameObject hierarchy and its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity can also clone other objects, such as ScriptableObjects, but this stub throws
            // for anything that is not a GameObject or a component.
            if (ReferenceEquals(source, null)) throw new NotSupportedException("Instantiate copies GameObjects and components only");
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, copies);
            copy.objectName = source.objectName + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component component) CopyFields(component, (Component)pair.Value, copies);
            Lifecycle.Refresh(copy);
            return copies[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.objectName);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.activeSelfFlag = source.activeSelfFlag;
            if (source.transform is RectTransform) copy.ReplaceTransformByRectTransform();
            copy.transform.parentTransform = parent;
            if (!ReferenceEquals(parent, null)) parent.children.Add(copy.transform);
            copies[source] = copy;
            foreach (Component component in source.components)
            {
                if (component is Transform)
                {
                    copies[component] = copy.transform;
                    continue;
                }
                Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(componentCopy);
                copies[component] = componentCopy;
            }
            foreach (Transform child in source.transform.children) CopyHierarchy(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
        {
            if (source is Transform sourceTransform)
            {
                Transform copyTransform = (Transform)copy;
                copyTransform.localPosition = sourceTransform.localPosition;
                copyTransform.localRotation = sourceTransform.localRotation;
                copyTransform.localScale = sourceTransform.localScale;
                if (source is RectTransform sourceRect)
                {
                    RectTransform copyRect = (RectTransform)copy;
                    copyRect.sizeDelta = sourceRect.sizeDelta;
                    copyRect.offsetMin = sourceRect.offsetMin;
                    copyRect.offsetMax = sourceRect.offsetMax;
                }
                return;
            }
            if (source is Behaviour sourceBehaviour) ((Behaviour)copy).enabledFlag = sourceBehaviour.enabledFlag;
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool gameScript = type.Assembly != engineAssembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly) continue;
                    if (gameScript && (field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))) continue;
                    field.SetValue(copy, CopyValue(field.GetValue(source), copies));
                }
            }
        }

        /// <summary>Objects inside the copied hierarchy become the copy's own; arrays and lists are new ones.</summary>
        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj) return copies.TryGetValue(obj, out Object mapped) ? mapped : value;
            // The copy gets a new, empty event, unlike Unity, whose clone keeps the persistent
            // listeners set on the original.
            if (value is UnityEvent) return Activator.CreateInstance(value.GetType());
            if (value is Array array && array.Rank == 1)
            {
                Array newArray = (Array)array.Clone();
                for (int i = 0; i < newArray.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), copies), i);
                return newArray;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList newList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) newList.Add(CopyValue(item, copies));
                return newList;
            }
            // Other values, including instances of plain serializable classes, are shared by
            // reference with the original, unlike Unity, which gives the clone its own copy of
            // such a field.
            return value;
        }
    }
}
