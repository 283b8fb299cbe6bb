/*
 * Runs a gun shop screen. On Start it sets the same score and TOTAL_STARS badge objects as the
 * level screen and subscribes to ConsoliAds' rewarded-video event. Next and previous buttons step
 * a 1-based index through five gun objects, showing child 2 or child 3 of each according to a
 * saved per-gun flag. Buying deducts a fixed TOTAL_STARS price and sets that flag, and a finished
 * rewarded video adds 2000. A separate iTween ValueTo path moves, rotates or scales mainObject for
 * swipes, with isReady blocking a new swipe until the running tween completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionMenu : UIScreen
{

    [SerializeField]
    private Transform mainObject;

    public GameObject AdNotAvailable;
    public GameObject AdNotAvailableScopeScreen;

    private enum TWEEN_TYPE // This enumeration constitutes the tweening parameters.
    {
        TRANSLATE,
        ROTATE,
        SCALE
    }

    [SerializeField]
    private TWEEN_TYPE tweenType;
    [SerializeField]
    private iTween.LoopType loopType;
    [SerializeField]
    private bool isLocal;
    [SerializeField]
    private GameObject callBackTargetObject;
    [SerializeField]
    private bool startOnAwake;
    [SerializeField]
    private Vector3 toValue = new Vector3(0.0f, 0.0f, 0.0f);
    [SerializeField]
    private Vector3 fromValue = new Vector3(0.0f, 0.0f, 0.0f);
    [SerializeField]
    private bool destroyAutomatically;

    [SerializeField]
    private iTween.EaseType easeType = iTween.EaseType.linear; // This is the reference to the used easeType.

    [SerializeField]
    private float tweeningTime = 0.5f; // This is the reference to the associated tweeningTime.

    [SerializeField]
    private string callBackMessageName = string.Empty; // This defines the CallBack method name.

    [SerializeField]
    private float destructionTime = 5.0f; // This defines the destruction time.

    /// <summary>
    /// Set to false by StartTween and back to true by StartTween_CallBack; both swipe methods
    /// return while it is false.
    /// </summary>
    private bool isReady = true; 
    private bool isReadyToInput = true;

    private iTween tweenBehaviour; // Holds a reference to the iTween behaviour started by this instance.
    /// <summary>
    /// Page position starting at 1; SwipeLeft raises it to at most 5 and SwipeRight lowers it to at
    /// least 1.
    /// </summary>
    int swipeNumber = 1;
    /// <summary>
    /// 1-based index into guns of the gun on show; previousGun is the one hidden by the last step.
    /// </summary>
    int currentGun = 1;
    int previousGun = 1;


    [SerializeField]
    private GameObject[] guns;
    
    [SerializeField]
    private Text coinsText;

    [SerializeField]
    private Text coinsTextScope;

    [SerializeField]
    private GameObject dialogue;
    [SerializeField]
    private GameObject ScopeSelectionScreen;



    [SerializeField]
    private Text dialogueText;
    public GameObject GunsTransform;
    private Vector3 MoveValue = new Vector3(0.0f, 0.0f, 0.0f);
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
        // The matching removal in OnDestroy stops a destroyed screen from still receiving the
        // event.
        ConsoliAds.Instance.RewardedVideoCompleted += OnRewardedVideoCompletedShop;

        // These ranges are exclusive at both ends, as on the level screen; for example, a score of
        // exactly 1000 leaves all three objects off.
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
        
        // Reset each time this screen is shown.
        GameManager.isVideoShown = false;



    }

    void OnDestroy()
    {
        ConsoliAds.Instance.RewardedVideoCompleted -= OnRewardedVideoCompletedShop;
    }

    public void OnStartMissionButton()
    {
        GameManager.Instance.buttonSound.Play();
        // A selectedGun of 0 means no gun is equipped. Child 1 of the dialogue is hidden here; it
        // is shown only in OnBuyButton's not-enough branch.
        if (GameManager.Instance.selectedGun != 0)
        {
            ScopeSelectionScreen.SetActive(true);
        }
        else {
            dialogueText.text = "You must equip a gun to start mission";
            dialogue.transform.GetChild(1).gameObject.SetActive(false);
            dialogue.SetActive(true);
        }

    }

    /// <summary>
    /// Step position shared by the next and previous buttons, kept between 1 and 5 and copied into
    /// currentGun on each step.
    /// </summary>
    int index = 1;
    public void OnGunNextButton()
    {
        

        GameManager.Instance.buttonSound.Play();
       
        index++;
       
        // At gun 5, index goes to 6 and is clamped back to 5, so previousGun and currentGun are
        // both 5. Hiding before showing keeps that same gun visible.
        if (index == 6) { 
        index = 5; 
        }
        previousGun = currentGun;
        currentGun = index;
        guns[previousGun - 1].SetActive(false);
        guns[currentGun - 1].SetActive(true);
        // The key is IS_LOCKED_GUN joined with the number, so gun 3 reads IS_LOCKED_GUN + "3".
        // OnBuyButton sets it true after a purchase. When it is true, child 2 is shown and child 3
        // is hidden; otherwise it is the reverse.
        if (PlayerPrefsX.GetBool(AppConstants.IS_LOCKED_GUN + index))
        {
            guns[currentGun - 1].transform.GetChild(2).gameObject.SetActive(true);
            guns[currentGun - 1].transform.GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            guns[currentGun - 1].transform.GetChild(2).gameObject.SetActive(false);
            guns[currentGun - 1].transform.GetChild(3).gameObject.SetActive(true);
        }

        
    }

    public void OnGunPrevButton()
    {
        GameManager.Instance.buttonSound.Play();
        index--;
        // Clamps at 1. Pressing previous on gun 1 hides and reshows gun 1.
        if (index <= 0) { 
        index = 1;
        }
        previousGun = currentGun;
        currentGun = index;
        guns[previousGun - 1].SetActive(false);
        guns[currentGun - 1].SetActive(true);
        if (PlayerPrefsX.GetBool(AppConstants.IS_LOCKED_GUN + index))
        {
            guns[currentGun - 1].transform.GetChild(2).gameObject.SetActive(true);
            guns[currentGun - 1].transform.GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            guns[currentGun - 1].transform.GetChild(2).gameObject.SetActive(false);
            guns[currentGun - 1].transform.GetChild(3).gameObject.SetActive(true);
        }
    }

    public void OnEquipButton()
    {
        if (GameManager.Instance.selectedGun != 0)
        {
            // Resets the label of the gun equipped before to EQUIP. If it is the current gun, the
            // next line's write wins and it reads EQUIPPED.
            guns[GameManager.Instance.selectedGun - 1].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "EQUIP";
        }
        guns[currentGun - 1].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "EQUIPPED";
        GameManager.Instance.selectedGun = currentGun;
    }

    public void OnBuyButton()
    {
        // Prices in TOTAL_STARS are 2000, 6000, 8000, 10000 and 12000 for guns 1 to 5. For
        // example, buying gun 2 with 7000 leaves 1000, which is written to coinsText. Any other
        // currentGun does nothing.
        switch (currentGun)
        {
            case 1:
                {
                    // The test is >=, so holding exactly the price is enough and leaves 0.
                    if (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) >= 2000)
                    {
                        coinsText.text = (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 2000).ToString();
                        PlayerPrefs.SetInt(AppConstants.TOTAL_STARS, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 2000);
                        // Saves the purchase under the key the next and previous buttons read,
                        // then swaps child 3 for child 2 at once, since those buttons will not run
                        // again until pressed.
                        PlayerPrefsX.SetBool(AppConstants.IS_LOCKED_GUN + currentGun, true);
                        guns[currentGun - 1].transform.GetChild(2).gameObject.SetActive(true);
                        guns[currentGun - 1].transform.GetChild(3).gameObject.SetActive(false);
                        dialogueText.text = "Bought Sucessfully";
                        dialogue.transform.GetChild(1).gameObject.SetActive(false);
                        dialogue.SetActive(true);
                    }
                    else
                    {
                        // Not enough stars: the dialogue opens with child 1 shown.
                        dialogueText.text = "Not enough money. watch video to get some!";
                        dialogue.transform.GetChild(1).gameObject.SetActive(true);
                        dialogue.SetActive(true);
                    }
                    break;
                }

            case 2:
                {
                    if (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) >= 6000)
                    {
                        coinsText.text = (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 6000).ToString();
                        PlayerPrefs.SetInt(AppConstants.TOTAL_STARS, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 6000);
                        PlayerPrefsX.SetBool(AppConstants.IS_LOCKED_GUN + currentGun, true);
                        guns[currentGun - 1].transform.GetChild(2).gameObject.SetActive(true);
                        guns[currentGun - 1].transform.GetChild(3).gameObject.SetActive(false);
                        dialogueText.text = "Bought Sucessfully";
                        dialogue.transform.GetChild(1).gameObject.SetActive(false);
                        dialogue.SetActive(true);
                    }
                    else
                    {
                        dialogueText.text = "Not enough money. watch video to get some!";
                        dialogue.transform.GetChild(1).gameObject.SetActive(true);
                        dialogue.SetActive(true);
                    }
                    break;
                }
            case 3:
                {
                    if (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) >= 8000)
                    {
                        coinsText.text = (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 8000).ToString();
                        PlayerPrefs.SetInt(AppConstants.TOTAL_STARS, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 8000);
                        PlayerPrefsX.SetBool(AppConstants.IS_LOCKED_GUN + currentGun, true);
                        guns[currentGun - 1].transform.GetChild(2).gameObject.SetActive(true);
                        guns[currentGun - 1].transform.GetChild(3).gameObject.SetActive(false);
                        dialogueText.text = "Bought Sucessfully";
                        dialogue.transform.GetChild(1).gameObject.SetActive(false);
                        dialogue.SetActive(true);
                    }
                    else
                    {
                        dialogueText.text = "Not enough money. watch video to get some!";
                        dialogue.transform.GetChild(1).gameObject.SetActive(true);
                        dialogue.SetActive(true);
                    }
                    break;

                }
            case 4:
                {
                    if (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) >= 10000)
                    {
                        coinsText.text = (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 10000).ToString();
                        PlayerPrefs.SetInt(AppConstants.TOTAL_STARS, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 10000);
                        PlayerPrefsX.SetBool(AppConstants.IS_LOCKED_GUN + currentGun, true);
                        guns[currentGun - 1].transform.GetChild(2).gameObject.SetActive(true);
                        guns[currentGun - 1].transform.GetChild(3).gameObject.SetActive(false);
                        dialogueText.text = "Bought Sucessfully";
                        dialogue.transform.GetChild(1).gameObject.SetActive(false);
                        dialogue.SetActive(true);
                    }
                    else
                    {
                        dialogueText.text = "Not enough money. watch video to get some!";
                        dialogue.transform.GetChild(1).gameObject.SetActive(true);
                        dialogue.SetActive(true);
                    }
                    break;
                }
            case 5:
                {
                    if (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) >= 12000)
                    {
                        coinsText.text = (PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 12000).ToString();
                        PlayerPrefs.SetInt(AppConstants.TOTAL_STARS, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) - 12000);
                        PlayerPrefsX.SetBool(AppConstants.IS_LOCKED_GUN + currentGun, true);
                        guns[currentGun - 1].transform.GetChild(2).gameObject.SetActive(true);
                        guns[currentGun - 1].transform.GetChild(3).gameObject.SetActive(false);
                        dialogueText.text = "Bought Sucessfully";
                        dialogue.transform.GetChild(1).gameObject.SetActive(false);
                        dialogue.SetActive(true);
                    }
                    else
                    {
                        dialogueText.text = "Not enough money. watch video to get some!";
                        dialogue.transform.GetChild(1).gameObject.SetActive(true);
                        dialogue.SetActive(true);
                    }
                    break;
                }

        }
    }




    public void OnBackButton()
    {
        // Puts timeScale back to 1 before leaving the screen.
        Time.timeScale = 1;
        GameManager.Instance.buttonSound.Play();
        
        GameManager.UI.Show (SCREEN_NAME.MAIN_MENU);
        if (ConsoliAds.Instance.IsInterstitialAvailable(2))
        {
            ConsoliAds.Instance.Show(2);
        }
    }



    public void OnCloseDialogueButton()
    {
        dialogue.SetActive(false);
    }

    public void OnRewardedVideoButton()
    {
        GameManager.Instance.buttonSound.Play();
       
        // Checks placement 4. The reward is not given here; it arrives later through
        // RewardedVideoCompleted in OnRewardedVideoCompletedShop. The two AdNotAvailable objects
        // are shown only when no video is ready.
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(4))
        {
            dialogueText.text = "Showing Video...";
            ConsoliAds.Instance.ShowRewardedVideo(4);
            AdNotAvailable.SetActive(false);
            AdNotAvailableScopeScreen.SetActive(false);
        }
        else
        {
            dialogueText.text = "Video not available";
            AdNotAvailable.SetActive(true);
            AdNotAvailableScopeScreen.SetActive(true);
        }

    }

    public void OnRewardedVideoCompletedShop()
    {
        // Adds 2000, for example 500 to 2500, then writes the new total to both coin labels and
        // closes the dialogue.
        PlayerPrefs.SetInt(AppConstants.TOTAL_STARS, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS) + 2000);
        coinsText.text = PlayerPrefs.GetInt(AppConstants.TOTAL_STARS).ToString();
        coinsTextScope.text = PlayerPrefs.GetInt(AppConstants.TOTAL_STARS).ToString();
        dialogue.SetActive(false);
    }

    public void StartTween() // This method is called for tweening it to begin.
    {
        
            isReady = false;
            isReadyToInput = false;

        // ValueTo interpolates fromValue to toValue over tweeningTime. It calls UpdateToValue on
        // this object with each interpolated Vector3, and calls StartTween_CallBack here when it
        // ends.
        tweenBehaviour = iTween.ValueTo(this.gameObject, iTween.Hash("from", fromValue, "to", toValue, "time", tweeningTime, "easetype", easeType, "onUpdate", "UpdateToValue", "looptype", loopType, "oncomplete", "StartTween_CallBack", "oncompletetarget", this.gameObject));

    }

    public void UpdateToValue(Vector3 newValue) // This callback method updates the values of the positioning.
    {

        // tweenType picks which property receives the value. isLocal matters only for translate
        // and rotate; scale is always written as localScale.
        switch (this.tweenType)
        {
            case TWEEN_TYPE.TRANSLATE:
                {
                    if (isLocal)
                        mainObject.localPosition = newValue;
                    else
                        mainObject.position = newValue;
                    break;
                }

            case TWEEN_TYPE.ROTATE:
                {

                    if (isLocal)
                        mainObject.localEulerAngles = newValue;
                    else
                        mainObject.eulerAngles = newValue;
                    break;
                }

            case TWEEN_TYPE.SCALE:
                {

                    mainObject.localScale = newValue;
                    break;
                }
        }

    }
    public void StartTween_CallBack() // This is just a CallBack method informing when the tween has been finished.
    {

        // Allows swipes again. SendMessage with DontRequireReceiver raises no error if the target
        // has no method named callBackMessageName.
        this.isReady = true;

        // Now it's time to send the message in case the gameObject isn't null. 
        if (this.callBackTargetObject != null)
            this.callBackTargetObject.SendMessage(this.callBackMessageName, SendMessageOptions.DontRequireReceiver);
    }




    public void SwipeRight()
    {
        
        // Past this guard, isReady is true. swipeNumber changes as soon as the tween starts, not
        // when it finishes.
        if (this.swipeNumber < 2 || !isReady)
            return;
        if (isReady)
        {
            // Moves right by adding 1655 to local x; for example, x 0 becomes 1655. The tween
            // starts from the current localPosition.
            toValue = new Vector3(this.mainObject.localPosition.x + 1655, this.mainObject.localPosition.y, this.mainObject.localPosition.z);
                        fromValue = this.mainObject.localPosition;
                        StartTween();
                        
        }
        this.swipeNumber--; 
    }

    public void SwipeLeft()
    {
        if (this.swipeNumber > 4 || !isReady)
            return;

        if(isReady)
        {
           
            // Moves left by subtracting 1655 from local x; four left swipes from page 1 reach page
            // 5, where the guard stops further ones.
            toValue = new Vector3(this.mainObject.localPosition.x - 1655, this.mainObject.localPosition.y, this.mainObject.localPosition.z);
                        fromValue = this.mainObject.localPosition;
                        StartTween(); 
        }
        this.swipeNumber++;
    }
}
