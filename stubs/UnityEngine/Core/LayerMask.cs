// Stands in for the Unity engine: UnityEngine.LayerMask (layer names from the settings file).
namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;

        public int value
        {
            get { return mask; }
            set { mask = value; }
        }

        public static int NameToLayer(string layerName)
        {
            return ProjectSettings.layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }

        public static implicit operator int(LayerMask layerMask)
        {
            return layerMask.mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { mask = intVal };
        }

        public static LayerMask operator |(LayerMask a, int b)
        {
            return new LayerMask { mask = a.mask | b };
        }
    }
}
