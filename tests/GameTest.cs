using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Each test loads the example's scenes on its own data folder with Random seeded, and drives them
/// as the host does; what the console shows (sounds, ads) is kept in output.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected static readonly Dictionary<string, string> Strokes = new Dictionary<string, string>
    {
        ["Line"] = "100,500 200,500 300,500 400,500",
        ["V"] = "100,500 150,400 200,300 250,400 300,500",
        ["Circle"] = "100,500 171,571 200,600 271,571 300,500 271,429 200,400 129,429 100,500",
    };

    protected readonly string data = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest(string scene = "Game")
    {
        Engine.Reset();
        Application.persistentDataPath = data;
        UnityEngine.Random.InitState(1);
        Console.SetOut(output);
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        Directory.Delete(data, true);
    }

    protected static void Do(string command) => Program.Execute(command);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    /// <summary>A serialized field that the scene set, as the inspector would show it.</summary>
    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);

    protected static PlayerInfo Player => BaseManager.Instance.playerInfo;

    protected static LightSoul[] FlyingSouls() =>
        UnityEngine.Object.FindObjectsOfType<LightSoul>().Where(s => s.GetComponent<Rigidbody>().velocity.magnitude > 0).ToArray();

    protected static string SymbolOf(LightSoul soul) => Strokes.Keys.First(soul.Compare);

    /// <summary>Runs a frame (a soul caught before it stops then), then frames until a soul flies.</summary>
    protected static LightSoul NextSoul()
    {
        Engine.Step(1f / 60);
        RunUntil(() => FlyingSouls().Length > 0, 20);
        return FlyingSouls().First();
    }

    protected static void Draw(string symbol) => Do("stroke GestureArea " + Strokes[symbol]);

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds = 60)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++)
            Engine.Step(1f / 60);
        return condition();
    }
}
