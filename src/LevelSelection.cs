/*
 * Runs a level-pick screen. On Start it turns on up to three badge objects for each of two saved
 * PlayerPrefs totals. Level buttons enlarge the chosen level's object with iTween and shrink the
 * one picked before it. A level can be picked only when its number is at most the saved LEVEL
 * value. The pick is stored in GameManager.Instance.currentLevel, which OnPlayButton later reads
 * to show one matching description panel, and OnDisable hides those panels again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : UIScreen
{

    /// <summary>
    /// Filled in Awake with every active LevelItem found in the scene.
    /// </summary>
    private LevelItem[] levelItems;

    [SerializeField]
    private GameObject[] levels;

    [SerializeField]
    private GameObject playButton;

    /// <summary>
    /// 1-based number of the level currently enlarged; 0 means none has been picked yet, which is
    /// why it is checked before indexing levels[previousLevel - 1].
    /// </summary>
    private int previousLevel;
    public GameObject LevelDescription;
    /// <summary>
    /// One description panel per level at index level minus one; OnPlayButton handles levels 1 to
    /// 30, so those levels need entries here.
    /// </summary>
    public GameObject[] levelsDes;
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
    void Start()
    {
        
        // Both ends of each range are exclusive. A score of exactly 1000, 2000 or 3000, or 200000
        // and above, matches no branch and leaves all three objects off. For example, 2500 turns
        // on Level1 and Level2.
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

        // The same thresholds are checked against TOTAL_STARS for the Stamina objects; for
        // example, 3500 stars turns on all three.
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
    void Awake()
    {
        this.levelItems = GameObject.FindObjectsOfType<LevelItem>();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // The flag becomes true the first time this screen is enabled; no ad is shown here.
        if (!GameManager.Instance.adShownOnLevelSelection)
        {
            GameManager.Instance.adShownOnLevelSelection = true;
        }
    }

    public void OnDisable()
    {
        // Hides every description panel and its container, because OnPlayButton only ever turns
        // panels on, so without this an old panel would still be visible on the next visit.
        foreach (GameObject o in levelsDes)
        {
            o.active=false;
        }
        LevelDescription.SetActive(false);
    }

    public void OnLevelButton(int level)
    {
        Debug.Log(level);
        Debug.Log(PlayerPrefs.GetInt(AppConstants.LEVEL));
        GameManager.Instance.buttonSound.Play();
        // A level is open when it is not above the saved LEVEL. With LEVEL 4, buttons 1 to 4
        // select and button 5 takes the else branch. GetInt returns 0 for a missing key, so with
        // nothing saved every level takes the else branch.
        if (level <= (PlayerPrefs.GetInt(AppConstants.LEVEL)))
        { 
                GameManager.Instance.currentLevel = level;

                if (previousLevel != 0)
                {

                    // The smaller vector is the resting size and the larger one below is the
                    // selected size; both tweens last one second.
                    iTween.ScaleTo(levels[previousLevel - 1], new Vector3(0.5624693f, 0.6080758f, 0.6080758f), 1f);
                }
                iTween.ScaleTo(levels[level - 1], new Vector3(0.7911517f, 0.8553005f, 0.8553005f), 1f);

                // Updated only on a successful pick, so the next pick knows which object to
                // shrink.
                previousLevel = level;


        
            playButton.SetActive(true);
        }
        else {
            // On a locked level, the play button is hidden and the last pick shrinks, but
            // previousLevel and currentLevel keep their earlier values.
            playButton.SetActive(false);
            if (previousLevel != 0) { 
            
                iTween.ScaleTo(levels[previousLevel - 1], new Vector3(0.5624693f, 0.6080758f, 0.6080758f), 1f);
            }
        }

    }

    public void OnPlayButtonDes() {
        GameManager.Instance.buttonSound.Play();

        // Moves on to the SELECTION_MENU screen through GameManager.UI.
        GameManager.UI.Show(SCREEN_NAME.SELECTION_MENU);

    }

    public void OnPlayButton()
    {
        GameManager.Instance.buttonSound.Play();
        // Opens the container, then one panel chosen by currentLevel; each branch maps level n to
        // levelsDes[n-1], so currentLevel 7 shows levelsDes[6]. Values outside 1 to 30, including
        // 0, show only the empty container.
        LevelDescription.SetActive(true);
        if (GameManager.Instance.currentLevel == 1)
        {
            levelsDes[0].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 2)
        {
            levelsDes[1].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 3)
        {
            levelsDes[2].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 4)
        {
            levelsDes[3].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 5)
        {
            levelsDes[4].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 6)
        {
            levelsDes[5].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 7)
        {
            levelsDes[6].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 8)
        {
            levelsDes[7].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 9)
        {
            levelsDes[8].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 10)
        {
            levelsDes[9].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 11)
        {
            levelsDes[10].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 12)
        {
            levelsDes[11].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 13)
        {
            levelsDes[12].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 14)
        {
            levelsDes[13].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 15)
        {
            levelsDes[14].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 16)
        {
            levelsDes[15].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 17)
        {
            levelsDes[16].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 18)
        {
            levelsDes[17].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 19)
        {
            levelsDes[18].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 20)
        {
            levelsDes[19].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 21)
        {
            levelsDes[20].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 22)
        {
            levelsDes[21].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 23)
        {
            levelsDes[22].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 24)
        {
            levelsDes[23].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 25)
        {
            levelsDes[24].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 26)
        {
            levelsDes[25].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 27)
        {
            levelsDes[26].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 28)
        {
            levelsDes[27].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 29)
        {
            levelsDes[28].SetActive(true);
        }
        else if (GameManager.Instance.currentLevel == 30)
        {
            levelsDes[29].SetActive(true);
        }
    }

    public void OnBackButton()
    {
        GameManager.Instance.buttonSound.Play();
        // Closes the description, returns to MAIN_MENU, and then shows interstitial placement 2
        // only if ConsoliAds reports one ready.
        LevelDescription.SetActive(false);
        GameManager.UI.Show(SCREEN_NAME.MAIN_MENU);
        if (ConsoliAds.Instance.IsInterstitialAvailable(2))
        {
            ConsoliAds.Instance.Show(2);
        }
    }

}
