/*
 * Builds a virtual gallery scene from server data. Start downloads pipe-separated lists of
 * datasets and selection names, then hangs one selection as scaled, textured canvas instances
 * along the walls, optionally with frames. A selection is one integer: below 20 is a painting set,
 * 20 to 99 a photo theme, and 100 and up an exhibition; Ophangen decodes it to choose the download
 * script and hanging height. OnGUI draws the desktop menu from the static menu state, while in VR
 * mode Update drives a floating text menu built by toonMenu. Every data download goes through
 * GetWWWData into the shared downloadData field, and the downLoad flag blocks a new selection
 * while one is still being hung.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class webmuseum : MonoBehaviour
{
    /// <summary>
    /// Desktop menu state read by OnGUI: 0 hidden, 1 help, 2 zoomed artwork, 3 paintings, 4 photos,
    /// 6 environments, 7 exhibitions, 5 the download-busy notice. It starts at 1, so the help page
    /// shows unless Start switches to VR mode.
    /// </summary>
    [System.NonSerialized]
    public static int menu = 1;
    public bool VRmode = false;
    public bool helpMode = true;
    /// <summary>
    /// Text drawn at the top left by OnGUI; it is written through updateStatus, which also mirrors
    /// it to the VR status text.
    /// </summary>
    [System.NonSerialized]
    public static string status = "Initialiseren...";
    /// <summary>
    /// Flat list of the hung selection's fields, velden entries per work, filled by Ophangen and
    /// read by ToonWerk and DownloadPagina using the 1-based canvas number.
    /// </summary>
    [System.NonSerialized]
    public static Array werken = new Array();

    public GameObject doek;
    public GameObject alleWerken;
    public GameObject lijst;
    public GameObject lijst2;
    public GameObject alleLijsten;
    public GameObject VRmenu;
    public GameObject VRstatus;
    /// <summary>
    /// Rich text assembled by toonMenu and written to the VR menu TextMesh.
    /// </summary>
    public string zweefTekst = string.Empty;
    /// <summary>
    /// VR menu state: 0 hidden, 1 main menu, 2 to 6 the submenus for paintings, photos,
    /// exhibitions, environments and language, in the same order as the main menu items.
    /// </summary>
    public int zweefMenuMode = 1;

    public Color licht = new Color(0.4f, 0.4f, 0.4f, 1);
    public Color donker = new Color(0.01f, 0.01f, 0.01f, 1);

    /// <summary>
    /// Update treats 0 as nothing viewed; any other value is the 1-based canvas number passed to
    /// DownloadPagina.
    /// </summary>
    [System.NonSerialized]
    public static int bekekenKunstwerk;
    /// <summary>
    /// Last work whose pages were loaded, so selecting the same viewed work again does not download
    /// again.
    /// </summary>
    public int gekozenKunstwerk = -1;
    /// <summary>
    /// True from the start of Ophangen until every work is hung; both menus refuse a new selection
    /// while it is set.
    /// </summary>
    public bool downLoad = false;

    public string domeinURL = "http://virtualgallery.example/data/";
    public Texture2D afbeelding;
    public Texture2D legenda;
    public Texture2D zandloper;
    public Texture2D menuLogo;
    public Material HelpPaginaL;
    public Material HelpPaginaR;
    public Material DownloadPaginaL;
    public Material DownloadPaginaR;
    public AudioClip hamerTik;
    public AudioClip bladerGeluid;
    public AudioSource geluidBron;

    public string fotoURL = string.Empty;
    public Texture2D Sluiten;
    public Texture2D VlagUK;
    public Texture2D VlagNL;
    /// <summary>
    /// Text of the most recent GetWWWData call; each call overwrites it, so a caller splits it
    /// before starting the next download.
    /// </summary>
    private string downloadData;
    /// <summary>
    /// Fields per work in werken: 0 dataset kind (1-based), 1 and 2 caption lines, 3 height and 4
    /// width in centimetres, 5 small and 6 large image path, 7 another caption line, 8 the id for
    /// the text page, 9 the frame kind.
    /// </summary>
    private int velden = 10;
    /// <summary>
    /// Three fields per dataset, found at (kind - 1) * dataSetVelden: the name used in the caption,
    /// the base URL for small images, then the base URL for large images.
    /// </summary>
    private Array datasets = new Array();
    private int dataSetVelden = 3;
    public string titel = "Titel";

    /// <summary>
    /// Indexed [taal][zweefMenuMode - 1]: the header for the main menu and then for each VR
    /// submenu.
    /// </summary>
    private string[][] menuKop = new string[][]
    {
        new string[] {"VIRTUEEL MUSEUM", "SCHILDERIJEN", "FOTO'S", "TENTOONSTELLINGEN", "OMGEVINGEN", "TAAL"},
        new string[] {"VIRTUAL MUSEUM", "PAINTINGS", "PHOTOGRAPHS", "EXHIBITIONS", "ENVIRONMENTS", "LANGUAGE"}
    };

    /// <summary>
    /// Main VR menu items; item i opens zweefMenuMode i + 2.
    /// </summary>
    private string[][] menus = new string[][]
    {
        new string[] {"Schilderijen", "Foto's", "Tentoonstellingen", "Verander omgeving", "Taal" },
        new string[] {"Paintings", "Photographs", "Exhibitions", "Change environment", "Language" }
    };

    /// <summary>
    /// After Start each of these three holds two Arrays of names, [0] Dutch and [1] English, so
    /// they are indexed by taal.
    /// </summary>
    private Array schilderijen = new Array();
    private Array fotos = new Array();
    private Array tentoonstellingen = new Array();
    private string[] omgevingen = {"Museum", "Dungeon", "Secret garden"};
    private string[] talen = { "Nederlands", "English" };
    public int kunstenaar = 100;
    public int menuSelectie = 0;

    private string[] kopTekst = {
        "\n<b><color=#3d7bb8>WELKOM</color></b>\n\nHet VR-museum maakt gebruik van de Open Cultuur Data collecties van het Rijksmuseum, Museum Amsterdam en het Nationaal Archief. Verder biedt het personen en instellingen de mogelijkheid een eigen tentoonstelling samen te stellen. Het is in Unity ontwikkeld en kan op verschillende platforms worden bekeken. Er is zelfs een versie voor de Oculus Rift virtual reality bril.",
        "\n<b><color=#3d7bb8>WELCOME</color></b>\n\nThe VR museum uses the Open Data collections of the Rijksmuseum, Amsterdam Museum and the National Archives of the Netherlands. Furthermore persons and institutions can organize their own exhibitions. It was developed with Unity and may be viewed on different platforms. There is even an immersive version for the Oculus Rift virtual reality headset."
    };

    private string[] menuTekst = {
        "\n<b><color=#3d7bb8>NAVIGATIE</color></b>\n\n• Gebruik de pijltjestoetsen (↑←↓→) of W,A,S,D om rond te lopen.\n• Houdt de rechter muistoets ingedrukt en beweeg de muis om rond te kijken.\n* Klik op doeken voor een vergroting en meer informatie.\n* Klik op <b>[Schilderijen]</b>, <b>[Foto's]</b> of <b>[Tentoonstellingen]</b> om andere kunstwerken te kiezen.\n* Klik op <b>[Omgeving]</b> om een andere locatie te kiezen.\n* Toets <b>[m]</b> om dit menu te openen en sluiten.\n\n<i>Het downloaden van een nieuwe selectie kan enige tijd duren. Het is niet mogelijk een nieuwe selectie te maken voordat de download gereed is.</i>\n\nklik op <b>[OK]</b> om te beginnen.\n\nDecember 2014\nJan Modelman\n\nvirtualgallery.example\nwww.opencultuurdata.nl",
        "\n<b><color=#3d7bb8>NAVIGATION</color></b>\n\n• Use the cursor keys (↑←↓→) or W,A,S,D to walk around.\n• Press and hold the right mouse button and move the mouse to look around.\n* Click on canvases to zoom in and get more information.\n* Click <b>[Paintings]</b>, <b>[Photos]</b> or <b>[Exhibitions]</b> to select artworks.\n* Click <b>[Location]</b> to change the surroundings.\n* Type <b>[m]</b> to open and close this menu.\n\n<i>Downloading a new selection can take some time. It is not possible to change a selection while a download is in progress.</i>\n\nClick <b>[OK]</b> to start.\n\nDecember 2014\nJan Modelman\n\nvirtualgallery.example\nwww.opencultuurdata.nl"
    };

    private string[] wachtTekst = { "Probeer het zo opnieuw.\nDownload is bezig.", "Try again in a moment.\nDownload in progress." };
    private string[] openTekst = { "Tentoonstelling geopend", "Exhibition opened." };
    /// <summary>
    /// Order differs from the menus: index 2 is the location button and index 3 exhibitions; OnGUI
    /// maps 0, 1, 2, 3 to menu 3, 4, 6, 7.
    /// </summary>
    private string[][] knopTekst = {
        new string[] { "Schilderijen", "Foto's", "Omgeving", "Tentoonstellingen" },
        new string[] { "Paintings", "Photos", "Location", "Exhibitions" }
    };

    /// <summary>
    /// Each wall is {x, z, length, yaw in degrees}. Walls at 0 or 180 degrees run along X starting
    /// at x; walls at 90 or 270 run along Z starting at z. Start replaces this table in levels 1
    /// and 2.
    /// </summary>
    public float[][] muren = {
        new float[]{-14f, 3.99f, 10.5f, 180f},
        new float[]{-2.2f, 4.49f, 4.4f, 180f},
        new float[]{3.5f, 3.99f, 10.5f, 180f},
        new float[]{13.99f, -4f, 8f, 270f},
        new float[]{-14f, -3.99f, 10.5f, 0f},
        new float[]{-2.2f, -3.19f, 5.21f, 0f},
        new float[]{3.5f, -3.99f, 10.5f, 0f},
        new float[]{-13.99f, -4f, 8f, 90f}
    };
	
	/// <summary>
	/// Free length left on each wall, parallel to muren; Ophangen resets it from the wall lengths
	/// before every hanging.
	/// </summary>
	public float[] muurRuimte = {10.5f, 4.4f, 10.5f, 8f, 10.5f, 5.2f, 10.5f, 8f};
    /// <summary>
    /// 0 Dutch, 1 English; indexes every two-language text array.
    /// </summary>
    public int taal = 1;
    public Vector2 scrollViewVector = Vector2.zero;
    /// <summary>
    /// Pixel size of the zoomed picture, set by ToonWerk and used by OnGUI in menu 2.
    /// </summary>
    public int ZoomX = 100;
    public int ZoomY = 100;

    /// <summary>
    /// Works at or above this height in metres are not hung; kantel is the tilt about X and
    /// tussenRuimte the gap in metres next to each work.
    /// </summary>
    public float maxHoogte = 6f;
    public float kantel = 0.0f;
    public float tussenRuimte = 0.5f;

    public Transform OVRCameraController;
    /// <summary>
    /// Each download waits for the previous one and each result is split before the next call
    /// overwrites downloadData. After the lists, the wall layout is chosen per level and the
    /// initial selection is hung; kunstenaar starts at 100, which is the first exhibition.
    /// </summary>
    public IEnumerator Start()
    {
        // In VR the desktop menu is hidden and the VR main menu is drawn with item 0 highlighted.
        if (VRmode)
        {
            webmuseum.menu = 0;
            toonMenu(0);
        }

        yield return StartCoroutine(GetWWWData(domeinURL + "datasets.php"));
        datasets = downloadData.Split('|');

        yield return StartCoroutine(GetWWWData(domeinURL + "schilderijen.php"));
        string[] tempSchilderijen = downloadData.Split('|');

        yield return StartCoroutine(GetWWWData(domeinURL + "foto_themas.php"));
        string[] tempFotos = downloadData.Split('|');

        yield return StartCoroutine(GetWWWData(domeinURL + "tentoonstellingen.php"));

        string[] tempTentoonstellingen = downloadData.Split('|');

        // Name lists arrive as alternating Dutch and English entries: "A|B|C|D" gives Dutch [A, C]
        // and English [B, D].
        Array schilderN = new Array();
        Array schilderE = new Array();
        for (int i = 0; i < tempSchilderijen.Length; i += 2)
        {
            schilderN.Push(tempSchilderijen[i]);
            schilderE.Push(tempSchilderijen[i + 1]);
        }

        schilderijen.Push(schilderN, schilderE);
        Array fotoN = new Array();
        Array fotoE = new Array();
        for (int i = 0; i < tempFotos.Length; i += 2)
        {
            fotoN.Push(tempFotos[i]);
            fotoE.Push(tempFotos[i + 1]);
        }

        fotos.Push(fotoN, fotoE);
        Array tentN = new Array();
        Array tentE = new Array();
        for (int i = 0; i < tempTentoonstellingen.Length; i += 2)
        {
            tentN.Push(tempTentoonstellingen[i]);
            tentE.Push(tempTentoonstellingen[i + 1]);
        }

        tentoonstellingen.Push(tentN, tentE);

        // Level 1 uses three long walls, a slight tilt, a lower height limit and smaller gaps.
        if (Application.loadedLevel == 1)
        {
            muren = new float[][] {
                new float[] {-10f, 1.75f, 18f, 180f},
                new float[] {-10f, -1.75f, 18f, 0f},
                new float[] {-9.95f, -1.75f, 3.6f, 90f}
            };
            muurRuimte = new float[] {18f, 18f, 3.6f};
            kantel = -1.5f;
            maxHoogte = 2f;
            tussenRuimte = 0.35f;
        }

        // Level 2 uses five walls and a lower height limit.
        if (Application.loadedLevel == 2)
        {
            muren = new float[][] {
                new float[] {-6f, 5.99f, 5.5f, 180f},
                new float[] {0.5f, 5.99f, 5.5f, 180f},
                new float[] {5.99f, -6f, 12f, 270f},
                new float[] {-6f, -5.99f, 12f, 0f},
                new float[] {-5.99f, -6f, 12f , 90f}
            };
            muurRuimte = new float[] {5.5f, 5.5f, 12f, 12f, 12f};
            maxHoogte = 2f;
        }

        // Not awaited: Start ends while the works are hung one by one.
        StartCoroutine(Ophangen(kunstenaar));
    }

    /// <summary>
    /// Decodes the selection number: 23 loads fotos.php?z=3 at height 1.4, 105 loads
    /// werken.php?z=5, and 7 loads data.php?z=7, both of those at height 1.5. The works are then
    /// placed wall by wall in download order, each waiting for its own image.
    /// </summary>
    public IEnumerator Ophangen(object welke)
    {
        // Dit 'coroutine' wordt aangeroepen nadat downloadgegevens beschikbaar zijn.

        downLoad = true;
        int a;
        // Every wall starts empty for the new selection.
        for (a = 0; a < muurRuimte.Length; a++)
            muurRuimte[a] = muren[a][2];
        // hoogte van de kunstwerken vanaf de grond

        float aanHeffing = 1.5f;
        string invoer = string.Empty;
        // Kept so ToonWerk can find the selection name for its caption.
        kunstenaar = System.Convert.ToInt32(welke);
        if (System.Convert.ToInt32(welke) >= 100)
        {
            yield return StartCoroutine(GetWWWData(domeinURL + "werken.php?z=" + (System.Convert.ToInt32(welke) - 100).ToString()));
            invoer = downloadData;
            aanHeffing = 1.5f;
        }
        else
        {
            if (System.Convert.ToInt32(welke) >= 20)
            {
                yield return StartCoroutine(GetWWWData(domeinURL + "fotos.php?z=" + (System.Convert.ToInt32(welke) - 20).ToString()));
                invoer = downloadData;
                aanHeffing = 1.4f;
            }
            else {
                yield return StartCoroutine(GetWWWData(domeinURL + "data.php?z=" + welke));
                invoer = downloadData;
                aanHeffing = 1.5f;
            }
        }

        // Level 1 sets an absolute height of 0.1; level 2 lowers the default, giving 1.0 for
        // paintings and exhibitions and 0.9 for photos.
        if (Application.loadedLevel == 1)
            aanHeffing = 0.1f;

        if (Application.loadedLevel == 2)
            aanHeffing -= 0.5f;
        // Ophangen van de kunstwerken
        werken = invoer.Split('|');
        // Integer division, so trailing entries that do not fill a whole work are ignored.
        int aantal = werken.length / velden;
        float positieX;
        float positieZ;
        string aSoort = "1";
        float offsetX = 13.95f;
        float offsetZ = 3.95f;
        int hoek = 180;
        float werkBreedte = 1f;
        float werkHoogte = 1f;
        float maxHout = 1.5f;
        float maxLimit = 60f;
        int muurSelectie = 0;
        int muurTeller = 0;
        string lijstTeken = "1";

        for (a = 0; a < aantal; a++)
        {
            // plaats werk 'a' aan de beurt. velden is het aantal items rechtstreeks voor het instellingsnummer

            int aan = a * velden;
            // Centimetres with a comma or dot are parsed invariantly and converted to metres:
            // "72,5" becomes 0.725.
            werkHoogte = (float)Convert.ToDouble(((string)werken[aan + 3]).Replace(",", "."), CultureInfo.InvariantCulture)/100f;
            werkBreedte = (float)Convert.ToDouble(((string)werken[aan + 4]).Replace(",", "."), CultureInfo.InvariantCulture)/100f;

            // The canvas name still uses a + 1, so a skipped work leaves a gap in the names and
            // every name keeps pointing at its own fields in werken.
            if (werkHoogte >= maxHoogte)
            {
                // verkeerde afmetingen -> niet ophangen
                continue;
            }
            // bepaal de muurnummer

            muurTeller = 0;
            // Starting at the last wall used, move on until a wall has room for the width plus a
            // gap on both sides, wrapping after the last wall. If every wall was tried, the rest
            // of the selection is not hung. Example: width 1.0 with gaps of 0.5 needs 2.0 free.
            while (muurRuimte[muurSelectie] < (werkBreedte + tussenRuimte * 2f) && (muurTeller < muurRuimte.Length))
            {
                muurSelectie++;
                if (muurSelectie == muurRuimte.Length)
                    muurSelectie = 0;
                muurTeller++;
            }
            if (muurTeller == muurRuimte.Length)
                break;
            // The position is wall start plus the used length (length minus free space) plus half
            // the width and one gap. On a wall at x = -14 with length 10.5, a 1 m work lands at
            // -13.0; free space drops to 9.0, and the next 1 m work lands at -11.5, leaving a 0.5
            // gap between them.
            hoek = (int)muren[muurSelectie][3];
            if ((hoek == 270) || (hoek == 90))
            {
                offsetX = muren[muurSelectie][0];
                offsetZ = muren[muurSelectie][1] + (muren[muurSelectie][2] - muurRuimte[muurSelectie]) + werkBreedte / 2f + tussenRuimte;
            }
            else
            {
                offsetX = muren[muurSelectie][0] + (muren[muurSelectie][2] - muurRuimte[muurSelectie]) + werkBreedte / 2 + tussenRuimte;
                offsetZ = muren[muurSelectie][1];
            }
            positieX = offsetX;
            positieZ = offsetZ;
            // creëer de doeken

            GameObject doek2;
            // Canvases go under alleWerken so Weghalen can find them; the MeshCollider is what the
            // click or gaze component relies on.
            doek2 = (GameObject)Instantiate(doek, new Vector3(positieX, aanHeffing, positieZ), Quaternion.identity);
            doek2.transform.parent = alleWerken.transform;
            doek2.AddComponent("MeshCollider");

            if (VRmode)
            {
                doek2.collider.isTrigger = true;
                doek2.AddComponent("bekeken");
            }
            else
                doek2.AddComponent("klik");
            // 1-based name that ToonWerk and DownloadPagina turn back into an offset of (name - 1)
            // * velden.
            doek2.name = (a + 1).ToString();

            aSoort = (string)werken[aan];
            int soort = System.Convert.ToInt32(werken[aan]);
            // The large image is used when either side exceeds 1.5 m, otherwise the small one; the
            // base URL comes from the work's dataset entry.
            if ((werkBreedte > maxHout) || (werkHoogte > maxHout))
                fotoURL = (string)datasets[(soort - 1) * dataSetVelden + 2] + (string)werken[aan + 6];
            // grote afbeelding web-address

            else
                fotoURL = (string)datasets[(soort - 1) * dataSetVelden + 1] + (string)werken[aan + 5];

            WWW www = new WWW(fotoURL);
            yield return www;
            Texture2D beeld = www.texture;

            // Photos ignore the recorded size and take the texture's aspect, with the longer side
            // 60 cm: an 800 by 600 image gives factor 0.75, so 45 by 60 cm, or 0.45 by 0.6 m.
            if (aSoort == "3")
            {
                float factor = Convert.ToSingle(beeld.height) / Convert.ToSingle(beeld.width);
                if (factor > 1)
                {
                    werken[aan + 3] = maxLimit;
                    werken[aan + 4] = maxLimit / factor;
                }
                    
                else
                {
                    werken[aan + 3] = (maxLimit * factor);
                    werken[aan + 4] = maxLimit;
                }
                werkHoogte = Convert.ToSingle(werken[aan + 3].ToString()) / 100f;
                werkBreedte = Convert.ToSingle(werken[aan + 4].ToString()) / 100f;
            }

            doek2.renderer.material.mainTexture = beeld;
            // The wall's yaw turns the canvas to face the room; X scale is the width and Y scale
            // the height in metres.
            doek2.transform.Rotate(kantel, hoek, 0);
            doek2.transform.localScale = new Vector3(doek2.transform.localScale.x, werkHoogte, doek2.transform.localScale.z);
            doek2.transform.localScale = new Vector3(werkBreedte, doek2.transform.localScale.y, doek2.transform.localScale.z);
            // bepaal de lijstkleur

            lijstTeken = (string)werken[aan + 9];
            if (lijstTeken != "0")
            {
                if (lijstTeken == "1")
                    doek2 = (GameObject)Instantiate(lijst, new Vector3(positieX, aanHeffing, positieZ), Quaternion.identity);
                        // lijstsoort 1

                else if (lijstTeken == "2")
                    doek2 = (GameObject)Instantiate(lijst2, new Vector3(positieX, aanHeffing, positieZ), Quaternion.identity);
                // lijstsoort 2

                doek2.transform.parent = alleLijsten.transform;
                doek2.transform.Rotate(kantel, hoek, 0);
                doek2.transform.localScale = new Vector3(doek2.transform.localScale.x, werkHoogte, doek2.transform.localScale.z);
                doek2.transform.localScale = new Vector3(werkBreedte, doek2.transform.localScale.y, doek2.transform.localScale.z);
            }
            // One hammer sound per hung work; the wall loses the width plus one gap, the other gap
            // having been reserved only in the room check.
            geluidBron.PlayOneShot(hamerTik, 1f);
            muurRuimte[muurSelectie] = muurRuimte[muurSelectie] - (werkBreedte + tussenRuimte);
            www.Dispose();
            www = null;
        }

        // Only now can a new selection be started.
        updateStatus(openTekst[taal]);
        downLoad = false;
    }

    /// <summary>
    /// Destroys each canvas's downloaded texture and then the canvas, walking children from last to
    /// first, and then removes every frame.
    /// </summary>
    public void Weghalen()
    {
        // Haal alle kunstwerken weg

        int aantal = alleWerken.transform.childCount - 1;
        for (int a = aantal; a >= 0; a--)
        {
            Destroy(alleWerken.transform.GetChild(a).renderer.material.mainTexture);
            Destroy(alleWerken.transform.GetChild(a).gameObject);
        }
        aantal = alleLijsten.transform.childCount - 1;
        for (int a = aantal; a >= 0; a--)
            Destroy(alleLijsten.transform.GetChild(a).gameObject);
    }

    /// <summary>
    /// The panel is centred; yLen is half the shorter screen side minus 8 and xLen is 1.33 times
    /// that. At 1280 by 720 that gives 352 and about 468, a panel of about 936 by 704 pixels. In VR
    /// the GUI is drawn but disabled.
    /// </summary>
    public void OnGUI()
    {
        if (VRmode)
            GUI.enabled = false;

        int xM = Screen.width / 2;
        int yM = Screen.height / 2;
        int ruimte = 8;
        int yLen = ((Screen.width < Screen.height) ? Screen.width / 2 : Screen.height / 2) - ruimte;
        float xLen = yLen * 1.33f;
        int knopWidth = 120;
        int knopHoogte = 30;

        // Toon huidige downloadstatus rechts bovenaan

        GUI.color = Color.black;
        GUI.Label(new Rect(ruimte + 1, ruimte + 1, Screen.width - 2 * ruimte, knopHoogte), status);
        GUI.color = Color.white;
        GUI.Label(new Rect(ruimte, ruimte, Screen.width - 2 * ruimte, knopHoogte), status);

        // The "?" button toggles between hidden and help; closing restores the ambient light that
        // the zoom view darkens.
        if (GUI.Button(new Rect(Screen.width - knopHoogte - ruimte, ruimte, knopHoogte, knopHoogte), "?"))
        {
            if (menu > 0)
            {
                menu = 0;
                RenderSettings.ambientLight = licht;
            }
            else
            {
                menu = 1;
            }
        }

        if (menu > 0)
        {
            // Keuzemenu

            if (menu != 2)
            {
                GUI.Box(new Rect(xM - xLen, yM - yLen, xLen * 2, yLen * 2), "");

                if (GUI.Button(new Rect(xM + xLen - knopWidth - ruimte, yM - yLen + ruimte, knopWidth, knopHoogte), VlagNL))
                {
                    taal = 0;
                }

                if (GUI.Button(new Rect(xM + xLen - knopWidth - ruimte, yM - yLen + knopHoogte + ruimte * 2, knopWidth, knopHoogte), VlagUK))
                {
                    taal = 1;
                }

                if (GUI.Button(new Rect(xM + xLen - knopWidth - ruimte, yM - ruimte - 2 * knopHoogte, knopWidth, knopHoogte), new GUIContent(knopTekst[taal][0])))
                {
                    menu = 3;
                }

                if (GUI.Button(new Rect(xM + xLen - knopWidth - ruimte, yM - knopHoogte, knopWidth, knopHoogte), new GUIContent(knopTekst[taal][1])))
                {
                    menu = 4;
                }

                if (GUI.Button(new Rect(xM + xLen - knopWidth - ruimte, yM + ruimte * 2 + knopHoogte, knopWidth, knopHoogte), new GUIContent(knopTekst[taal][2])))
                {
                    menu = 6;
                }

                if (GUI.Button(new Rect(xM + xLen - knopWidth - ruimte, yM + ruimte, knopWidth, knopHoogte), new GUIContent(knopTekst[taal][3])))
                {
                    menu = 7;
                }

                if (GUI.Button(new Rect(xM + xLen - knopWidth - ruimte, yM + yLen - 2 * knopHoogte - 2 * ruimte, knopWidth, knopHoogte), new GUIContent("Help")))
                {
                    menu = 1;
                }

                if (GUI.Button(new Rect(xM + xLen - knopWidth - ruimte, yM + yLen - knopHoogte - ruimte, knopWidth, knopHoogte), new GUIContent(" OK", Sluiten)))
                {
                    menu = 0;
                    RenderSettings.ambientLight = licht;
                }
            }

            // Help text scrolls in the area left of the button column; the environment name comes
            // from the loaded level index.
            if (menu == 1)
            {
                GUILayout.BeginArea(new Rect(xM + ruimte - xLen, yM + ruimte - yLen, xLen * 2 - (3 * ruimte) - knopWidth, yLen * 2 - (ruimte * 2)));
                scrollViewVector = GUILayout.BeginScrollView(scrollViewVector);

                GUI.color = Color.white;
                GUILayout.Label("<b><size=18>virtualgallery<color=grey>.example</color></size></b>\n");
                GUILayout.Label(menuLogo, GUILayout.Width(512), GUILayout.Height(64));
                GUILayout.Label(kopTekst[taal]);
                GUILayout.Label("<b><color=#3d7bb8>" + knopTekst[taal][2].ToUpper() + "</color></b>\n\n" + omgevingen[Application.loadedLevel] + "\n");
                GUILayout.Label(legenda);
                GUILayout.Label(menuTekst[taal]);

                GUILayout.EndScrollView();
                GUILayout.EndArea();
            }
            else if (menu == 2)
            {
                RenderSettings.ambientLight = donker;

                updateStatus("");
                GUI.DrawTexture(new Rect((Screen.width - ZoomX) / 2, (Screen.height - ZoomY) / 2, ZoomX, ZoomY), afbeelding);
                GUI.color = Color.black;
                GUI.Label(new Rect(ruimte + 1, ruimte + 1, Screen.width - 2 * ruimte, Screen.height / 2), titel);
                GUI.color = Color.white;
                GUI.Label(new Rect(ruimte, ruimte, Screen.width - 2 * ruimte, Screen.height / 2), titel);

                if (GUI.Button(new Rect(xM - knopWidth / 2, yM + yLen - knopHoogte, knopWidth, knopHoogte), new GUIContent(" OK", Sluiten)))
                {
                    menu = 0;
                    RenderSettings.ambientLight = licht;
                }
            }
            else if ((menu == 3) || (menu == 4) || (menu == 6) || (menu == 7))
            {
                bool invus = true;
                int invX = 0;

                if (menu == 3)
                {
                    // Schilderijen

                    GUI.Label(new Rect(xM + ruimte - xLen, yM + ruimte - yLen, xLen * 2 - (3 * ruimte) - knopWidth, yLen * 2 - (ruimte * 2)), "<b><color=#3d7bb8>" + knopTekst[taal][0].ToUpper() + "</color></b>");
                    for (int a = 0; a < ((Array)schilderijen[taal]).length; a++)
                    {
                        if (invus)
                        {
                            invX = (int)(xM - xLen + ruimte);
                            invus = false;
                        }
                        else
                        {
                            invX = xM - knopWidth / 2;
                            invus = true;
                        }

                        if (GUI.Button(new Rect(invX, knopHoogte + ruimte * (2 + a / 2) + knopHoogte * (a / 2), knopWidth, knopHoogte), (string)((Array)schilderijen[taal])[a]))
                        {
                            // While a download is running the busy notice is shown instead;
                            // otherwise the old works are cleared and the number passed on is a, a
                            // + 20 or a + 100, matching the decoding in Ophangen.
                            if (downLoad) menu = 5; else
                            {
                                menu = 0;
                                Weghalen();
                                StartCoroutine(Ophangen(a));
                            }
                        }
                    }
                }

                if (menu == 4)
                {
                    // Foto's

                    GUI.Label(new Rect(xM + ruimte - xLen, yM + ruimte - yLen, xLen * 2 - (3 * ruimte) - knopWidth, yLen * 2 - (ruimte * 2)), "<b><color=#3d7bb8>" + knopTekst[taal][1].ToUpper() + "</color></b>");
                    for (int a = 0; a < ((Array)fotos[taal]).length; a++)
                    {
                        if (invus)
                        {
                            invX = (int)(xM - xLen + ruimte);
                            invus = false;
                        }
                        else
                        {
                            invX = xM - knopWidth / 2;
                            invus = true;
                        }

                        if (GUI.Button(new Rect(invX, knopHoogte + ruimte * (2 + a / 2) + knopHoogte * (a / 2), knopWidth, knopHoogte), (string)((Array)fotos[taal])[a]))
                        {
                            if (downLoad) menu = 5; else
                            {
                                menu = 0;
                                Weghalen();
                                StartCoroutine(Ophangen(a + 20));
                            }
                        }
                    }
                }

                if (menu == 6)
                {
                    // Omgevingen

                    GUI.Label(new Rect(xM + ruimte - xLen, yM + ruimte - yLen, xLen * 2 - (3 * ruimte) - knopWidth, yLen * 2 - (ruimte * 2)), "<b><color=#3d7bb8>" + knopTekst[taal][2].ToUpper() + "</color></b>");
                    for (int a = 0; a < omgevingen.Length; a++)
                    {
                        if (invus)
                        {
                            invX = (int)(xM - xLen + ruimte);
                            invus = false;
                        }
                        else
                        {
                            invX = xM - knopWidth / 2;
                            invus = true;
                        }

                        if (GUI.Button(new Rect(invX, knopHoogte + ruimte * (2 + a / 2) + knopHoogte * (a / 2), knopWidth, knopHoogte), omgevingen[a]))
                        {
                            if (downLoad) menu = 5; else
                            {
                                menu = 0;
                                // The level index equals the position in omgevingen, which the
                                // help page also relies on to name the current environment.
                                Application.LoadLevel(a);
                            }
                        }
                    }
                }

                if (menu == 7)
                {
                    // Tentoonstellingen

                    GUI.Label(new Rect(xM + ruimte - xLen, yM + ruimte - yLen, xLen * 2 - (3 * ruimte) - knopWidth, yLen * 2 - (ruimte * 2)), "<b><color=#3d7bb8>" + knopTekst[taal][3].ToUpper() + "</color></b>");
                    for (int a = 0; a < ((Array)tentoonstellingen[taal]).length; a++)
                    {
                        if (invus)
                        {
                            invX = (int)(xM - xLen + ruimte);
                            invus = false;
                        }
                        else
                        {
                            invX = xM - knopWidth / 2;
                            invus = true;
                        }

                        if (GUI.Button(new Rect(invX, knopHoogte + ruimte * (2 + a / 2) + knopHoogte * (a / 2), knopWidth, knopHoogte), (string)((Array)tentoonstellingen[taal])[a]))
                        {
                            if (downLoad) menu = 5; else
                            {
                                menu = 0;
                                Weghalen();
                                StartCoroutine(Ophangen(a + 100));
                            }
                        }
                    }
                }
            }
            // Shown after any list click made while downLoad was set.
            if (menu == 5)
                GUI.Label(new Rect(xM + ruimte - xLen, yM + ruimte - yLen, xLen * 2 - (3 * ruimte) - knopWidth, yLen * 2 - (ruimte * 2)), "<b><color=#3d7bb8>DOWNLOAD</color></b>\n\n" + wachtTekst[taal]);
        }
    }

    /// <summary>
    /// Updates the status before and after the download and stores the response text in
    /// downloadData for the caller to split.
    /// </summary>
    public IEnumerator GetWWWData(string url)
    {
        updateStatus("Start download...");
        WWW www = new WWW(url);
        yield return www;				// Wacht tot de download klaar is...

        updateStatus("Download OK");
        downloadData = www.text;
    }

    /// <summary>
    /// werk is the 1-based canvas number. The previous picture is freed unless it is the hourglass,
    /// and the hourglass is shown while the large image loads. The picture is fitted to the screen:
    /// on 1920 by 1080 (factor 0.5625) a 100 by 80 cm work has factor 1.25, giving 864 by 1080; a
    /// 50 by 100 cm work has factor 0.5, giving 1920 by 960.
    /// </summary>
    public IEnumerator ToonWerk(object werk)
    {
        if (afbeelding != zandloper)
            Destroy(afbeelding);
        afbeelding = zandloper;
        int offset = (Convert.ToInt32(werk) - 1) * velden;
        float werkFactor = (float)(Convert.ToDouble(werken[offset + 3].ToString().Replace(",", "."), CultureInfo.InvariantCulture)) / (float)(Convert.ToDouble(werken[offset + 4].ToString().Replace(",", "."), CultureInfo.InvariantCulture));
        float schermFactor = Convert.ToSingle(Screen.height) / Convert.ToSingle(Screen.width);
        if (werkFactor <= schermFactor)
        {
            ZoomX = Screen.width;
            ZoomY = (int)(Screen.width * werkFactor);
        }
        else
        {
            ZoomX = (int)(Screen.height / werkFactor);
            ZoomY = Screen.height;
        }

        // The caption prefix depends on the dataset kind: kind 3 takes the photo name at
        // kunstenaar - 20, kind 4 the exhibition name at kunstenaar - 100, and any other kind the
        // painting name at kunstenaar.
        int instantie = System.Convert.ToInt32(werken[offset]);
        if (instantie == 3)
            titel = knopTekst[taal][1] + ": " + ((Array)fotos[taal])[kunstenaar - 20];
        else
            if (instantie == 4)
            titel = knopTekst[taal][3] + ": " + ((Array)tentoonstellingen[taal])[kunstenaar - 100];
        else
            titel = knopTekst[taal][0] + ": " + ((Array)schilderijen[taal])[kunstenaar];

        // Caption lines are fields 1, 2 and 7, the size in centimetres, and the dataset name.
        titel = titel + "\n\n" + (string)werken[offset + 1] + "\n" + (string)werken[offset + 2] + "\n" + (string)werken[offset + 7] + "\n" + werken[offset + 3].ToString() + " x " + werken[offset + 4].ToString() + " cm.\n" + datasets[(instantie - 1) * dataSetVelden];
        // The zoom view opens at once, showing the hourglass until the download replaces
        // afbeelding.
        menu = 2;
        fotoURL = (string)datasets[(instantie - 1) * dataSetVelden + 2] + (string)werken[offset + 6];
        // grote afbeelding web-address

        WWW www = new WWW(fotoURL);
        yield return www;	// Wacht tot de download klaar is...

        afbeelding = www.texture;
        www.Dispose();
        www = null;
    }

    /// <summary>
    /// Drives the two pages of the VR book found by name, playing the right page's sound on each
    /// call. With 0 the help materials return; otherwise the download materials are set, the left
    /// page gets the work's small image, and the right page gets a texture from a text script
    /// chosen by dataset kind.
    /// </summary>
    public IEnumerator DownloadPagina(object werk)
    {
        GameObject P1 = GameObject.Find("GidsL");
        GameObject P2 = GameObject.Find("GidsR");
        P2.audio.Play();

        if (System.Convert.ToInt32(werk) == 0)
        {
            if (!helpMode)
            {
                helpMode = true;
                P1.renderer.material = HelpPaginaL;
                P2.renderer.material = HelpPaginaR;
            }
        }
        else
        {
            // Materials change only when the mode changes, so moving between works keeps the
            // download pages.
            if (helpMode)
            {
                helpMode = false;
                P1.renderer.material = DownloadPaginaL;
                P2.renderer.material = DownloadPaginaR;
            }
            int offset = (Convert.ToInt32(werk) - 1) * velden;
            int instantie = System.Convert.ToInt32(werken[offset]);
            fotoURL = (string)datasets[(instantie - 1) * dataSetVelden + 1] + (string)werken[offset + 5];
            WWW www = new WWW(fotoURL);
            yield return www;
            P1.renderer.material.mainTexture = www.texture;

            WWW www2;
            if (instantie == 3)
                www2 = new WWW(domeinURL + "fototekst.php?z=" + werken[offset + 8]);
            else if (instantie == 4)
                www2 = new WWW(domeinURL + "catalogus.php?z=" + werken[offset + 8]);
            else
                www2 = new WWW(domeinURL + "tekst.php?z=" + werken[offset + 8]);
            // De tekst

            yield return www2;
            P2.renderer.material.mainTexture = www2.texture;
            Destroy(www.texture);
            www = null;
            Destroy(www2.texture);
            www2 = null;
        }
    }

    /// <summary>
    /// Writes the header for the current VR mode followed by a 1-based numbered list, with the
    /// entry at index selectie in red; with mode 1 and selectie 2 the third line is red. Mode 0
    /// clears the text. selectie must hold a boxed int for the casts.
    /// </summary>
    public void toonMenu(object selectie)
    {
        if (zweefMenuMode == 0)
            zweefTekst = string.Empty;
        if (zweefMenuMode == 1)
        {
            // Hoofdmenu

            zweefTekst = menuKop[taal][0] + "\n\n";
            for (int a = 0; a < menus[taal].Length; a++)
            {
                if (a == (int)selectie)
                    zweefTekst = zweefTekst + "<color=#cc0000ff>" + (a + 1) + ". " + menus[taal][a] + "</color>\n";
                else
                    zweefTekst = zweefTekst + (a + 1) + ". " + menus[taal][a] + "\n";

            }
        }
        else if (zweefMenuMode == 2)
        {
            // Schilderijen

            zweefTekst = menuKop[taal][1] + "\n\n";
            for (int a = 0; a < ((Array)schilderijen[taal]).length; a++)
            {
                if (a == (int)selectie)
                    zweefTekst = zweefTekst + "<color=#cc0000ff>" + (a + 1) + ". " + ((Array)schilderijen[taal])[a] + "</color>\n";
                else
                    zweefTekst = zweefTekst + (a + 1) + ". " + ((Array)schilderijen[taal])[a] + "\n";
            }
        }
        else if (zweefMenuMode == 3)
        {
            // Foto's

            zweefTekst = menuKop[taal][2] + "\n\n";
            for (int a = 0; a < ((Array)fotos[taal]).length; a++)
            {
                if (a == (int)selectie)
                    zweefTekst = zweefTekst + "<color=#cc0000ff>" + (a + 1) + ". " + ((Array)fotos[taal])[a] + "</color>\n";
                else
                    zweefTekst = zweefTekst + (a + 1) + ". " + ((Array)fotos[taal])[a] + "\n";
            }
        }
        else if (zweefMenuMode == 4)
        {
            // Tentoonstellingen

            zweefTekst = menuKop[taal][3] + "\n\n";
            for (int a = 0; a < ((Array)tentoonstellingen[taal]).length; a++)
            {
                if (a == (int)selectie)
                    zweefTekst = zweefTekst + "<color=#cc0000ff>" + (a + 1) + ". " + ((Array)tentoonstellingen[taal])[a] + "</color>\n";
                else
                    zweefTekst = zweefTekst + (a + 1) + ". " + ((Array)tentoonstellingen[taal])[a] + "\n";
            }
        }
        else if (zweefMenuMode == 5)
        {
            // Omgevingen

            zweefTekst = menuKop[taal][4] + "\n\n";
            for (int a = 0; a < omgevingen.Length; a++)
            {
                if (a == (int)selectie)
                    zweefTekst = zweefTekst + "<color=#cc0000ff>" + (a + 1) + ". " + omgevingen[a] + "</color>\n";
                else
                    zweefTekst = zweefTekst + (a + 1) + ". " + omgevingen[a] + "\n";
            }
        }
        else if (zweefMenuMode == 6)
        {
            // Taal

            zweefTekst = menuKop[taal][5] + "\n\n";
            for (int a = 0; a < talen.Length; a++)
            {
                if (a == (int)selectie)
                    zweefTekst = zweefTekst + "<color=#cc0000ff>" + (a + 1) + ". " + talen[a] + "</color>\n";
                else
                    zweefTekst = zweefTekst + (a + 1) + ". " + talen[a] + "\n";
            }
        }
        VRmenu.GetComponent<TextMesh>().text = zweefTekst;
    }

    /// <summary>
    /// In VR the text also goes to the status TextMesh, and its material alpha is reset to fully
    /// opaque.
    /// </summary>
    public void updateStatus(string tekst)
    {
        status = tekst;
        if (VRmode)
        {
            VRstatus.GetComponent<TextMesh>().text = status;
            Color tempColor = VRstatus.GetComponent<TextMesh>().renderer.material.color;
            tempColor.a = 1f;
            VRstatus.GetComponent<TextMesh>().renderer.material.color = tempColor;
        }
    }

    /// <summary>
    /// VR controls: Fire1 selects, Fire2 opens or closes the menu, Fire3 or scrolling down moves to
    /// the next item, scrolling up to the previous one, and Jump recentres the view. On the desktop
    /// only the m key is handled here.
    /// </summary>
    public void Update()
    {
        if (VRmode)
        {
            //Oculus
            if (Input.GetButtonDown("Fire1"))
            {
                if (zweefMenuMode > 0)
                {
                    if (zweefMenuMode == 1)
                    {
                        // Main menu item i opens submenu i + 2: item 0 paintings opens mode 2,
                        // item 4 language opens mode 6.
                        zweefMenuMode = menuSelectie + 2;
                        menuSelectie = 0;
                        toonMenu(0);
                    }
                    else if (zweefMenuMode == 2)
                    {
                        if (downLoad) updateStatus(wachtTekst[taal]);
                        else
                        {
                            // The menu closes before the old works are cleared and the new
                            // selection is hung.
                            zweefMenuMode = 0;
                            toonMenu(0);
                            Weghalen();
                            StartCoroutine(Ophangen(menuSelectie));
                        }
                    }
                    else if (zweefMenuMode == 3)
                    {
                        if (downLoad) updateStatus(wachtTekst[taal]);
                        else
                        {
                            zweefMenuMode = 0;
                            toonMenu(0);
                            Weghalen();
                            StartCoroutine(Ophangen(menuSelectie + 20));
                        }
                    }
                    else if (zweefMenuMode == 4)
                    {
                        if (downLoad) updateStatus(wachtTekst[taal]);
                        else
                        {
                            zweefMenuMode = 0;
                            toonMenu(0);
                            Weghalen();
                            StartCoroutine(Ophangen(menuSelectie + 100));
                        }
                    }
                    else if (zweefMenuMode == 5)
                    {
                        // The environment change goes to the fadeInOut component with the chosen
                        // level index.
                        OVRCameraController.GetComponent<fadeInOut>().levelToLoad = menuSelectie;
                        OVRCameraController.GetComponent<fadeInOut>().changeLevelFade = true;
                    }
                    else if (zweefMenuMode == 6)
                    {
                        // The language index equals the position in talen; the main menu is then
                        // redrawn in that language.
                        taal = menuSelectie;
                        zweefMenuMode = 1;
                        menuSelectie = 0;
                        toonMenu(0);
                    }
                }
                else
                {
                    // With the menu hidden, Fire1 loads the book pages for the viewed work unless
                    // they are already loaded.
                    if ((bekekenKunstwerk != 0) && (gekozenKunstwerk != bekekenKunstwerk))
                    {
                        gekozenKunstwerk = bekekenKunstwerk;
                        StartCoroutine(DownloadPagina(bekekenKunstwerk));
                    }
                }
            }
            if (Input.GetButtonDown("Fire2"))
            {
                // Escape

                if (zweefMenuMode == 0)
                    zweefMenuMode = 1;
                else
                    zweefMenuMode = 0;
                // The selection restarts at the top and the book returns to its help pages.
                menuSelectie = 0;
                toonMenu(menuSelectie);
                StartCoroutine(DownloadPagina(0));
            }
            if ((Input.GetButtonDown("Fire3")) || (Input.GetAxis("Mouse ScrollWheel") < 0))
            {
                // Volgende

                if (zweefMenuMode > 0)
                {
                    // Wraps to the first item past the end: with three environments the selection
                    // goes 2, then 3, then back to 0.
                    menuSelectie++;
                    if (((zweefMenuMode == 1) && (menuSelectie >= menus[taal].Length)) ||
                        ((zweefMenuMode == 2) && (menuSelectie >= ((Array)schilderijen[taal]).length)) ||
                        ((zweefMenuMode == 3) && (menuSelectie >= ((Array)fotos[taal]).length)) ||
                        ((zweefMenuMode == 4) && (menuSelectie >= ((Array)tentoonstellingen[taal]).length)) ||
                        ((zweefMenuMode == 5) && (menuSelectie >= omgevingen.Length)) ||
                        ((zweefMenuMode == 6) && (menuSelectie >= talen.Length)))
                        menuSelectie = 0;
                    toonMenu(menuSelectie);
                }
            }
            if ((Input.GetAxis("Mouse ScrollWheel") > 0) && (zweefMenuMode > 0))
            {
                // Vorige

                menuSelectie--;
                // Below 0 the selection wraps to the last item of the current list.
                if (menuSelectie < 0)
                {
                    if (zweefMenuMode == 1)
                        menuSelectie = menus[taal].Length - 1;
                    if (zweefMenuMode == 2)
                        menuSelectie = ((Array)schilderijen[taal]).length - 1;
                    if (zweefMenuMode == 3)
                        menuSelectie = ((Array)fotos[taal]).length - 1;
                    if (zweefMenuMode == 4)
                        menuSelectie = ((Array)tentoonstellingen[taal]).length - 1;
                    if (zweefMenuMode == 5)
                        menuSelectie = omgevingen.Length - 1;
                    if (zweefMenuMode == 6)
                        menuSelectie = talen.Length - 1;
                }
                toonMenu(menuSelectie);
            }
            if (Input.GetButtonDown("Jump"))
            {
                // Middelste toets

                OVRCameraController.GetComponent<OVRManager>().display.RecenterPose();
            }
        }
        else
        {
            // Windows

            if (Input.GetKeyDown("m"))
            {
                // Closing also restores the normal ambient light.
                if (menu == 0)
                    menu = 1;
                else
                {
                    menu = 0;
                    RenderSettings.ambientLight = licht;
                }
            }
        }
    }
}
