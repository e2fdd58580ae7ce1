// Stands in for the Unity engine: UI Text (the string shown).
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }
}
