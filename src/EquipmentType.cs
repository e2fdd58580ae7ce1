/// <summary>
/// These are the kinds of shop equipment, with fixed values: hat 0 and gun 1.
/// </summary>
public enum EquipmentType
{
    Hat = 0,
    Gun = 1,
}
