using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: nothing saved, the singletons reloaded through their own Load
/// methods, and the example's scene built and opened on the main menu when the test first uses it.
/// </summary>
public abstract class SceneTest : IDisposable
{
    Scene built;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Options.GetInstance().Load();
        Records.GetInstance().LoadTap();
        Records.GetInstance().LoadClassic();
        Localization.GetInstance().Load();
        // A new process starts with the panels' static first-open flags unset.
        foreach (Type type in typeof(ScreenManager).Assembly.GetTypes())
        {
            FieldInfo inited = type.GetField("inited", BindingFlags.NonPublic | BindingFlags.Static);
            if (inited != null)
            {
                inited.SetValue(null, false);
            }
        }
    }

    protected Scene scene
    {
        get
        {
            if (built == null)
            {
                built = new Scene();
            }
            return built;
        }
    }

    public void Dispose()
    {
        if (built != null)
        {
            UnityEngine.Object.Destroy(built.canvas);
        }
    }

    /// <summary>
    /// Runs the commands and gives what they printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            foreach (string command in commands)
            {
                scene.Run(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    protected bool Shown(string name)
    {
        return scene.Find(name) != null;
    }

    protected T Get<T>(string name)
    {
        return scene.Find(name).GetComponent<T>();
    }

    protected string TextOf(string name)
    {
        return Get<Text>(name).text;
    }
}
