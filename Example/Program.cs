using System;
using UnityEngine;

/// <summary>
/// Does the engine's part at launch: registers the scenes, points the scripts at the server and
/// loads the first scene, then runs the console player on typed commands.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args);
        ConsolePlayer.Run(Console.In);
    }

    public static void Start(string[] args)
    {
        CusURL._URLPre = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
        ConsolePlayer.AddScene("LogIn", Scenes.LogIn);
        ConsolePlayer.AddScene("LoadScene", Scenes.LoadScene);
        ConsolePlayer.AddScene("Cinema", Scenes.Cinema);
        Application.LoadLevel("LogIn");
    }
}
