using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// The exact scales that a chosen level button and the one chosen before it are expected to end
    /// at. Vector3 has no tolerant equality, so Assert.Equal needs these to match field for field.
    /// </summary>
    private static readonly Vector3 Grown = new Vector3(0.7911517f, 0.8553005f, 0.8553005f);
    private static readonly Vector3 Shrunk = new Vector3(0.5624693f, 0.6080758f, 0.6080758f);
    /// <summary>
    /// Three level badges, then three stamina badges; BadgeBands splits them with Take(3) and
    /// Skip(3), and the screen test expects its pattern in this order.
    /// </summary>
    private static readonly string[] Badges = { "Level1", "Level2", "Level3", "Stamina1", "Stamina2", "Stamina3" };

    [Fact]
    public void FirstRunOpensLevelOneAndShowsTheMainMenu()
    {
        StartScene();

        Assert.Equal(1, PlayerPrefs.GetInt(AppConstants.LEVEL));
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("LevelSelection"));
    }

    [Fact]
    public void EachScreenShowsTheBadgesOfTheSavedScoresAndStars()
    {
        // By the bands in BadgeBands, 2500 gives two badges and 3500 gives three, which is the
        // pattern expected below.
        StartScene((AppConstants.SCORES, 2500), (AppConstants.TOTAL_STARS, 3500));
        Open(SCREEN_NAME.LEVEL_SELECTION);
        Open(SCREEN_NAME.SELECTION_MENU);

        foreach (string screen in new[] { "MainMenu", "LevelSelection", "SelectionMenu" })
            Assert.Equal(new[] { true, true, false, true, true, true }, Badges.Select(badge => Shown(screen + "/" + badge)));
    }

    [Theory]
    [InlineData(1000, 0)]
    [InlineData(1500, 1)]
    [InlineData(2500, 2)]
    [InlineData(3500, 3)]
    [InlineData(200000, 0)]
    public void BadgeBands(int saved, int badges)
    {
        // Both prefs get the same value, so each group of three is expected to show the same
        // count; 200000, far past the top band, expects none.
        StartScene((AppConstants.SCORES, saved), (AppConstants.TOTAL_STARS, saved));

        Assert.Equal(badges, Badges.Take(3).Count(badge => Shown("MainMenu/" + badge)));
        Assert.Equal(badges, Badges.Skip(3).Count(badge => Shown("MainMenu/" + badge)));
    }

    [Fact]
    public void MainMenuButtonsWorkAndPlayTheButtonSound()
    {
        StartScene();
        MainMenu menu = Screen<MainMenu>();
        bool quit = false;
        // Application.Quit only raises the static quitting event, so the test listens on it to see
        // the exit button work.
        Action onQuit = () => quit = true;

        Assert.True(PlaysSound(menu.OnSettingsButton));
        Assert.True(Shown("MainMenu/Settings"));
        Assert.True(PlaysSound(menu.OnSettingsButton));
        Assert.False(Shown("MainMenu/Settings"));
        Assert.True(PlaysSound(menu.OnMoreGamesbutton));
        Assert.Contains("Opened https://play.google.com/store/apps/developer?id=Northwind+Apps", output.ToString());
        Assert.True(PlaysSound(menu.OnRateUsButton));
        Assert.Contains("Opened https://play.google.com/store/apps/details?id=com.example.shootergame", output.ToString());
        Application.quitting += onQuit;
        try
        {
            Assert.True(PlaysSound(menu.OnExitButton));
        }
        finally
        {
            // The event is static and outlives the test, so the handler is removed even if the
            // assertion throws.
            Application.quitting -= onQuit;
        }
        Assert.True(quit);
        Assert.True(PlaysSound(menu.OnPlayButton));
        Assert.True(Shown("LevelSelection"));
        Assert.False(Shown("MainMenu"));
    }

    [Fact]
    public void ChoosingAnOpenLevelGrowsItsButtonAndShrinksTheOneBefore()
    {
        // With the saved level at 3, levels up to 3 are expected to be open and level 4 locked.
        LevelSelection levels = OpenLevelSelection((AppConstants.LEVEL, 3));

        Click(() => levels.OnLevelButton(2));
        Assert.Equal(2, GameManager.Instance.currentLevel);
        Assert.Equal(Grown, Scale("LevelSelection/LevelButton2"));
        Assert.True(Shown("LevelSelection/Play"));

        Click(() => levels.OnLevelButton(3));
        // Choosing level 3 is expected to tween level 2's button back down from Grown to Shrunk.
        Assert.Equal(Shrunk, Scale("LevelSelection/LevelButton2"));
        Assert.Equal(Grown, Scale("LevelSelection/LevelButton3"));
    }

    [Fact]
    public void ALockedLevelHidesPlayAndShrinksTheChosenOne()
    {
        LevelSelection levels = OpenLevelSelection((AppConstants.LEVEL, 3));

        Click(() => levels.OnLevelButton(3));
        Click(() => levels.OnLevelButton(4));

        Assert.Equal(3, GameManager.Instance.currentLevel);
        Assert.False(Shown("LevelSelection/Play"));
        Assert.Equal(Shrunk, Scale("LevelSelection/LevelButton3"));
    }

    [Fact]
    public void PlayShowsTheLevelsDescriptionWhosePlayOpensTheShop()
    {
        LevelSelection levels = OpenLevelSelection((AppConstants.LEVEL, 30));

        Click(() => levels.OnLevelButton(30));
        Click(levels.OnPlayButton);
        Assert.True(Shown("LevelSelection/Description"));
        Assert.True(Shown("LevelSelection/Description/Description30"));
        Assert.False(Shown("LevelSelection/Description/Description29"));

        Click(levels.OnPlayButtonDes);
        Assert.True(Shown("SelectionMenu"));
        Assert.False(Shown("LevelSelection/Description/Description30"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DescriptionBackOpensTheMainMenuWithAnInterstitialWhenOneIsAvailable(bool available)
    {
        LevelSelection levels = OpenLevelSelection();
        ConsoliAds.Instance.interstitialAvailable = available;
        Click(() => levels.OnLevelButton(1));
        Click(levels.OnPlayButton);

        Click(levels.OnBackButton);

        Assert.False(Shown("LevelSelection/Description"));
        Assert.False(Shown("LevelSelection/Description/Description1"));
        Assert.True(Shown("MainMenu"));
        Assert.Equal(available, output.ToString().Contains("Interstitial ad shown"));
    }

    [Fact]
    public void ModeSelectionSetsTheModeAndCountsItsShowings()
    {
        StartScene();
        ModeSelection modes = Screen<ModeSelection>();

        // Each showing of the mode selection screen is expected to add one to the interstitial
        // counter.
        Open(SCREEN_NAME.MODE_SELECTION);
        Assert.Equal(1, GameManager.Instance.interstitialAdCounter);
        Click(modes.OnMissionButton);
        Assert.Equal(GAME_MODE.LEVELS, GameManager.Instance.GameMode);
        Assert.True(Shown("LevelSelection"));

        Open(SCREEN_NAME.MODE_SELECTION);
        Assert.Equal(2, GameManager.Instance.interstitialAdCounter);
        Click(modes.OnBackButton);
        Assert.True(Shown("SelectionMenu"));

        Open(SCREEN_NAME.MODE_SELECTION);
        Click(modes.OnFreeRideButton);
        Assert.Equal(GAME_MODE.FREE_RIDE, GameManager.Instance.GameMode);
        Assert.True(Shown("LoadingScreen"));
    }

    [Fact]
    public void TheInterstitialCounterGoesBackToZeroAfterSix()
    {
        StartScene();
        // From 5, one showing takes the counter to 6, and the next is expected to wrap it to 0.
        GameManager.Instance.interstitialAdCounter = 5;

        Open(SCREEN_NAME.MODE_SELECTION);
        Assert.Equal(6, GameManager.Instance.interstitialAdCounter);
        Open(SCREEN_NAME.MAIN_MENU);
        Open(SCREEN_NAME.MODE_SELECTION);
        Assert.Equal(0, GameManager.Instance.interstitialAdCounter);
    }

    [Fact]
    public void LoadingFollowsTheLoadEachFrameThenLoadsTheScene()
    {
        StartScene();
        // Shown directly rather than through Open, so no frames run before the loop below counts
        // them.
        GameManager.UI.Show(SCREEN_NAME.LOADING);
        Assert.Equal(GAME_STATUS.GAME_PLAY, GameManager.Instance.gameStatus);
        Image bar = Screen<LoadingScreen>().loadingBar;

        List<string> frames = new List<string>();
        for (int frame = 0; frame < 5; frame++)
        {
            Engine.Frame(0.05f);
            frames.Add($"{TextOf("LoadingScreen/Percent")} {bar.fillAmount:0.0} {output.ToString().Contains("Loaded scene GamePlay")}");
        }

        Assert.Equal(new[] { "10 % 0.1 False", "40 % 0.4 False", "70 % 0.7 False", "100 % 1.0 False", "100 % 1.0 True" }, frames);
        Assert.EndsWith("Loading complete" + Environment.NewLine + "Loaded scene GamePlay" + Environment.NewLine, output.ToString());
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }

    private static LevelSelection OpenLevelSelection(params (string key, int value)[] prefs)
    {
        StartScene(prefs);
        Open(SCREEN_NAME.LEVEL_SELECTION);
        return Screen<LevelSelection>();
    }

    private static Vector3 Scale(string path) => MenuScene.Find(path).transform.localScale;

    // Clicks with a new button sound, so that each click shows whether it plays it.
    private static bool PlaysSound(Action handler)
    {
        // AudioSource is a Component, not a MonoBehaviour, so adding it wakes nothing. Its
        // isPlaying never goes back to false, which is why each click gets a fresh one.
        AudioSource sound = new GameObject("ButtonSound").AddComponent<AudioSource>();
        GameManager.Instance.buttonSound = sound;
        Click(handler);
        return sound.isPlaying;
    }
}
