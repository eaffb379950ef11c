// A stand-in for the Unity engine, not Unity: scene loading. Scenes are not files: the build
// settings list each scene's name and the code that fills it, which the host adds.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
    public int buildIndex;
}

public static class SceneManager
{
    public static readonly List<(string name, Action fill)> buildSettings = new();
    internal static List<GameObject> objects = new();
    static Scene active;
    static int pending = -1;

    public static int sceneCountInBuildSettings => buildSettings.Count;
    public static Scene GetActiveScene() => active;
    public static void LoadScene(int buildIndex) => Load(buildIndex, buildIndex);
    public static void LoadScene(string sceneName) => Load(buildSettings.FindIndex(s => s.name == sceneName), sceneName);

    static void Load(int index, object asked)
    {
        if (index < 0 || index >= buildSettings.Count)
        {
            Console.Error.WriteLine("Scene " + asked + " is not in the build settings");
            return;
        }
        pending = index;
    }

    // As in Unity, a load takes effect at the end of the frame.
    internal static void LoadPending()
    {
        if (pending >= 0)
        {
            objects = new();
            active = new Scene { name = buildSettings[pending].name, buildIndex = pending };
            pending = -1;
            buildSettings[active.buildIndex].fill();
        }
    }
}
