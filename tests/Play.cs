using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, on a fresh engine and an empty save folder.</summary>
public static class Play
{
    public static void Boot()
    {
        Engine.Reset();
        Random.InitState(1);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "bc-tests", Path.GetRandomFileName());
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        Engine.Step();
    }

    /// <summary>Feeds a control for one frame and runs it.</summary>
    public static void Press(string control, float value = 1f)
    {
        Engine.Feed(control, value);
        Engine.Step();
    }

    public static GameObject Find(string name) => Scenes.Find(name);
    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
}
