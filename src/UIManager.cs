using UnityEngine;

// Shows one screen at a time: the one named, after hiding the one shown before.
public class UIManager : MonoBehaviour
{

    [SerializeField]
    private UIScreen[] screens; // in the order of SCREEN_NAME

    private UIScreen shownScreen;

    public void Show(SCREEN_NAME screenName)
    {
        if (shownScreen != null)
        {
            shownScreen.gameObject.SetActive(false);
        }
        shownScreen = screens[(int)screenName];
        shownScreen.gameObject.SetActive(true);
    }

}
