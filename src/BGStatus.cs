/// <summary>
/// Which background music plays: the login screen's or the game's.
/// </summary>
public enum BGStatus
{
    BGS_LOGIN,
    BGS_GAME
}
