/*
 * Drives the mobile museum through the host's text commands against the in-process web service,
 * then checks the scene objects, the GUI lines of the last frame in Engine.Shown, the log and the
 * count of downloaded textures. Each test begins with Dienst.Scene, which resets the scripts'
 * static menu state and the log. Bracketed entries such as "[Menu]" are the buttons drawn in that
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The mobile museum (jobs M1 to M11), started as the example host starts it, on the service's data.
public class MuseumTests
{
    /// <summary>
    /// The colour of a canvas the pointer is not over, which HoverLightsACanvas expects after
    /// leave.
    /// </summary>
    static readonly Color grijs = new Color(0.7f, 0.7f, 0.7f, 1f);

    [Fact]
    public void OpeningHangsTheDefaultSelectionWallByWall()
    {
        // After the wait, the welcome menu is still open, but the default selection is already
        // hung.
        Dienst.Scene("museum", "wait");
        Assert.Equal("Tentoonstelling geopend!", museum.status);
        Assert.Equal(51, Engine.Scene.Count(g => g.GetComponent<PaintingMouseHandler>() != null));
        Assert.Equal(51, Engine.Scene.Count(g => g.name == "lijst2(Clone)"));
        // Fifty-one canvases with second frames exist, while only five first frames are active,
        // matching the five hammer sounds.
        Assert.Equal(5, Dienst.Active("lijst(Clone)"));
        Assert.Equal(5, Dienst.Log.Count(line => line == "sound: hamerTik"));
        // Rijksmuseum by full URL, Amsterdam Museum by name behind adamURL; each at its size in cm.
        Assert.EndsWith("/img/bol_regenten_k.png", Dienst.Material("1").mainTexture.name);
        Assert.EndsWith("width=300&height=300&value=bol_ruyter_k.png", Dienst.Material("5").mainTexture.name);
        Transform eerste = GameObject.Find("1").transform;
        Dienst.AssertVector(-11.975f, 1.5f, 3.99f, eerste.position);
        Dienst.AssertVector(0f, 180f, 0f, eerste.rotation.eulerAngles);
        // Scale is the work's size in metres. Canvas 2 is 118 by 91.5 cm, as the zoom text below
        // shows, so it is 0.915 wide and 1.18 high.
        Dienst.AssertVector(3.05f, 2.24f, 1f, eerste.localScale);
        Dienst.AssertVector(0.915f, 1.18f, 1f, GameObject.Find("2").transform.localScale);
        // The fourth still fits the first wall, the fifth goes on to the next wall with room.
        Dienst.AssertVector(-6.015f, 1.5f, 3.99f, GameObject.Find("4").transform.position);
        Dienst.AssertVector(-1.02f, 1.5f, 3.99f, GameObject.Find("5").transform.position);
    }

    [Fact]
    public void MenuOpensClosesAndSwitchesLanguage()
    {
        Host host = Dienst.Scene("museum", "wait");
        Assert.Contains(Engine.Shown, s => s.StartsWith("Welkom in het Virtuele Museum"));
        // Ambient light is set to black first, so the next check proves that OK sets it to 0.4.
        RenderSettings.ambientLight = Color.black;
        Dienst.Run(host, "click OK");
        Assert.Equal(0, museum.menu);
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), RenderSettings.ambientLight);
        // With the menu closed, only the status line and the Menu button are drawn.
        Assert.Equal(new[] { "Tentoonstelling geopend!", "[Menu]" }, Engine.Shown);
        Dienst.Run(host, "click Menu", "click VlagUK");
        Assert.Contains("[Paintings]", Engine.Shown);
        Assert.Contains(Engine.Shown, s => s.StartsWith("Welcome to the Virtual Museum"));
        Dienst.Run(host, "click VlagNL");
        Assert.Contains("[Foto's]", Engine.Shown);
        Dienst.Run(host, "click Menu");
        Assert.Equal(0, museum.menu);
    }

    [Fact]
    public void PaintingsReplaceTheHungWorks()
    {
        Host host = Dienst.Scene("museum", "wait", "click Schilderijen");
        // The eight artist buttons are the last lines drawn.
        Assert.Equal(new[] { "[Breitner]", "[Rembrandt]", "[Israels]", "[Bol]", "[Bijbel]", "[Naakt]", "[Vermeer]", "[Steen]" },
            Engine.Shown.Skip(Engine.Shown.Count - 8));
        Dienst.Run(host, "click Rembrandt", "wait");
        Assert.EndsWith("/img/rembrandt_nachtwacht_k.png", Dienst.Material("1").mainTexture.name);
        Assert.EndsWith("value=rembrandt_deijman_k.png", Dienst.Material("4").mainTexture.name);
        // Rembrandt has four works, so there is no active canvas 5, and only four images stay
        // loaded: the five from the opening were freed.
        Assert.Null(GameObject.Find("5"));
        Assert.Equal(4, Dienst.Active("lijst(Clone)"));
        Assert.Equal(4, Dienst.Downloads());
    }

    [Fact]
    public void PhotosAreSizedByTheirImageInTheSecondFrame()
    {
        Host host = Dienst.Scene("museum", "wait", "click Foto's");
        Assert.Contains("[Koningin]", Engine.Shown);
        Dienst.Run(host, "click Suriname", "wait");
        Assert.Equal(3, Dienst.Active("lijst2(Clone)"));
        Assert.Equal(0, Dienst.Active("lijst(Clone)"));
        // Landscape photos come out 0.6 by 0.45 and portrait ones 0.45 by 0.6. The service picks
        // the blank placeholder, landscape or portrait, by each work's height and width.
        Dienst.AssertVector(0.6f, 0.45f, 1f, GameObject.Find("1").transform.localScale);
        Dienst.AssertVector(0.45f, 0.6f, 1f, GameObject.Find("2").transform.localScale);
        Dienst.AssertVector(0.6f, 0.45f, 1f, GameObject.Find("lijst2(Clone)").transform.localScale);
        Dienst.AssertVector(-13.41f, 1.4f, 3.99f, GameObject.Find("1").transform.position);
        Assert.Equal(3, Dienst.Downloads());
    }

    [Fact]
    public void PickingDuringADownloadShowsTheWaitText()
    {
        Host host = Dienst.Scene("museum", "click Schilderijen", "click Rembrandt");
        // Menu 5 is the wait notice while the default selection still downloads. The Rembrandt
        // pick is dropped, so after the wait kunstenaar stays 3 and the Bol works stay hung.
        Assert.Equal(5, museum.menu);
        Assert.Contains(Engine.Shown, s => s.StartsWith("Sorry, download is bezig."));
        Dienst.Run(host, "wait");
        Assert.Equal(3, GameObject.Find("Museum").GetComponent<museum>().kunstenaar);
        Assert.EndsWith("/img/bol_regenten_k.png", Dienst.Material("1").mainTexture.name);
    }

    [Fact]
    public void TouchingACanvasOpensTheZoomView()
    {
        Host host = Dienst.Scene("museum", "wait", "touch 2");
        // A touch while the welcome menu is open does nothing.
        Assert.Equal(1, museum.menu);
        Dienst.Run(host, "click OK", "touch 2", "wait");
        Assert.Contains("Schilderijententoonstelling Bol\n\nPortret van Elisabeth Bas\nFerdinand Bol\n1640-1645\n118 x 91,5 cm.\nRijksmuseum Amsterdam", Engine.Shown);
        // The zoom draws the image 768 high and keeps the work's proportion, not the 60x80
        // placeholder's: 768 × 91.5 / 118 ≈ 595.5, drawn as 595.
        Assert.Contains(Engine.Shown, s => s.StartsWith("image http") && s.EndsWith("/img/bol_bas_g.png 60x80 drawn 595x768"));
        // The zoom dims the room to 0.01, and OK brings back 0.4.
        Assert.Equal(new Color(0.01f, 0.01f, 0.01f, 1f), RenderSettings.ambientLight);
        Dienst.Run(host, "click OK");
        Assert.Equal(0, museum.menu);
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), RenderSettings.ambientLight);
        // A new zoom frees the last one's image: five hung works and one zoom.
        Dienst.Run(host, "touch 3", "wait");
        Assert.Equal(6, Dienst.Downloads());
    }

    [Fact]
    public void HoverLightsACanvas()
    {
        Host host = Dienst.Scene("museum", "wait", "hover 1");
        Assert.Equal(Color.white, Dienst.Material("1").color);
        Dienst.Run(host, "leave 1");
        Assert.Equal(grijs, Dienst.Material("1").color);
    }

    [Fact]
    public void EscapeAsksBeforeExit()
    {
        Host host = Dienst.Scene("museum", "wait", "key escape");
        Assert.Contains("Exit?", Engine.Shown);
        Dienst.Run(host, "click Cancel");
        Assert.Equal(0, museum.menu);
        Assert.False(Engine.Quit);
        Dienst.Run(host, "key escape", "click Exit");
        // Cancel closes the dialog without quitting. Only Exit sets Engine.Quit, which also ends
        // the example host's read loop.
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void FootstepsPlayOnlyWhileWalking()
    {
        Host host = Dienst.Scene("museum", "frames 50");
        Assert.DoesNotContain(Dienst.Log, line => line.StartsWith("sound: stap"));
        Dienst.Run(host, "walk", "frames 100", "stand");
        int stappen = Dienst.Log.Count(line => line.StartsWith("sound: stap"));
        // Walking 100 frames gives four to six steps, and none may follow once standing.
        Assert.InRange(stappen, 4, 6);
        Dienst.Run(host, "frames 50");
        Assert.Equal(stappen, Dienst.Log.Count(line => line.StartsWith("sound: stap")));
    }

    [Fact]
    public void WaterScaleWavesWithTime()
    {
        Dienst.Scene("museum", "frames 80");
        Vector2 schaal = Dienst.Material("Water").mainTextureScale;
        // The texture scale circles around 1 with an amplitude of 0.02, taking the cosine and sine
        // of the same angle.
        Assert.Equal(1f + Mathf.Cos(1.58f) * 0.02f, schaal.x, 4);
        Assert.Equal(1f + Mathf.Sin(1.58f) * 0.02f, schaal.y, 4);
    }

    [Fact]
    public void TriggerGreetsOnEnterAndLeave()
    {
        Dienst.Scene("museum", "enter Trigger", "exit Trigger");
        // Entering the trigger logs Hallo and leaving it logs Dag, in that order.
        Assert.Equal(new[] { "Hallo", "Dag" }, Dienst.Log.Where(line => line == "Hallo" || line == "Dag"));
    }
}
