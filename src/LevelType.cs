/// <summary>
/// These are the round kinds: the duel and the two bonus shooting rounds.
/// </summary>
public enum LevelType
{
    Duel,
    ShootTheBottleOnTree,
    ShootTheKnife,
}
