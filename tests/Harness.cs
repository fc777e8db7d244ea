using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine with the example's scenes and assets registered; Play()
/// starts the game the way the example does, and Do() runs its commands.
/// </summary>
public abstract class GameTest
{
    static readonly List<string> sSounds = new List<string>();

    static GameTest()
    {
        Host.SoundPlayed += s => sSounds.Add(s.clip.name);
    }

    protected readonly StringWriter Out = new StringWriter();

    protected GameTest()
    {
        Host.Reset();
        Store.ResetForTest();
        sSounds.Clear();
        DragCar.PosInfo = -50;
        SelectScene.PosInfo = -50;
        Scenes.Register();
    }

    protected static List<string> Sounds { get { return sSounds; } }

    protected static int Played(string name)
    {
        return sSounds.Count(s => s == name);
    }

    protected void Play()
    {
        Commands.Begin(Out);
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line, Out);
    }

    protected List<string> Lines
    {
        get { return Out.ToString().Split('\n').Select(l => l.Trim()).ToList(); }
    }

    protected static string ActiveScene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Plays from the start to the race of the given level with the given truck.
    /// </summary>
    protected void Race(string car = "Car1", string level = "1")
    {
        Play();
        Do("click Intro", "wait 0.1", "click Button", "wait 1", "click " + car, "wait 1", "click " + level, "wait 1");
    }

    /// <summary>
    /// A live object outside the scenes, as a prop's scene would hold it.
    /// </summary>
    protected static GameObject Make(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }

    protected static void Wait(float seconds)
    {
        Host.Advance(seconds);
    }
}
