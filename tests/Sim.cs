// Test helpers: a reset engine with the host's scenes, fixed 1/30 s frames, the printed output,
// and the www copy served in-process.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Sim
{
    public static StringWriter output;

    /// <summary>A fresh engine at the scene; prefs from the file (null: empty); no www unless served.</summary>
    public static void Start(string scene, string prefsFile = null, int seed = 1)
    {
        PhotonNetwork.Disconnect();
        Engine.Reset();
        Engine.ThrowExceptions = true;
        PlayerPrefs.Clear(prefsFile);
        UnityEngine.Random.InitState(seed);
        Environment.SetEnvironmentVariable("WWW_HOST", WwwServer.current?.address ?? "http://127.0.0.1:1");
        Console.SetOut(output = new StringWriter());
        Scenes.Register();
        Engine.LoadLevel(scene);
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 30); i++) Engine.Step(1f / 30);
    }

    /// <summary>Frames with no game time passing, until a download has answered.</summary>
    public static void WaitUntil(Func<bool> condition)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition() && clock.Elapsed.TotalSeconds < 10)
        {
            Engine.Step(0f);
            Thread.Sleep(5);
        }
        Assert.True(condition());
    }

    public static bool Shown(string path) { return GameObject.Find(path) != null; }
}

/// <summary>stubs/www served on a free loopback port; with answer false it takes requests and never answers.</summary>
public sealed class WwwServer : IDisposable
{
    public static WwwServer current;
    public readonly string address;
    private readonly HttpListener listener = new HttpListener();
    private readonly bool answer;

    public WwwServer(bool answer = true)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        this.answer = answer;
        listener.Prefixes.Add(address + "/");
        listener.Start();
        Task.Run(Serve);
        current = this;
    }

    private async Task Serve()
    {
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs", "www"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            if (!answer) continue;
            string file = Path.Combine(root, "stubs", "www", context.Request.Url.AbsolutePath.TrimStart('/'));
            if (File.Exists(file)) await context.Response.OutputStream.WriteAsync(File.ReadAllBytes(file));
            else context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        current = null;
        listener.Close();
    }
}

/// <summary>A test with the Photon relay in-process, the program pointed at it.</summary>
public abstract class WithRelay : IDisposable
{
    protected readonly PhotonRelay relay = new PhotonRelay("127.0.0.1:0");

    protected WithRelay()
    {
        Environment.SetEnvironmentVariable("PHOTON_SERVER", relay.address);
    }

    public virtual void Dispose()
    {
        PhotonNetwork.Disconnect();
        relay.Dispose();
    }
}
