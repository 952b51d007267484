using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the scene that the start builds and plays it with the player's commands.</summary>
static class Game
{
    static StringWriter output;
    static GameObject scene;

    // The maker's server is out of reach unless a test starts its stand-in.
    static Game() => Environment.SetEnvironmentVariable("http_proxy", null);

    /// <summary>
    /// A new install unless fresh is false; prefs are set before the launch, as earlier launches would
    /// have.
    /// </summary>
    public static void Launch(Action prefs = null, GameObject scene = null, bool fresh = true)
    {
        if (fresh) PlayerPrefs.DeleteAll();
        prefs?.Invoke();
        AudioListener.volume = 1;
        Application.identifier = "com.example.matching";
        output = new StringWriter();
        Player.Out = output;
        Game.scene = scene ?? MainScene.Build();
        Player.Load(Game.scene);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Play(string commands)
    {
        int start = output.GetStringBuilder().Length;
        Player.Run(new StringReader(commands.Replace("; ", "\n")), output);
        string printed = output.ToString().Substring(start);
        Assert.DoesNotContain("exception", printed);
        Assert.DoesNotContain("nothing there", printed);
        return printed;
    }

    public static string Printed => output.ToString();

    static IEnumerable<(string path, GameObject go)> Tree(Transform t, string path)
        => t.Cast<Transform>().SelectMany(child => Tree(child, path + "/" + child.name)).Prepend((path, t.gameObject));

    /// <summary>The object a player's command would name, else a hidden one of that name.</summary>
    public static GameObject Find(string path) => Player.Find(path)
        ?? Tree(scene.transform, scene.name).FirstOrDefault(p => p.path.EndsWith("/" + path)).go;

    public static bool Shown(string path) => Player.Find(path) != null;

    public static T Get<T>(string path) => Find(path).GetComponent<T>();

    public static string At(Vector3 position) => ((Vector2)position).ToString();

    public static string At(string path) => At(Find(path).transform.position);

    public static string SpriteOf(string path) => Get<SpriteRenderer>(path).sprite.name;

    /// <summary>The open panels under the canvas, such as "Home HUD".</summary>
    public static string Open => string.Join(" ", Find("Canvas").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

    public static void DragRound() => Play("drag Reals/1 Shadows/1; drag Reals/2 Shadows/2; drag Reals/3 Shadows/3");

    public static void DrawRound() => Play("drag Source1/Point1 Target1; drag Source2/Point2 Target2; drag Source3/Point3 Target3");
}

/// <summary>The more-games server stand-in on a free port, with http_proxy pointing the game at it.</summary>
sealed class MoreGamesServer : IDisposable
{
    readonly Process process;
    string log = "";

    public MoreGamesServer()
    {
        var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string folder = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(folder, "stubs/moregames/server.py"))) folder = Path.GetDirectoryName(folder);
        process = Process.Start(new ProcessStartInfo("python3", $"stubs/moregames/server.py {port}") { WorkingDirectory = folder, RedirectStandardError = true });
        process.ErrorDataReceived += (sender, line) => { lock (this) log += line.Data + "\n"; };
        process.BeginErrorReadLine();
        for (int i = 0; i < 100 && !Connects(port); i++) System.Threading.Thread.Sleep(50);
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    static bool Connects(int port)
    {
        try
        {
            using var client = new TcpClient("127.0.0.1", port);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    public string Log
    {
        get { lock (this) return log; }
    }

    /// <summary>Stops the server; http_proxy still points at its closed port, so the game can't reach it.</summary>
    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
    }
}
