/// <summary>
/// Which background music plays: the login screen's, the game's, or none from a fade-out on.
/// </summary>
public enum BGStatus
{
    BGS_LOGIN,
    BGS_GAME,
    BGS_NONE
}
