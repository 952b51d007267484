// The start: does the Unity player's part. "ads" as first argument opens the ads test screen, else
// the main scene; -screen-width W -screen-height H set the screen; then the player's commands are
// read from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.identifier = "com.example.matching";
        int width = Array.IndexOf(args, "-screen-width"), height = Array.IndexOf(args, "-screen-height");
        if (width >= 0 && height >= 0) Screen.SetResolution(int.Parse(args[width + 1]), int.Parse(args[height + 1]), true);
        Player.Load(args.Length > 0 && args[0] == "ads" ? AdsDemoScene.Build() : MainScene.Build());
        Player.Run(Console.In, Console.Out);
    }
}
