using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The web service stand-in, started once in-process on a free port, and a scene as the example host builds it.
static class Dienst
{
    public static readonly string Url = Start();
    public static readonly List<string> Log = new List<string>();

    static string Start()
    {
        // Port 0 lets the system choose a free port; the probe is stopped so the server can bind
        // it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        MuseumServer.Start(port);
        return "http://127.0.0.1:" + port + "/";
    }

    // A fresh start of the program: the scripts' static state as it is when the program starts.
    public static Host Scene(string name, params string[] commands)
    {
        return Scene(name, false, commands);
    }

    public static Host Scene(string name, bool vr, params string[] commands)
    {
        // The scripts' static fields outlive a test, so each scene resets them; for the same
        // reason the tests run one at a time.
        museum.menu = 1;
        webmuseum.menu = 1;
        webmuseum.bekekenKunstwerk = 0;
        Log.Clear();
        Engine.Log = Log.Add;
        Host host = new Host(name, Url, vr);
        Run(host, commands);
        return host;
    }

    public static void Run(Host host, params string[] commands)
    {
        foreach (string command in commands)
            host.Command(command);
    }

    public static Material Material(string name)
    {
        return GameObject.Find(name).renderer.material;
    }

    public static void AssertVector(float x, float y, float z, Vector3 actual)
    {
        Assert.Equal(new[] { x, y, z }, new[] { actual.x, actual.y, actual.z }, (a, b) => System.Math.Abs(a - b) < 0.001f);
    }

    // The downloaded textures not yet destroyed.
    public static int Downloads()
    {
        // A downloaded texture is named by its URL, so the prefix counts only those.
        return Engine.Textures.Count(t => t.name.StartsWith("http"));
    }

    public static int Active(string name)
    {
        return Engine.Scene.Count(g => g.activeSelf && g.name == name);
    }
}
