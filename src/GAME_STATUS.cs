/// <summary>
/// The two values held in GameManager.gameStatus, which starts at MENU, the enum's zero value.
/// </summary>
public enum GAME_STATUS
{
    MENU,
    GAME_PLAY
}
