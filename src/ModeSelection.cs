/*
 * Mode selection screen that sets GameManager's GameMode before moving on. Free ride goes straight
 * to loading, mission goes to level selection, and back returns to the selection menu.
 */
using UnityEngine;

public class ModeSelection : UIScreen
{

    public override void OnEnable()
    {
        base.OnEnable();
        // The counter wraps on every seventh enable: it climbs from 0 through 6, and the enable
        // that finds 6 resets it to 0.
        if (GameManager.Instance.interstitialAdCounter >= 6)
        {
            GameManager.Instance.interstitialAdCounter = 0;
        }
        else {
            GameManager.Instance.interstitialAdCounter++;
        }
    }

    public void OnFreeRideButton()
    {
        GameManager.Instance.buttonSound.Play();
        GameManager.Instance.GameMode = GAME_MODE.FREE_RIDE;
        GameManager.UI.Show(SCREEN_NAME.LOADING);
    }

    public void OnMissionButton()
    {
        GameManager.Instance.buttonSound.Play();
        GameManager.Instance.GameMode = GAME_MODE.LEVELS;
        GameManager.UI.Show(SCREEN_NAME.LEVEL_SELECTION);
    }

    public void OnBackButton()
    {
        GameManager.Instance.buttonSound.Play();
       
        GameManager.UI.Show (SCREEN_NAME.SELECTION_MENU);
     
    }

}
