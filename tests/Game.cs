using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from nothing, with the example's builders.</summary>
static class Game
{
    public static void Reset()
    {
        Host.Reset();
        Scenes.Setup();
        SoundManager.soundOn = SoundManager.musicOn = 1;
        GlobalVariables.necklaceMainStoneData = new MainStoneData();
        GlobalVariables.tiaraMainStoneData = new MainStoneData();
        GlobalVariables.earringMainStoneData = new MainStoneData();
    }

    public static GameObject Open(string scene)
    {
        Reset();
        return Load(scene);
    }

    /// <summary>Loads the scene at the end of one frame and runs its Start in the next.</summary>
    public static GameObject Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.RunFrames(2, .02f);
        return GameObject.Find("Canvas");
    }

    public static Image Face(GameObject canvas, string part)
    {
        return canvas.transform.Find(Scenes.HeadPath + "/" + part).GetComponent<Image>();
    }

    public static void Click(GameObject canvas, string path)
    {
        canvas.transform.Find(path).GetComponent<Button>().onClick.Invoke();
    }

    public static string Text(GameObject canvas, string path)
    {
        return canvas.transform.Find(path).GetComponent<Text>().text;
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static void SameColor(Color expected, Color actual)
    {
        Assert.Equal(expected.r, actual.r, 3);
        Assert.Equal(expected.g, actual.g, 3);
        Assert.Equal(expected.b, actual.b, 3);
        Assert.Equal(expected.a, actual.a, 3);
    }
}
