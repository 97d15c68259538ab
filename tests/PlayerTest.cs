using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using CinemaServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world: fresh folders, the scripts' static state reset, the
/// server stand-in on a free port with its own copy of the data, and the Example started against
/// it, for a user who has seen the guide (the guide's tests clear that).
/// </summary>
public abstract class PlayerTest : IDisposable
{
    // The scripts' static fields as they stand before any script has run.
    static readonly Dictionary<FieldInfo, object> scriptStatics = typeof(CusURL).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
    protected readonly string folder = Directory.CreateTempSubdirectory("cinema").FullName;
    protected readonly string storage, serverData;
    readonly Server server;
    readonly StringWriter output = new StringWriter();

    protected PlayerTest()
    {
        // The test blocks a pool thread while frames run; requests and the server need others at once.
        System.Threading.ThreadPool.SetMinThreads(16, 16);
        storage = Directory.CreateDirectory(Path.Combine(folder, "sdcard")).FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", storage);
        serverData = Path.Combine(folder, "server");
        string data = Path.Combine(AppContext.BaseDirectory, "data");
        foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(serverData, Path.GetRelativePath(data, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new Server(port, serverData);
        CusURL._URLPre = "http://127.0.0.1:" + port + "/";
        Console.SetOut(TextWriter.Synchronized(output));
        PlayerPrefs.SetInt("FirstUse", 6);
        Start();
    }

    /// <summary>Starts the program anew in an empty world; PlayerPrefs and files stay.</summary>
    protected void Start()
    {
        ConsolePlayer.Reset();
        string address = CusURL._URLPre;
        foreach (var field in scriptStatics) field.Key.SetValue(null, field.Value);
        Program.Start(new[] { address });
        ConsolePlayer.Frame();
    }

    /// <summary>Runs the console commands and returns what was printed meanwhile.</summary>
    protected string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            ConsolePlayer.Execute(command);
            ConsolePlayer.Frame();
        }
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    /// <summary>An MP4 header in the phone's storage whose mvhd box holds the duration.</summary>
    protected string Video(string name, int milliseconds)
    {
        var box = new byte[116];
        foreach (var (at, value) in new[] { (0, 116), (8, 108), (28, 1000), (32, milliseconds) })
            for (int i = 0; i < 4; i++) box[at + i] = (byte)(value >> 24 - 8 * i);
        "moov"u8.CopyTo(box.AsSpan(4));
        "mvhd"u8.CopyTo(box.AsSpan(12));
        string path = Path.Combine(storage, name);
        File.WriteAllBytes(path, box);
        return path;
    }

    protected static void Enter(string scene)
    {
        Application.LoadLevel(scene);
        ConsolePlayer.Frame();
        ConsolePlayer.Frame();
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public void Dispose()
    {
        server.Stop();
        ConsolePlayer.Reset();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Directory.Delete(folder, true);
    }
}
