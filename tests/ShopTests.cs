using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
    /// <summary>
    /// The shop's message dialog: its Text child holds the message, and its WatchVideo child offers
    /// a video.
    /// </summary>
    private const string Dialog = "SelectionMenu/Dialog";

    [Fact]
    public void BrowsingShowsEquipForABoughtGunAndBuyForAnother()
    {
        // PlayerPrefsX reads the int 1 as true, so gun 3 counts as bought while guns 1 and 2 do
        // not.
        SelectionMenu shop = OpenShop((AppConstants.IS_LOCKED_GUN + 3, 1));

        Click(shop.OnGunNextButton);
        Assert.False(Shown("SelectionMenu/Gun1"));
        Assert.True(Shown("SelectionMenu/Gun2"));
        Assert.True(Shown("SelectionMenu/Gun2/Buy"));
        Assert.False(Shown("SelectionMenu/Gun2/Equip"));

        Click(shop.OnGunNextButton);
        Assert.True(Shown("SelectionMenu/Gun3/Equip"));
        Assert.False(Shown("SelectionMenu/Gun3/Buy"));

        Click(shop.OnGunPrevButton);
        Assert.True(Shown("SelectionMenu/Gun2"));
        Assert.False(Shown("SelectionMenu/Gun3"));
    }

    [Fact]
    public void BrowsingStopsAtTheFirstAndTheLastGun()
    {
        SelectionMenu shop = OpenShop();

        Click(shop.OnGunPrevButton);
        Assert.True(Shown("SelectionMenu/Gun1"));

        // Five clicks from gun 1 would pass gun 5 if browsing did not stop there; the step back to
        // gun 4 shows the index stayed at 5.
        for (int i = 0; i < 5; i++) Click(shop.OnGunNextButton);
        Assert.True(Shown("SelectionMenu/Gun5"));
        Click(shop.OnGunPrevButton);
        Assert.True(Shown("SelectionMenu/Gun4"));
    }

    [Theory]
    [InlineData(1, 2000)]
    [InlineData(2, 6000)]
    [InlineData(3, 8000)]
    [InlineData(4, 10000)]
    [InlineData(5, 12000)]
    public void BuyingAGunTakesItsPriceAndSavesIt(int gun, int price)
    {
        // Saving exactly the price leaves 0 stars after a successful buy, so the price is checked
        // to the star.
        SelectionMenu shop = OpenShop((AppConstants.TOTAL_STARS, price));
        // Gun 1 is shown first, so gun N takes N - 1 clicks of next.
        for (int i = 1; i < gun; i++) Click(shop.OnGunNextButton);

        Click(shop.OnBuyButton);

        Assert.Equal(0, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS));
        Assert.Equal("0", TextOf("SelectionMenu/Coins"));
        Assert.True(PlayerPrefsX.GetBool(AppConstants.IS_LOCKED_GUN + gun));
        Assert.True(Shown("SelectionMenu/Gun" + gun + "/Equip"));
        Assert.False(Shown("SelectionMenu/Gun" + gun + "/Buy"));
        Assert.True(Shown(Dialog));
        Assert.Equal("Bought Sucessfully", TextOf(Dialog + "/Text"));
        Assert.False(Shown(Dialog + "/WatchVideo"));
    }

    [Fact]
    public void TooFewStarsOfferAVideoInstead()
    {
        // One star short of gun 1's price of 2000.
        SelectionMenu shop = OpenShop((AppConstants.TOTAL_STARS, 1999));

        Click(shop.OnBuyButton);

        Assert.Equal(1999, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS));
        Assert.False(PlayerPrefsX.GetBool(AppConstants.IS_LOCKED_GUN + 1));
        Assert.True(Shown("SelectionMenu/Gun1/Buy"));
        Assert.Equal("Not enough money. watch video to get some!", TextOf(Dialog + "/Text"));
        Assert.True(Shown(Dialog + "/WatchVideo"));
    }

    [Fact]
    public void EquippingLabelsTheGunAndRelabelsTheOneBefore()
    {
        SelectionMenu shop = OpenShop();

        Click(shop.OnEquipButton);
        Assert.Equal("EQUIPPED", TextOf("SelectionMenu/Gun1/Equip/Label"));
        Assert.Equal(1, GameManager.Instance.selectedGun);

        Click(shop.OnGunNextButton);
        Click(shop.OnEquipButton);
        Assert.Equal("EQUIP", TextOf("SelectionMenu/Gun1/Equip/Label"));
        Assert.Equal("EQUIPPED", TextOf("SelectionMenu/Gun2/Equip/Label"));
        Assert.Equal(2, GameManager.Instance.selectedGun);
    }

    [Fact]
    public void StartingAMissionNeedsAnEquippedGun()
    {
        SelectionMenu shop = OpenShop();

        Click(shop.OnStartMissionButton);
        Assert.True(Shown(Dialog));
        Assert.Equal("You must equip a gun to start mission", TextOf(Dialog + "/Text"));
        Assert.False(Shown(Dialog + "/WatchVideo"));
        Assert.False(Shown("SelectionMenu/ScopeSelection"));

        Click(shop.OnEquipButton);
        Click(shop.OnStartMissionButton);
        Assert.True(Shown("SelectionMenu/ScopeSelection"));
    }

    [Fact]
    public void AWatchedVideoPays2000StarsOnce()
    {
        SelectionMenu shop = OpenShop((AppConstants.TOTAL_STARS, 100));
        // Leaving and reopening the shop runs its OnDisable and OnEnable again. The single 2000 in
        // the total then shows one payment for one video.
        Open(SCREEN_NAME.MAIN_MENU);
        Open(SCREEN_NAME.SELECTION_MENU);
        Click(shop.OnBuyButton);

        Click(shop.OnRewardedVideoButton);

        Assert.Contains("Rewarded video shown", output.ToString());
        Assert.Equal("Showing Video...", TextOf(Dialog + "/Text"));
        Assert.Equal(2100, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS));
        Assert.Equal("2100", TextOf("SelectionMenu/Coins"));
        Assert.Equal("2100", TextOf("SelectionMenu/ScopeSelection/Coins"));
        Assert.False(Shown(Dialog));
        Assert.False(Shown("SelectionMenu/AdNotAvailable"));

        UnityEngine.Object.Destroy(shop.gameObject);
        ConsoliAds.Instance.ShowRewardedVideo(4);
        Assert.Equal(2100, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS));
    }

    [Fact]
    public void WithNoVideoTheAdNotAvailablePanelsShow()
    {
        SelectionMenu shop = OpenShop((AppConstants.TOTAL_STARS, 100));
        // ConsoliAds.Instance is set in its Awake, so the field can only be changed once the scene
        // has started.
        ConsoliAds.Instance.rewardedVideoAvailable = false;

        Click(shop.OnRewardedVideoButton);

        Assert.Equal(100, PlayerPrefs.GetInt(AppConstants.TOTAL_STARS));
        Assert.Equal("Video not available", TextOf(Dialog + "/Text"));
        Assert.True(Shown("SelectionMenu/AdNotAvailable"));
        Assert.True(Shown("SelectionMenu/ScopeSelection/AdNotAvailable"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CloseHidesTheDialogAndBackOpensTheMainMenu(bool interstitialAvailable)
    {
        SelectionMenu shop = OpenShop();
        ConsoliAds.Instance.interstitialAvailable = interstitialAvailable;
        Click(shop.OnStartMissionButton);

        Click(shop.OnCloseDialogueButton);
        Assert.False(Shown(Dialog));

        // timeScale is static, so the test zeroes it first to see the back button set it to 1.
        Time.timeScale = 0;
        Click(shop.OnBackButton);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("SelectionMenu"));
        Assert.Equal(interstitialAvailable, output.ToString().Contains("Interstitial ad shown"));
    }

    [Fact]
    public void SwipesMoveTheCarouselAndTellTheCallbackTarget()
    {
        SelectionMenu shop = OpenShop();
        // Engine.Call finds non-public methods, so SendMessage reaches the receiver's private
        // OnCarouselStopped.
        CallbackReceiver receiver = MenuScene.Find("SelectionMenu/CarouselCallback").AddComponent<CallbackReceiver>();

        Click(shop.SwipeLeft);
        // Each swipe moves the carousel 1655 along x.
        Assert.Equal(new Vector3(-1655, 0, 0), Position("SelectionMenu/Carousel"));
        Assert.Equal(1, receiver.calls);

        Click(shop.SwipeRight);
        Assert.Equal(new Vector3(0, 0, 0), Position("SelectionMenu/Carousel"));
    }

    [Fact]
    public void SwipesAreIgnoredAtTheEndsAndWhileATweenRuns()
    {
        SelectionMenu shop = OpenShop();

        Click(shop.SwipeRight);
        Assert.Equal(0, Position("SelectionMenu/Carousel").x);

        // Called without Click, so no frames run and its tween is still going when the next swipe
        // comes; only one step is expected.
        shop.SwipeLeft();
        Click(shop.SwipeLeft);
        Assert.Equal(-1655, Position("SelectionMenu/Carousel").x);

        for (int i = 0; i < 4; i++) Click(shop.SwipeLeft);
        // Four more swipes would make five steps; the carousel is expected to stop at its last
        // position, four steps from the start.
        Assert.Equal(-4 * 1655, Position("SelectionMenu/Carousel").x);
    }

    private static SelectionMenu OpenShop(params (string key, int value)[] prefs)
    {
        StartScene(prefs);
        Open(SCREEN_NAME.SELECTION_MENU);
        return Screen<SelectionMenu>();
    }

    private static Vector3 Position(string path) => MenuScene.Find(path).transform.localPosition;

    /// <summary>
    /// Counts the calls that the end of a swipe sends to the callback target.
    /// </summary>
    private class CallbackReceiver : MonoBehaviour
    {
        public int calls;

        void OnCarouselStopped() => calls++;
    }
}
