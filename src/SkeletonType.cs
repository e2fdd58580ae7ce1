/// <summary>
/// This is a character's body build. SceneBuilder gives even character indexes Man and odd ones
/// Woman.
/// </summary>
public enum SkeletonType
{
    Man,
    Woman,
}
