/// <summary>
/// These are the parts a hit can land on, with front and back limbs kept apart.
/// </summary>
public enum BodyType
{
    Head,
    Trunk,
    Hip,
    FrontBigarm,
    FrontForearm,
    BackBigarm,
    BackForearm,
    FrontThigh,
    FrontShank,
    FrontShoes,
    BackThigh,
    BackShank,
    BackShoes,
}
