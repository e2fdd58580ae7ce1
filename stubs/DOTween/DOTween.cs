// Stands in for the DOTween plugin: only its namespace (the game imports it and calls nothing from it).
namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}
