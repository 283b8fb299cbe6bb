/*
 * Main menu screen that plays the shared button sound on each action, sends Play to level
 * selection, toggles a settings panel, opens external store pages and quits the app. On Start it
 * reads two saved totals from PlayerPrefs and switches on up to three marker objects for each
 * total, so the menu shows saved progress whenever the screen starts.
 */
using UnityEngine;

public class MainMenu : UIScreen
{
    [SerializeField]
    private GameObject settingsObject;


    [SerializeField]
    private GameObject Stamina1;
    [SerializeField]
    private GameObject Stamina2;
    [SerializeField]
    private GameObject Stamina3;

    [SerializeField]
    private GameObject Level1;
    [SerializeField]
    private GameObject Level2;
    [SerializeField]
    private GameObject Level3;

    public void OnMoreGamesbutton()
    {
        GameManager.Instance.buttonSound.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Northwind+Apps");
     
    }
    public void OnRateUsButton()
    {
        GameManager.Instance.buttonSound.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootergame"); 
        
    }
    void Start()
    {
        // Each score band also turns on all lower markers. For example, a saved score of 2500
        // fails the first test, passes the second, and activates Level1 and Level2. Markers are
        // only activated here, never deactivated, so their starting state comes from the scene.
        if (PlayerPrefs.GetInt(AppConstants.SCORES) > 1000 && PlayerPrefs.GetInt(AppConstants.SCORES) < 2000)
        {
            Level1.SetActive(true);

        }
        else if (PlayerPrefs.GetInt(AppConstants.SCORES) > 2000 && PlayerPrefs.GetInt(AppConstants.SCORES) < 3000)
        {
            Level1.SetActive(true);
            Level2.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(AppConstants.SCORES) > 3000 && PlayerPrefs.GetInt(AppConstants.SCORES) < 200000)
        {
            Level1.SetActive(true);
            Level2.SetActive(true);
            Level3.SetActive(true);
        }

        // The same banding applies to the saved star total, which drives the Stamina markers.
        if (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) > 1000 && PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) < 2000)
        {
            Stamina1.SetActive(true);

        }
        else if (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) > 2000 && PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) < 3000)
        {
            Stamina1.SetActive(true);
            Stamina2.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) > 3000 && PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) < 200000)
        {
            Stamina1.SetActive(true);
            Stamina2.SetActive(true);
            Stamina3.SetActive(true);
        }


    }


    public override void OnEnable()
    {
        base.OnEnable();

    }

    public void OnPlayButton()
    {
        GameManager.Instance.buttonSound.Play();
        GameManager.UI.Show(SCREEN_NAME.LEVEL_SELECTION);
    }

    public void OnExitButton()
    {
        GameManager.Instance.buttonSound.Play();
        Application.Quit();
    }

    public void OnSettingsButton()

    {
        GameManager.Instance.buttonSound.Play();
        // The panel is toggled from activeInHierarchy, so an inactive parent makes this read false
        // and the call activates the panel.
        settingsObject.SetActive(!settingsObject.activeInHierarchy);
    }

}
