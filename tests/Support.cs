using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset engine with the example's scenes, and plays them with the
/// example's commands, as a player would.</summary>
public abstract class Play : IDisposable
{
    readonly TextWriter stdout = Console.Out;
    protected readonly StringWriter console = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        Scenes.Register();
        Console.SetOut(console);
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Assert.Empty(Engine.errors);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Program.Command(c);
    }

    protected static void Sees(string what) => Assert.Contains(what, Program.Show());
    protected static void SeesNot(string what) => Assert.DoesNotContain(what, Program.Show());
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static T Find<T>() => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).First(c => c != null);
    protected static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);

    protected static void Menu()
    {
        Engine.Load("MainMenu");
        Engine.Step();
    }

    /// <summary>Plays a level from its start, past the loading panel.</summary>
    protected static void Level(int level, int car = 1, int coins = 0)
    {
        PlayerPrefs.SetInt("car", car);
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetInt("Coin", coins);
        Engine.Load("Level1");
        Do("wait 1.2");
    }

    /// <summary>Level 1: the lion runs at the zebra ahead, which comes into reach.</summary>
    protected static void MeetZebra()
    {
        Do("call LionControll.Move 0,1", "wait 0.8", "call LionControll.MoveEnd", "wait 1.5");
    }

    protected static Vector3 LionAt => ParkingTrigger.PlayerCar.transform.position;
}
