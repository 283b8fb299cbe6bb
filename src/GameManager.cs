using UnityEngine;

// Starts the menu: the scene's game state and the way to its screens.
public class GameManager : Singleton<GameManager>
{

    public static UIManager UI;
    public static bool isVideoShown;

    public AudioSource buttonSound;
    public int currentLevel;
    public bool adShownOnLevelSelection;
    public GAME_STATUS gameStatus;
    public int interstitialAdCounter;
    public GAME_MODE GameMode;
    public int selectedGun;

    protected override void Awake()
    {
        base.Awake();
        UI = GetComponent<UIManager>();
    }

    void Start()
    {
        if (PlayerPrefs.GetInt(AppConstants.LEVEL) == 0)
        {
            PlayerPrefs.SetInt(AppConstants.LEVEL, 1); // the first level is open from the first run
        }
        UI.Show(SCREEN_NAME.MAIN_MENU);
    }

}
