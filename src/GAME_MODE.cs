/// <summary>
/// The two values held in GameManager.GameMode, which starts at FREE_RIDE, the enum's zero value.
/// </summary>
public enum GAME_MODE
{
    FREE_RIDE,
    LEVELS
}
