// The example host does Unity's part that the stand-in leaves out: it builds each scene as its Unity scene
// would hold it (objects, inspector values, prefabs and placeholder art) and turns typed commands into
// clicks, keys, touches and frames, printing what the GUI showed.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public class Host
{
    readonly string scene;
    readonly string url;
    readonly bool vr;
    /// <summary>
    /// The player's controller, made afresh on each build; the enter and exit commands pass it as
    /// the trigger's argument, and walk and stand set its velocity.
    /// </summary>
    CharacterController speler;

    public Host(string scene, string url, bool vr)
    {
        this.scene = scene;
        this.url = url;
        this.vr = vr;
        Engine.Reset();
        // Registered so that a level the scripts ask to load is built by this host; Build(0) then
        // builds the first scene straight away.
        Engine.LevelBuilder = Build;
        Build(0);
    }

    void Build(int level)
    {
        // Each build sets the ambient light back to mid grey, which undoes the black that
        // fadeInOut leaves when its fade ends.
        RenderSettings.ambientLight = new Color(0.4f, 0.4f, 0.4f, 1f);
        speler = Make("Speler", null).AddComponent<CharacterController>();
        speler.isGrounded = true;
        // The scene comes from the name given to the constructor, so the first build and every
        // later one make the same scene.
        if (scene == "museum")
            Museum();
        else
            Webmuseum();
    }

    void Museum()
    {
        GameObject holder = Make("Museum", null);
        museum m = holder.AddComponent<museum>();
        m.CanvasPrefab = Prefab("Canvas", null);
        // The canvas template has no texture, so its renderer comes from Prefab's fallback;
        // without that fallback this colour assignment would meet a null renderer.
        m.CanvasPrefab.renderer.material.color = new Color(0.7f, 0.7f, 0.7f, 1f);
        m.lijst = Prefab("lijst", "lijst");
        m.lijst2 = Prefab("lijst2", "lijst2");
        m.geluidBron = holder.AddComponent<AudioSource>();
        m.hamerTik = new AudioClip { name = "hamerTik" };
        m.zandloper = Art("zandloper");
        m.menuLogo = Art("menuLogo");
        m.Sluiten = Art("Sluiten");
        m.VlagUK = Art("VlagUK");
        m.VlagNL = Art("VlagNL");
        m.domeinURL = url;
        // The fixed host at the start of each default address is replaced by the server URL, which
        // Program always ends with a slash, so the path after it stays whole.
        m.adamURL = m.adamURL.Replace("http://amasp.adlibhosting.com/", url);
        m.adamURL2 = m.adamURL2.Replace("http://amasp.adlibhosting.com/", url);
        speler.gameObject.AddComponent<AudioSource>();
        speler.gameObject.AddComponent<voetstap>().walkSounds = new[] { new AudioClip { name = "stap1" }, new AudioClip { name = "stap2" } };
        Make("Water", "water").AddComponent<water>();
        GameObject zone = Make("Trigger", null);
        // Its trigger messages come only from the enter and exit commands, with the player as
        // argument.
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<testje>();
    }

    void Webmuseum()
    {
        GameObject holder = Make("Webmuseum", null);
        webmuseum w = holder.AddComponent<webmuseum>();
        w.VRmode = vr;
        w.domeinURL = url + "data/";
        w.doek = Prefab("Doek", null);
        w.lijst = Prefab("lijst", "lijst");
        w.lijst2 = Prefab("lijst2", "lijst2");
        w.alleWerken = Make("AlleWerken", null);
        w.alleLijsten = Make("AlleLijsten", null);
        w.legenda = Art("legenda");
        w.zandloper = Art("zandloper");
        w.menuLogo = Art("menuLogo");
        w.Sluiten = Art("Sluiten");
        w.VlagUK = Art("VlagUK");
        w.VlagNL = Art("VlagNL");
        w.HelpPaginaL = Page("HelpPaginaL");
        w.HelpPaginaR = Page("HelpPaginaR");
        w.DownloadPaginaL = Page("DownloadPaginaL");
        w.DownloadPaginaR = Page("DownloadPaginaR");
        w.geluidBron = holder.AddComponent<AudioSource>();
        w.hamerTik = new AudioClip { name = "hamerTik" };
        w.bladerGeluid = new AudioClip { name = "bladerGeluid" };
        w.VRmenu = Text("VRmenu");
        w.VRstatus = Text("VRstatus");
        // Always made, because the webmuseum script holds its transform; only in VR mode does it
        // also carry the OVR manager and the fade.
        w.OVRCameraController = Make("OVRCameraController", null).transform;
        if (vr)
        {
            w.OVRCameraController.gameObject.AddComponent<OVRManager>();
            w.OVRCameraController.gameObject.AddComponent<fadeInOut>();
        }
        // Two guide pages: the left one shows the left help page and the right one the right help
        // page, and each gets the page-turn sound as its clip.
        foreach (string gids in new[] { "GidsL", "GidsR" })
        {
            GameObject pagina = Make(gids, null);
            pagina.AddComponent<Renderer>().material = gids == "GidsL" ? w.HelpPaginaL : w.HelpPaginaR;
            pagina.AddComponent<AudioSource>().clip = w.bladerGeluid;
        }
    }

    /// <summary>
    /// A renderer plus a TextMesh, so Show lists the object with its text even though it has no
    /// texture.
    /// </summary>
    static GameObject Text(string name)
    {
        GameObject g = Make(name, null);
        g.AddComponent<Renderer>();
        g.AddComponent<TextMesh>();
        return g;
    }

    static Material Page(string name)
    {
        return new Material { name = name, mainTexture = Art(name) };
    }

    // A scene object, with a renderer showing the placeholder texture where one is named.
    static GameObject Make(string name, string texture)
    {
        GameObject g = new GameObject(name);
        if (texture != null)
            g.AddComponent<Renderer>().material.mainTexture = Art(texture);
        return g;
    }

    /// <summary>
    /// Taken out of the scene list, so Show never prints the template itself; a renderer is added
    /// when Make gave none, so scripts can colour or texture it.
    /// </summary>
    static GameObject Prefab(string name, string texture)
    {
        GameObject prefab = Make(name, texture);
        Engine.Scene.Remove(prefab);
        if (prefab.renderer == null)
            prefab.AddComponent<Renderer>();
        return prefab;
    }

    // Missing art: a blank placeholder named after its field.
    static Texture2D Art(string name)
    {
        return new Texture2D(64, 64) { name = name };
    }

    public void Command(string line)
    {
        // Splits at the first space only, so "click Start game" gives the command click and the
        // argument "Start game"; a bare word gives an empty argument.
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        int frames = 2; // the input's frame, then one that shows its result
        switch (parts[0])
        {
            case "click": Engine.Click(arg); break;
            case "key": Engine.Press(arg); break;
            case "button": Engine.PressButton(arg); break;
            // Parsed with the invariant culture, so "scroll 0.5" reads the dot as a decimal mark
            // under any system locale.
            case "scroll": Engine.Scroll(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "hover": Send(arg, "OnMouseEnter", null); break;
            case "touch": Send(arg, "OnMouseDown", null); break;
            case "leave": Send(arg, "OnMouseExit", null); break;
            case "enter": Send(arg, "OnTriggerEnter", speler); break;
            case "exit": Send(arg, "OnTriggerExit", speler); break;
            case "walk": speler.velocity = new Vector3(1.5f, 0f, 0f); break;
            case "stand": speler.velocity = new Vector3(0f, 0f, 0f); break;
            // Runs the given count of frames instead of two, so "frames 0" only prints what is
            // shown.
            case "frames": frames = int.Parse(arg); break;
            // Set to zero because Wait runs its own frames.
            case "wait": frames = 0; Wait(); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + parts[0]); break;
        }
        // Stops early once the scripts quit, so no frame runs after Application.Quit.
        for (int i = 0; i < frames && !Engine.Quit; i++)
            Engine.Frame();
        foreach (string shown in Engine.Shown)
            Console.WriteLine("| " + shown.Replace("\n", "\n| "));
    }

    static void Send(string name, string message, object value)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
            Console.WriteLine("no object " + name);
        else
            target.SendMessage(message, value);
    }

    // Runs frames until nothing waits on a download or a level.
    static void Wait()
    {
        // One frame always runs, even when nothing is busy; after that a frame follows each 1 ms
        // sleep, and the cap of 20000 rounds ends the wait after at least 20 seconds of sleeping.
        Engine.Frame();
        for (int n = 0; Engine.Busy && !Engine.Quit && n < 20000; n++)
        {
            Thread.Sleep(1);
            Engine.Frame();
        }
    }

    static void Show()
    {
        // Only active objects with a texture or a text are printed: an object that has a material
        // but no texture and no text is skipped, so its colour appears only next to a texture or a
        // text.
        foreach (GameObject g in Engine.Scene.Where(g => g.activeSelf))
        {
            Material material = g.renderer?.material;
            TextMesh text = g.GetComponent<TextMesh>();
            if (material?.mainTexture == null && text == null)
                continue;
            Transform t = g.transform;
            Console.WriteLine(g.name + " position " + t.position + " rotation " + t.rotation + " scale " + t.localScale
                + (material?.mainTexture == null ? string.Empty : " texture " + material.mainTexture.name + " "
                    + material.mainTexture.width + "x" + material.mainTexture.height + " tiling " + material.mainTextureScale)
                + (material == null ? string.Empty : " colour " + material.color)
                + (text == null ? string.Empty : " text \"" + text.text + "\""));
        }
        Console.WriteLine("ambient light " + RenderSettings.ambientLight);
    }
}
