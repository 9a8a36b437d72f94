using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the example starts it, driven by frames, keys and contacts; the engine is one shared
/// state, so each test starts by loading its scene.
/// </summary>
static class Game
{
    public static readonly List<string> Loaded = new List<string>();

    static Game()
    {
        var prefs = Path.Combine(Path.GetTempPath(), "isiatama-tests-prefs.txt");
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        SceneManager.sceneLoaded += (scene, mode) => Loaded.Add(scene.name);
        SceneBuilder.StartGame();
    }

    /// <summary>
    /// Leaves the scene before (its best is saved then), sets the prefs and loads the scene, whose
    /// scripts start in that frame.
    /// </summary>
    public static void Load(string scene, params (string key, int value)[] prefs)
    {
        SceneManager.LoadScene("loading");
        Host.Frame();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Host.Seed(1);
        SceneManager.LoadScene(scene);
        Host.Frame();
        Loaded.Clear();
    }

    public static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++) Host.Frame(keys);
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    public static int Count(string name) { return Host.Objects().Count(o => o.name == name && o.activeInHierarchy); }

    public static int Count<T>() { return Host.Objects().Count(o => o.activeInHierarchy && o.GetComponent<T>() != null); }

    public static Isiatama Player { get { return UnityEngine.Object.FindObjectOfType<Isiatama>(); } }

    public static StoneGenerator Generator { get { return UnityEngine.Object.FindObjectOfType<StoneGenerator>(); } }

    /// <summary>A clone of one of the generator's prefabs, as it spawns them.</summary>
    public static GameObject Spawn(string prefab)
    {
        var g = Generator;
        var original = g.items.Concat(g.obstacles).Select(d => d.prefab).Append(g.stone).First(p => p.name == prefab);
        return UnityEngine.Object.Instantiate(original);
    }

    public static string Siin { get { return GameOverPanel.instance.siinString.text; } }
}
