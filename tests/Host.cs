// A new start of the example's scene against the server stand-in, run frame by frame.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every Host rebuilds the scene and clears shared statics, which is why the assembly disables
/// parallel tests.
/// </summary>
public class Host
{
    /// <summary>
    /// Started once per process, so every Host shares one server address.
    /// </summary>
    public static readonly string Server = StartServer();
    public readonly Scene scene;

    /// <param name="restart">keeps persistentDataPath, and so PlayerPrefs, of the last start</param>
    public Host(bool restart = false)
    {
        // A fresh temp directory per normal start keeps one test's saved prefs from leaking into
        // the next.
        if (!restart)
            Application.persistentDataPath = Directory.CreateTempSubdirectory("piano").FullName;
        // Cleared so that a previous scene's menu or UI cannot satisfy the wait below.
        StaticData.hashtable = new Hashtable();
        UIRelated.ui = null;
        scene = Scene.Build(Server);
        RunUntil(() => StaticData.hashtable["menu"] != null && UIManage.Single.popupActive.ActiveHelpTxt != null);
    }

    static string StartServer()
    {
        // Port 0 lets the OS pick a free port, and the probe is stopped so the server can bind it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return AppServer.Start(port);
    }

    public void Run(float seconds)
    {
        // Fixed 0.02 s frames; a fraction rounds up, so 0.05 s gives three frames.
        for (int i = 0; i < seconds / 0.02f; i++)
            Engine.Frame(0.02f);
    }

    public void RunUntil(Func<bool> done)
    {
        // Wall-clock limit, since network replies do not depend on frame count; the sleep gives
        // them time to arrive.
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Engine.Frame(0.02f);
            Thread.Sleep(5);
        }
    }

    public void Click(string path)
    {
        scene.Click(path);
        // Two frames let click handlers finish.
        Run(0.04f);
    }

    public string Text(string path) { return scene.Find(path).GetComponent<Text>().text; }
    public bool Shown(string path) { return scene.Find(path).activeInHierarchy; }
}
