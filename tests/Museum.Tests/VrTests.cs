/*
 * Drives the VR scene through scripted input commands and then reads back what the scene shows:
 * menu and status text from TextMesh objects, canvas textures, transforms and static fields of
 * webmuseum. Dienst.Scene starts a scene with true as its second argument, which the desktop tests
 * leave out, runs the commands after it and returns a host. Later Dienst.Run calls take that host,
 * so each test goes on in the same scene. The red colour tag in the menu text marks the selected
 * item.
 */
using UnityEngine;
using Xunit;

// The VR webmuseum (jobs W9 to W12), started as `example -- webmuseum vr` starts it, on the service's data.
public class VrTests
{
    /// <summary>
    /// Returns the text of the named object's TextMesh; the test throws if no object of that name
    /// exists.
    /// </summary>
    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TextMesh>().text;
    }

    [Fact]
    public void FloatingMenuSelectsAndHangsPaintings()
    {
        Host host = Dienst.Scene("webmuseum", true, "wait");
        Assert.Contains("<color=#cc0000ff>1. Paintings</color>\n2. Photographs", Text("VRmenu"));
        // Fire2 hides the menu, leaving its text empty; the next Fire2 shows it again.
        Dienst.Run(host, "button Fire2");
        Assert.Equal(string.Empty, Text("VRmenu"));
        Dienst.Run(host, "button Fire2", "button Fire1");
        Assert.Contains("<color=#cc0000ff>1. Breitner</color>", Text("VRmenu"));
        // The selection moves one item down on scroll -1 and also on Fire3, so it goes from 1 to
        // 2, then 3, then 4 (Bol).
        Dienst.Run(host, "scroll -1", "button Fire3", "scroll -1");
        Assert.Contains("3. Israels\n<color=#cc0000ff>4. Bol</color>", Text("VRmenu"));
        Dienst.Run(host, "button Fire1", "wait");
        Assert.Equal(string.Empty, Text("VRmenu"));
        Assert.EndsWith("/img/bol_regenten_g.png", Dienst.Material("1").mainTexture.name);
        // In VR the hung canvas gets a trigger collider.
        Assert.True(GameObject.Find("1").collider.isTrigger);
    }

    [Fact]
    public void MenuSelectionWrapsAndLanguageSwitches()
    {
        // Scroll 1 moves the selection up and wraps from item 1 to item 5.
        Host host = Dienst.Scene("webmuseum", true, "wait", "scroll 1");
        Assert.Contains("<color=#cc0000ff>5. Language</color>", Text("VRmenu"));
        // Fire3 moves down and wraps from item 5 back to item 1.
        Dienst.Run(host, "button Fire3");
        Assert.Contains("<color=#cc0000ff>1. Paintings</color>", Text("VRmenu"));
        Dienst.Run(host, "scroll 1", "button Fire1", "button Fire1");
        // The whole menu text is compared, so a change to the title, the blank line or the
        // trailing newline breaks this.
        Assert.Equal("VIRTUEEL MUSEUM\n\n<color=#cc0000ff>1. Schilderijen</color>\n2. Foto's\n3. Tentoonstellingen\n4. Verander omgeving\n5. Taal\n", Text("VRmenu"));
    }

    [Fact]
    public void PickingDuringADownloadShowsTheWaitTextOnTheStatus()
    {
        Host host = Dienst.Scene("webmuseum", true, "wait");
        Assert.Equal("Exhibition opened.", Text("VRstatus"));
        // Fire1 then three scrolls picks Bol and starts its download. Fire2 and Fire1 reopen the
        // menu, and the last Fire1 picks again before that download has finished.
        Dienst.Run(host, "button Fire1", "scroll -1", "scroll -1", "scroll -1", "button Fire1", "button Fire2", "button Fire1", "button Fire1");
        Assert.Equal("Try again in a moment.\nDownload in progress.", Text("VRstatus"));
        Dienst.Run(host, "wait");
        // Once the wait is over, the first pick is the one that gets hung.
        Assert.EndsWith("/img/bol_regenten_g.png", Dienst.Material("1").mainTexture.name);
    }

    [Fact]
    public void LookingAtACanvasOpensItInTheGuideBook()
    {
        Host host = Dienst.Scene("webmuseum", true, "wait", "button Fire2", "enter 3");
        Assert.Equal(3, webmuseum.bekekenKunstwerk);
        // The log is cleared so the sound check only counts what Fire1 caused.
        Dienst.Log.Clear();
        Dienst.Run(host, "button Fire1", "wait");
        Assert.Contains("sound: bladerGeluid", Dienst.Log);
        Assert.Equal(Dienst.Url + "img/vm_polder_k.png", Dienst.Material("GidsL").mainTexture.name);
        Texture pagina = Dienst.Material("GidsR").mainTexture;
        Assert.Equal(Dienst.Url + "data/catalogus.php?z=303", pagina.name);
        // The right page is the catalogue image for item 303, and its height is checked as 90.
        Assert.Equal(90, pagina.height);
        Dienst.Run(host, "exit 3");
        Assert.Equal(0, webmuseum.bekekenKunstwerk);
        Dienst.Run(host, "button Fire2");
        // After exit 3, Fire2 puts the help pages back on both sides of the guide book.
        Assert.Equal("HelpPaginaL", Dienst.Material("GidsL").name);
        Assert.Equal("HelpPaginaR", Dienst.Material("GidsR").name);
    }

    [Fact]
    public void JumpRecentersTheView()
    {
        Host host = Dienst.Scene("webmuseum", true, "wait");
        Transform camera = GameObject.Find("OVRCameraController").transform;
        camera.Rotate(0f, 45f, 0f);
        Dienst.Run(host, "button Jump");
        Assert.Equal(0f, camera.rotation.eulerAngles.y);
    }

    [Fact]
    public void EnvironmentFadesOutThenLoadsTheLevel()
    {
        // Scroll 1 twice goes from item 1 to 5 to 4. Fire1 opens that item, Fire3 moves down one
        // and Fire1 picks, and then 20 frames pass.
        Host host = Dienst.Scene("webmuseum", true, "wait", "scroll 1", "scroll 1", "button Fire1", "button Fire3", "button Fire1", "frames 20");
        Assert.Equal(0, Application.loadedLevel);
        // After 20 frames the level has not changed yet, but the ambient light has already dimmed
        // into this range.
        Assert.InRange(RenderSettings.ambientLight.r, 0.05f, 0.25f);
        Dienst.Run(host, "frames 30", "wait");
        Assert.Equal(1, Application.loadedLevel);
        // VR mode is still on after the new level loads.
        Assert.True(GameObject.Find("Webmuseum").GetComponent<webmuseum>().VRmode);
        Assert.Equal(0.1f, GameObject.Find("1").transform.position.y, 3);
    }
}
