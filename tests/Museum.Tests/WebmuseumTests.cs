/*
 * Drives the desktop scene with clicks, keys and touches, then checks the static webmuseum.menu
 * and status fields, the GUI text in Engine.Shown, the textures, scales and positions of hung
 * canvases, their frames, and the download count from Dienst.Downloads. A Dienst.Scene call
 * without the VR flag starts the scene and runs its leading commands. Dienst.Run goes on in the
 * same host. Canvases are GameObjects named by their number, and frames are clones of lijst or
 * lijst2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The desktop webmuseum (jobs W1 to W8), started as the example host starts it, on the service's data.
public class WebmuseumTests
{
    /// <summary>
    /// Cuts the Dienst.Url prefix off the canvas texture name, so checks can use relative paths
    /// such as img/x.png.
    /// </summary>
    static string Image(string canvas)
    {
        return Dienst.Material(canvas).mainTexture.name.Substring(Dienst.Url.Length);
    }

    [Fact]
    public void OpeningHangsExhibitionZeroBySizeAndFrame()
    {
        Dienst.Scene("webmuseum", "wait");
        Assert.Equal("Exhibition opened.", webmuseum.status);
        // Four works exist but only three hang, because work 2 is skipped.
        Assert.Equal(3, GameObject.Find("AlleWerken").transform.childCount);
        Assert.Null(GameObject.Find("2")); // 6.5 m tall: not hung
        Assert.Equal("img/vm_haarlem_k.png", Image("1"));
        Assert.Equal("img/vm_polder_g.png", Image("3")); // 1.8 m wide: the large image
        Assert.Equal("img/vm_molen_k.png", Image("4"));
        // Field 9: lijst for the first, lijst2 for the third, none for the fourth.
        Assert.Equal(2, GameObject.Find("AlleLijsten").transform.childCount);
        Dienst.AssertVector(-13.19f, 1.5f, 3.99f, GameObject.Find("lijst(Clone)").transform.position);
        Dienst.AssertVector(-11.48f, 1.5f, 3.99f, GameObject.Find("lijst2(Clone)").transform.position);
        // Work 3 measures 120 x 180 cm in its zoom text, and that becomes a local scale of 1.8
        // wide by 1.2 tall, with z left at 1.
        Dienst.AssertVector(1.8f, 1.2f, 1f, GameObject.Find("3").transform.localScale);
        // The klik component is what makes a hung canvas respond to touch.
        Assert.NotNull(GameObject.Find("1").GetComponent<klik>());
    }

    [Fact]
    public void MenuOpensClosesAndSwitchesLanguage()
    {
        Host host = Dienst.Scene("webmuseum", "wait");
        // On opening, the menu is already showing the location panel, so OK is needed to close it.
        Assert.Contains("<b><color=#3d7bb8>LOCATION</color></b>\n\nMuseum\n", Engine.Shown);
        Dienst.Run(host, "click OK");
        Assert.Equal(0, webmuseum.menu);
        Dienst.Run(host, "key m");
        Assert.Equal(1, webmuseum.menu);
        Dienst.Run(host, "click VlagNL");
        Assert.Contains("[Schilderijen]", Engine.Shown);
        Assert.Contains("<b><color=#3d7bb8>OMGEVING</color></b>\n\nMuseum\n", Engine.Shown);
        // VlagUK switches back to English. Key m toggles the menu, so this second press closes it.
        Dienst.Run(host, "click VlagUK", "key m");
        Assert.Equal(0, webmuseum.menu);
        // Choosing Exhibitions and then Help leaves the menu open. The next ? closes it.
        Dienst.Run(host, "click ?", "click Exhibitions", "click Help");
        Assert.Equal(1, webmuseum.menu);
        Dienst.Run(host, "click ?");
        Assert.Equal(0, webmuseum.menu);
    }

    [Fact]
    public void PaintingsFromTheServiceReplaceTheWorks()
    {
        Host host = Dienst.Scene("webmuseum", "wait", "click Paintings");
        Assert.Contains("[Biblical scenes]", Engine.Shown);
        Dienst.Run(host, "click Bol", "wait");
        // Bol's five works replace the opening three.
        Assert.Equal(5, GameObject.Find("AlleWerken").transform.childCount);
        Assert.Equal("img/bol_regenten_g.png", Image("1"));
        Assert.Equal("img/bol_bas_k.png", Image("2"));
        Assert.Equal(5, Dienst.Active("lijst(Clone)"));
        // Five downloads, one per hung work, so images from the previous exhibition are no longer
        // counted.
        Assert.Equal(5, Dienst.Downloads());
    }

    [Fact]
    public void PhotosAreSizedByTheirImage()
    {
        Host host = Dienst.Scene("webmuseum", "wait", "click Photos", "click War", "wait");
        Assert.Equal(3, Dienst.Active("lijst2(Clone)"));
        // Photo size comes from the image's aspect. A landscape image gets 0.6 by 0.45 and a
        // portrait image 0.45 by 0.6.
        Dienst.AssertVector(0.6f, 0.45f, 1f, GameObject.Find("1").transform.localScale);
        Dienst.AssertVector(0.45f, 0.6f, 1f, GameObject.Find("2").transform.localScale);
        // Photos hang at a height of 1.4, below the 1.5 used for paintings.
        Dienst.AssertVector(-13.38f, 1.4f, 3.99f, GameObject.Find("1").transform.position);
        Assert.Equal(3, Dienst.Downloads());
    }

    [Fact]
    public void ExhibitionsReplaceTheWorks()
    {
        Dienst.Scene("webmuseum", "wait", "click Exhibitions", "click City on the water", "wait");
        Assert.Equal(3, GameObject.Find("AlleWerken").transform.childCount);
        Assert.Equal("img/vm_haven_k.png", Image("2"));
        // Each frame type is used once here, and one work hangs without a frame.
        Assert.Equal(1, Dienst.Active("lijst(Clone)"));
        Assert.Equal(1, Dienst.Active("lijst2(Clone)"));
    }

    [Fact]
    public void LocationLoadsTheLevelWithItsWalls()
    {
        Host host = Dienst.Scene("webmuseum", "wait", "click Location");
        Assert.Contains("[Secret garden]", Engine.Shown);
        Dienst.Run(host, "click Dungeon", "wait");
        // Picking Dungeon loads level 1 and moves the canvases onto its walls.
        Assert.Equal(1, Application.loadedLevel);
        Transform eerste = GameObject.Find("1").transform;
        Dienst.AssertVector(-9.34f, 0.1f, 1.75f, eerste.position);
        // Canvases on the dungeon wall are turned 180 degrees and tilted by -1.5 degrees.
        Dienst.AssertVector(-1.5f, 180f, 0f, eerste.rotation.eulerAngles);
        Dienst.AssertVector(-7.78f, 0.1f, 1.75f, GameObject.Find("3").transform.position);
    }

    [Fact]
    public void ClickingACanvasOpensTheZoomView()
    {
        // The touch happens while the start-up panel is open, so no zoom opens and the menu stays
        // at 1.
        Host host = Dienst.Scene("webmuseum", "wait", "touch 3");
        Assert.Equal(1, webmuseum.menu);
        Dienst.Run(host, "click OK", "touch 3", "wait");
        Assert.Contains("Exhibitions: Landscapes\n\nPolderlandschap\nJan Modelman\n2013\n120 x 180 cm.\nVirtueel Museum", Engine.Shown);
        // The zoom loads the large image and draws it at 1024x682.
        Assert.Contains("image " + Dienst.Url + "img/vm_polder_g.png 80x60 drawn 1024x682", Engine.Shown);
        Dienst.Run(host, "click OK");
        Assert.Equal(0, webmuseum.menu);
        // A new zoom frees the last one's image: the hung works and one zoom.
        Dienst.Run(host, "touch 3", "wait");
        Assert.Equal(GameObject.Find("AlleWerken").transform.childCount + 1, Dienst.Downloads());
    }

    [Fact]
    public void PickingDuringADownloadShowsTheWaitText()
    {
        Host host = Dienst.Scene("webmuseum", "wait", "click Paintings", "click Bol", "key m", "click Paintings", "click Rembrandt");
        // Picking Rembrandt while Bol is still downloading switches to menu 5, the download
        // notice.
        Assert.Equal(5, webmuseum.menu);
        Assert.Contains("<b><color=#3d7bb8>DOWNLOAD</color></b>\n\nTry again in a moment.\nDownload in progress.", Engine.Shown);
        Dienst.Run(host, "wait");
        // After the wait, Bol's images are hung, not Rembrandt's.
        Assert.Equal("img/bol_regenten_g.png", Image("1"));
    }
}
