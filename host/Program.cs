// The Unity player's part: loads the scene named on the command line (else Loading), steps frames
// in real time, prints what changes on screen and runs the typed commands (see Shell). With
// --relay it runs the Photon relay instead, at PHOTON_SERVER (default 127.0.0.1:5055).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

internal static class Program
{
    private static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--relay")
        {
            using (PhotonRelay relay = new PhotonRelay(Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "127.0.0.1:5055"))
            {
                Console.WriteLine("Photon relay listening at " + relay.address + "; Ctrl-C stops it");
                Thread.Sleep(Timeout.Infinite);
            }
        }
        PlayerPrefs.Clear(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
        Scenes.Register();
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.Add("quit");
        }) { IsBackground = true }.Start();

        Shell shell = new Shell();
        Engine.LoadLevel(args.Length > 0 ? args[0] : "Loading");
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (!shell.quit)
        {
            if (clock.Elapsed.TotalSeconds >= shell.waitUntil && lines.TryTake(out string command))
                shell.Run(command, clock.Elapsed.TotalSeconds);
            double now = clock.Elapsed.TotalSeconds;
            Engine.Step((float)(now - last));
            last = now;
            shell.PrintChanges();
            Thread.Sleep(1000 / 30);
        }
    }
}
