// Plays Unity's part for the menu: builds the scene, starts it, then reads clicks from standard input, one a
// line, "Object.Method" or "Object.Method N", sends each as a Unity button's OnClick would, runs the frames
// that it sets going and prints what changed. At Exit or the end of input it saves the prefs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Application.quitting += () =>
        {
            PlayerPrefs.Save();
            Environment.Exit(0);
        };
        MenuScene.Build();
        List<string> before = Describe();
        MenuScene.Start();
        PrintChanges(before);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            before = Describe();
            Click(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            MenuScene.RunFrames();
            PrintChanges(before);
        }
        PlayerPrefs.Save();
    }

    private static void Click(string[] words)
    {
        string[] target = words[0].Split('.');
        GameObject gameObject = target.Length == 2 ? MenuScene.Find(target[0]) : null;
        if (gameObject == null)
        {
            Console.WriteLine("No object named " + target[0]);
            return;
        }
        var handler = gameObject.GetComponents<MonoBehaviour>()
            .Select(b => (behaviour: b, method: b.GetType().GetMethod(target[1], BindingFlags.Instance | BindingFlags.Public)))
            .FirstOrDefault(h => h.method != null && h.method.GetParameters().Length == words.Length - 1);
        if (handler.method == null)
        {
            Console.WriteLine(target[0] + " has no button method " + target[1] + " with " + (words.Length - 1) + " argument(s)");
            return;
        }
        try
        {
            object[] arguments = handler.method.GetParameters()
                .Select(p => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, words[1]) : (object)int.Parse(words[1])).ToArray();
            handler.method.Invoke(handler.behaviour, arguments);
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
        }
    }

    private static void PrintChanges(List<string> before)
    {
        foreach (string change in Describe().Except(before)) Console.WriteLine(change);
    }

    // A line for each thing that the player sees of every object.
    private static List<string> Describe()
    {
        List<string> lines = new List<string>();
        foreach (GameObject root in MenuScene.roots) Describe(root, root.name, lines);
        return lines;
    }

    private static void Describe(GameObject gameObject, string path, List<string> lines)
    {
        lines.Add(path + (gameObject.activeSelf ? " shown" : " hidden"));
        if (gameObject.GetComponent<Text>() is Text text) lines.Add(path + " reads \"" + text.text + "\"");
        if (gameObject.GetComponent<Image>() is Image image) lines.Add(path + " filled to " + image.fillAmount);
        lines.Add(path + " moved to " + gameObject.transform.localPosition);
        lines.Add(path + " scaled to " + gameObject.transform.localScale);
        foreach (GameObject child in MenuScene.Children(gameObject)) Describe(child, path + "/" + child.name, lines);
    }
}
