// The start: runs the scene of Scene.cs frame by frame and reads typed lines to act as the user and
// as the devices (the Android plugin, the BLE radio). README.md lists the commands.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const string Help = "commands: show | click <path> | type <path> <text> | toggle <path> on|off | back | "
        + "send <object> <method> <content> | ble <name> <uuid> | wait <seconds> | quit";

    static void Main()
    {
        Scene scene = Scene.Build(Environment.GetEnvironmentVariable("PIANO_SERVER"));
        // The practice screen, which is not in this project, sets this handler; here it prints each note event.
        AndroidApp.single.OnEvent = (int[] e) => Console.WriteLine("note event {" + string.Join(",", e) + "}");
        Console.WriteLine(Help);
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0, busyUntil = 0;
        while (!lines.IsCompleted || clock.Elapsed.TotalSeconds < busyUntil)
        {
            string command;
            if (clock.Elapsed.TotalSeconds >= busyUntil && lines.TryTake(out command))
            {
                try { busyUntil = clock.Elapsed.TotalSeconds + Run(scene, command); }
                catch (Exception e) { Console.WriteLine("? " + e.Message); }
            }
            double now = clock.Elapsed.TotalSeconds;
            Engine.Frame((float)(now - last));
            last = now;
            Thread.Sleep(15);
        }
    }

    /// <summary>Runs one typed line; returns the seconds to wait before the next one.</summary>
    static double Run(Scene scene, string line)
    {
        string[] w = line.Trim().Split(' ', 3);
        switch (w[0])
        {
            case "": break;
            case "show": Console.Write(scene.Show()); break;
            case "click": scene.Click(w[1]); break;
            case "type": scene.Type(w[1], w.Length > 2 ? w[2] : ""); break;
            case "toggle": scene.Find(w[1]).GetComponent<Toggle>().isOn = w[2] == "on"; break;
            case "back": Engine.PressKey(KeyCode.Escape); break;
            case "send":
                string[] message = w[2].Split(' ', 2);
                GameObject.Find(w[1]).SendMessage(message[0], message.Length > 1 ? message[1] : "");
                break;
            case "ble": BleRadio.Announce(w[1], w[2], Scene.MidiService); break;
            case "wait": return double.Parse(w[1]);
            case "quit": Environment.Exit(0); break;
            default: Console.WriteLine(Help); break;
        }
        return 0;
    }
}
