using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh install: no saved prefs, no ads shown, nothing printed yet.
/// </summary>
public abstract class SceneTest
{
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        GSSdk.Instance = new GSSdk();
        GameManager.level2check = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static void Load(int scene)
    {
        Application.LoadLevel(scene);
        Program.Run("");
    }
}
