using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the scene that the example builds, with the given saved prefs, and keeps what it prints.
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        // Every Console line goes to output, which tests search for ads shown, pages opened and
        // scenes loaded.
        Console.SetOut(output);
        // This clears the in-memory prefs only, with no Save, so no test sees an earlier test's
        // values and the file stays unchanged.
        PlayerPrefs.DeleteAll();
    }

    protected static void StartScene(params (string key, int value)[] prefs)
    {
        foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
        MenuScene.Build();
        MenuScene.Start();
    }

    protected static void Open(SCREEN_NAME screen)
    {
        GameManager.UI.Show(screen);
        MenuScene.RunFrames();
    }

    // Clicks as a player does, then runs the frames that the click sets going.
    protected static void Click(Action handler)
    {
        handler();
        MenuScene.RunFrames();
    }

    protected static T Screen<T>() where T : UIScreen => MenuScene.Find(typeof(T).Name).GetComponent<T>();
    protected static bool Shown(string path) => MenuScene.Find(path).activeSelf;
    protected static string TextOf(string path) => MenuScene.Find(path).GetComponent<Text>().text;
}
