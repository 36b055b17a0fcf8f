using System;
using System.Linq;
using System.Reflection;
using Assets.Resources.Scripts;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts as a new player on a new phone: the game's static state, the saved
/// preferences and what the game service received are cleared, and the host's scenes registered.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        foreach (var type in typeof(GameManager).Assembly.GetTypes().Where(t => !t.Name.Contains('<')))
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        PlayerPrefs.DeleteAll();
        Social.Progress.Clear();
        Social.Scores.Clear();
        PlayGamesPlatform.Instance.Steps.Clear();
        Time.timeScale = 1;
        Engine.QuitRequested = false;
        Input.Release();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    protected static Stats Stats => Stats.Instance;

    protected static void Load(string level)
    {
        Application.LoadLevel(level);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>The game scene for a player who has seen the first tutorials.</summary>
    protected static void LoadGame()
    {
        PlayerPrefs.SetInt("TutorialAimShootandMove", 1);
        PlayerPrefs.SetInt("TutorialBounceAndClowneys", 1);
        Load("Bravoria scéne");
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Program.Run(command);
    }

    protected static void Frames(int count)
    {
        for (var i = 0; i < count; i++)
            Engine.Frame();
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;

    protected static T[] All<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    protected static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();

    /// <summary>Takes away the bars and stops new ones, so that only the test's own bars are in the way.</summary>
    protected static void NoBars()
    {
        Camera.main.GetComponent<Populator>().enabled = false;
        foreach (var bar in All<BounceScript>())
            UnityEngine.Object.Destroy(bar.gameObject);
        Engine.Frame();
    }

    /// <summary>The game scene for a player who has seen the first tutorials, the clown just shot, no bars.</summary>
    protected static void LaunchedWithoutBars()
    {
        LoadGame();
        NoBars();
        Run("shoot");
    }

    /// <summary>A copy of one of the prefabs that Populator spawns; it starts at the next frame.</summary>
    protected static GameObject Spawn(Func<Populator, GameObject> prefab, float x, float y) =>
        (GameObject)UnityEngine.Object.Instantiate(prefab(Camera.main.GetComponent<Populator>()), new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>Holds the clown still at (0, y) for that long.</summary>
    protected static void Hover(float y, float seconds)
    {
        for (var i = 0; i < seconds * 60; i++)
        {
            Player.transform.position = new Vector3(0, y, 0);
            Body.velocity = new Vector2(0, 0);
            Engine.Frame();
        }
    }

    /// <summary>Puts the clown at (x, y), just starting to fall.</summary>
    protected static void PlaceFalling(float x, float y)
    {
        Player.transform.position = new Vector3(x, y, 0);
        Body.velocity = new Vector2(0, -0.1f);
    }
}
