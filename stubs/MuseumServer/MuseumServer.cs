// Stand-in for the museum's web service (the game's own server, which cannot be had here): a small HTTP
// service on 127.0.0.1 that answers both museums' requests from museum.txt, with blank placeholder images.
// Every URL in its answers points back at its own address, as the request names it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class MuseumServer
{
    static readonly string folder = AppContext.BaseDirectory;
    static readonly string[][] data = File.ReadAllLines(Path.Combine(folder, "museum.txt"))
        .Where(line => line != string.Empty && !line.StartsWith("#")).Select(line => line.Split('|')).ToArray();

    // A work: set, group, title, maker, height, width, small image, large image, date, text id, frame.
    static IEnumerable<string[]> Works(Func<int, bool> inSet)
    {
        return data.Where(r => r[0] == "werk" && inSet(int.Parse(r[1]))).Select(r => r.Skip(1).ToArray());
    }

    static IEnumerable<string[]> Works(Func<int, bool> inSet, int group)
    {
        return Works(inSet).Where(w => w[1] == group.ToString());
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        Start(port);
        Console.WriteLine("Museum web service (stand-in) at http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                _ = Task.Run(() => Answer(context));
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        string images = "http://" + context.Request.Url.Authority + "/img/";
        string number = context.Request.QueryString["z"] ?? context.Request.QueryString["q"];
        int n = int.TryParse(number, out int parsed) ? parsed : -1;
        string text = null;
        string file = null;
        switch (path)
        {
            case "/museum/d_rijks.php": text = Mobile(Works(set => set == 1, n), images); break;
            case "/museum/d_adam.php": text = Mobile(Works(set => set == 2, n), string.Empty); break;
            case "/museum/d_na3.php": text = Mobile(Works(set => set == 3, n), images); break;
            case "/data/datasets.php":
                text = string.Join("|", data.Where(r => r[0] == "set").Select(r => r[1] + "|" + images + "|" + images));
                break;
            case "/data/schilderijen.php": text = Names("schilderij"); break;
            case "/data/foto_themas.php": text = Names("foto"); break;
            case "/data/tentoonstellingen.php": text = Names("tentoonstelling"); break;
            case "/data/data.php": text = Desktop(Works(set => set == 1 || set == 2, n)); break;
            case "/data/fotos.php": text = Desktop(Works(set => set == 3, n)); break;
            case "/data/werken.php": text = Desktop(Works(set => set == 4, n)); break;
            case "/data/tekst.php": file = Page(set => set == 1 || set == 2, number); break;
            case "/data/fototekst.php": file = Page(set => set == 3, number); break;
            case "/data/catalogus.php": file = Page(set => set == 4, number); break;
            case "/wwwopacx_images/wwwopac.ashx": file = Image(context.Request.QueryString["value"]); break;
            default:
                if (path.StartsWith("/img/"))
                    file = Image(path.Substring(5));
                break;
        }
        byte[] body = text != null ? Encoding.UTF8.GetBytes(text) : file != null ? File.ReadAllBytes(Path.Combine(folder, "img", file)) : new byte[0];
        context.Response.StatusCode = text == null && file == null ? 404 : 200;
        context.Response.ContentType = file != null ? "image/png" : "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    // The mobile museum: 8 fields a work, each followed by '|'; images as full URLs or, for set 2, by name.
    static string Mobile(IEnumerable<string[]> works, string images)
    {
        return string.Concat(works.Select(w => string.Join("|", w[0], w[2], w[3], w[4], w[5], images + w[6], images + w[7], w[8]) + "|"));
    }

    // The desktop museum: 10 fields a work, each followed by '|'; images by name.
    static string Desktop(IEnumerable<string[]> works)
    {
        return string.Concat(works.Select(w => string.Join("|", w[0], w[2], w[3], w[4], w[5], w[6], w[7], w[8], w[9], w[10]) + "|"));
    }

    static string Names(string kind)
    {
        return string.Join("|", data.Where(r => r[0] == kind).Select(r => r[1] + "|" + r[2]));
    }

    static string Page(Func<int, bool> inSet, string textId)
    {
        return Works(inSet).Any(w => w[9] == textId) ? "tekst.png" : null;
    }

    // A work's image: a blank portrait or landscape placeholder, by the work's height and width.
    static string Image(string name)
    {
        string[] work = Works(set => true).FirstOrDefault(w => w[6] == name || w[7] == name);
        if (work == null)
            return null;
        return Size(work[4]) > Size(work[5]) ? "staand.png" : "liggend.png";
    }

    static double Size(string centimetres)
    {
        return double.Parse(centimetres.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
    }
}
