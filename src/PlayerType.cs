/// <summary>
/// These are the two fighter sides. Me is another name for Player and has the same value.
/// </summary>
public enum PlayerType
{
    Player,
    Enemy,
    Me = Player,
}
