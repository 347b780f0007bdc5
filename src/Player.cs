/// <summary>
/// The local player's object in a match.
/// </summary>
public class Player : Bs
{
}
