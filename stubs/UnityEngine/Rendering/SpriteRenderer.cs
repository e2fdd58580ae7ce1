// Stands in for the Unity engine: SpriteRenderer (drawing state only).
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public int sortingOrder { get; set; }
        public bool flipX { get; set; }
        public int sortingLayerID { get; set; }

        /// <summary>Kept consistent with sortingLayerID through the project's sorting layers.</summary>
        public string sortingLayerName
        {
            get => SortingLayer.IDToName(sortingLayerID);
            set => sortingLayerID = SortingLayer.NameToID(value);
        }
    }
}
