using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, on a fresh engine and an empty save folder.</summary>
public static class Play
{
    public static void Boot()
    {
        Engine.Reset();
        Random.InitState(1);
        LevelResults.currentScores = null;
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

    /// <summary>Presses the visible button of that name, as the host's click command does.</summary>
    public static void Click(string name)
    {
        Object.FindObjectsOfType<Button>().First(b => b.name == name).onClick.Invoke();
        Engine.Step();
    }

    public static GameObject Find(string name) => Scenes.Find(name);
    public static bool Active(string name) => Find(name).activeInHierarchy;
    public static string Text(string name) => Find(name).GetComponent<Text>().text;
}
