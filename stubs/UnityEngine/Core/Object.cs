// Stands in for the Unity engine: UnityEngine.Object (names, instance ids, Instantiate, Destroy, "fake null").
using System;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId;

        internal string objectName = "";
        internal bool destroyed;
        internal bool destroyRequested;
        readonly int instanceId = ++nextInstanceId;

        public string name
        {
            get { return this is Component component ? component.gameObject.objectName : objectName; }
            set { if (this is Component component) component.gameObject.objectName = value; else objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original);
        }

        public static void Destroy(Object obj, float delay = 0)
        {
            if (!obj) return;
            obj.destroyRequested = true;
            EngineHost.ScheduleDestroy(obj, delay);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its root here; Unity only warns and keeps nothing for non-root
            // objects.
            if (gameObject) gameObject.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
