using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The ads server's replacement on a free port, which the game reaches as its proxy.</summary>
public sealed class AdServer : IDisposable
{
    readonly Process server = Process.Start(new ProcessStartInfo("python3", $"\"{Script()}\" 0") { RedirectStandardOutput = true });

    public AdServer() => HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.StandardOutput.ReadLine());

    public void Dispose() => server.Kill();

    static string Script([CallerFilePath] string tests = "") => Path.Combine(Path.GetDirectoryName(tests), "..", "stubs", "adserver.py");
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<AdServer> { }

/// <summary>Each test starts from an empty scene and empty PlayerPrefs, with what is printed kept.</summary>
[Collection("game")]
public abstract class GameTest
{
    readonly StringWriter printed = new();

    protected GameTest()
    {
        Engine.Reset();
        Console.SetOut(printed);
    }

    protected string Printed => printed.ToString();

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static void Level(int level, int car = 1)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Constants.CurrentCar = car;
        Host.Start(1);
    }
}
