// The example host: dotnet run --project example -- museum [SERVER_URL]
//                   dotnet run --project example -- webmuseum [vr] [SERVER_URL]
// Builds the scene and reads one command a line until the end of input or until the scripts quit.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        bool vr = args.Length > 1 && args[1] == "vr";
        string url = args.Length > (vr ? 2 : 1) ? args[args.Length - 1] : "http://127.0.0.1:8080/";
        Host host = new Host(args.Length > 0 ? args[0] : "museum", url.TrimEnd('/') + "/", vr);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            if (line.Trim() != string.Empty)
                host.Command(line);
    }
}
