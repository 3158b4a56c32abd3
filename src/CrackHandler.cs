/// <summary>
/// Called when a protected value was changed behind the game's back.
/// </summary>
public delegate void CrackHandler();
