using System;
using UnityEngine;

/// <summary>
/// What the game's scenes hold: the host builds them as Unity would load them from the scene
/// files, and registers each under its scene name for SceneManager.
/// </summary>
public static partial class Scenes
{
    public const string Boot = "Boot";

    public static void Register()
    {
        Engine.RegisterScene(Boot, BuildBoot);
    }

    private static void BuildBoot()
    {
    }

    /// <summary>A new object under the parent, with the components.</summary>
    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>The first object of that name, active or not.</summary>
    public static GameObject Find(string name)
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) if (t.name == name) return t.gameObject;
        foreach (UnityEngine.Object t in Resources.FindObjectsOfTypeAll(typeof(Transform))) if (t.name == name) return ((Transform)t).gameObject;
        return null;
    }
}
