/// <summary>
/// Enumeration with a single member, Bullet, whose underlying value is 0.
/// </summary>
public enum WeapenType
{
    Bullet,
}
