/*
 * Builds a virtual gallery by first creating a fixed pool of inactive canvases and frames, then
 * running a coroutine that downloads a '|'-separated list of works. For each work it finds a wall
 * with enough free length, loads the image and places and activates pooled objects there. The
 * static fields menu, status and werken are shared with the mouse handler on each canvas: clicking
 * a canvas while menu is 0 runs ToonWerk, which shows an enlarged image with a caption. OnGUI runs
 * a small menu state machine for choosing the language, picking a new selection (Weghalen clears
 * the walls before Ophangen hangs again) or quitting. downLoad blocks a new selection while
 * hanging is still in progress.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class museum : MonoBehaviour
{
    public GameObject CanvasPrefab;

    /// <summary>
    /// Pool size, set to 51 in the constructor, where it also sizes the three pool arrays; changing
    /// it later does not resize them.
    /// </summary>
    public int maximum;

    /// <summary>
    /// Canvas per work slot; Start adds a BoxCollider and a PaintingMouseHandler to each, and
    /// Ophangen names the canvas in slot n "n+1".
    /// </summary>
    private GameObject[] alleTextures;

    /// <summary>
    /// Frames used for works of source type 1 and 2; alleLijsten2 holds the frames used for type 3
    /// (photos).
    /// </summary>
    private GameObject[] alleLijsten;

    private GameObject[] alleLijsten2;

    /// <summary>
    /// Menu state: 0 closed (canvas clicks allowed), 1 welcome text, 2 enlarged work, 3 painting
    /// choices, 4 photo choices, 5 wait message, 6 quit question.
    /// </summary>
    [NonSerialized]
    public static int menu = 1;

    [NonSerialized]
    public static string status = "Initialiseren...";

    /// <summary>
    /// Flat list with velden (8) fields per work: 0 source type (1, 2 or 3), 1, 2 and 7 caption
    /// lines, 3 height and 4 width in cm, 5 small image URL or id, 6 large image URL or id.
    /// </summary>
    [NonSerialized]
    public static UnityScript.Lang.Array werken = new UnityScript.Lang.Array();

    public GameObject lijst;

    public GameObject lijst2;

    public Color licht;

    public Color donker;

    public Color kleur;

    /// <summary>
    /// True while Ophangen is running; OnGUI then answers a new selection with the wait message
    /// instead of starting another hanging.
    /// </summary>
    public bool downLoad;

    /// <summary>
    /// Image shown in menu state 2; set to zandloper while the large version is still downloading.
    /// </summary>
    public Texture2D afbeelding;

    public Texture2D zandloper;

    public Texture2D menuLogo;

    public AudioClip hamerTik;

    public AudioSource geluidBron;

    public string fotoURL;

    public Texture2D Sluiten;

    public Texture2D VlagUK;

    public Texture2D VlagNL;

    public string domeinURL;

    public string adamURL;

    public string adamURL2;

    /// <summary>
    /// Text of the most recent GetWWWData download; only valid once the caller has yielded on that
    /// coroutine.
    /// </summary>
    private string downloadData;

    private int velden;

    public string titel;

    private string[] kunstenaars;

    private string[] fotos;

    /// <summary>
    /// Current selection: 0 to 7 indexes kunstenaars, 10 and higher means fotos[kunstenaar - 10];
    /// ToonWerk uses it for the caption heading.
    /// </summary>
    public int kunstenaar;

    public string[] dataSets;

    private string[] menuTekst;

    private string[] wachtTekst;

    private string[] openTekst;

    private string[][] knopTekst;

    /// <summary>
    /// Per wall: start x, start z, length and y rotation in degrees. Walls 3 and 7 (rotation 270
    /// and 90) run along z, all the others along x.
    /// </summary>
    public float[][] muren;

    /// <summary>
    /// Free length left on each wall; Ophangen resets each entry to the wall length before hanging.
    /// </summary>
    public float[] muurRuimte;

    /// <summary>
    /// Language index for all text arrays: 0 Dutch, 1 English.
    /// </summary>
    public int taal;

    public Vector2 scrollViewVector;

    /// <summary>
    /// Pixel size of the enlarged image, computed by ToonWerk so the work fits the screen at its
    /// own aspect ratio.
    /// </summary>
    public int ZoomX;

    public int ZoomY;

    public museum()
    {
        maximum = 51;
        alleTextures = new GameObject[maximum];
        alleLijsten = new GameObject[maximum];
        alleLijsten2 = new GameObject[maximum];
        licht = new Color(0.4f, 0.4f, 0.4f, 1f);
        donker = new Color(0.01f, 0.01f, 0.01f, 1f);
        kleur = new Color(0f, 0.5f, 1f, 1f);
        fotoURL = string.Empty;
        domeinURL = "http://www.virtueel-museum.example/";
        adamURL = "http://amasp.adlibhosting.com/wwwopacx_images/wwwopac.ashx?command=getcontent&server=images&width=300&height=300&value=";
        adamURL2 = "http://amasp.adlibhosting.com/wwwopacx_images/wwwopac.ashx?command=getcontent&server=images&width=600&height=600&value=";
        velden = 8;
        titel = "Titel";
        kunstenaars = new string[] {
            "Breitner",
            "Rembrandt",
            "Israels",
            "Bol",
            "Bijbel",
            "Naakt",
            "Vermeer",
            "Steen"
        };
        fotos = new string[] {
            "Suriname",
            "Oorlog",
            "Rotterdam",
            "Actrice",
            "Acteur",
            "Protest",
            "Rellen",
            "Koningin"
        };
        // Start hangs this selection first, painting set index 3.
        kunstenaar = 3;
        dataSets = new string[] {
            "Rijksmuseum Amsterdam",
            "Amsterdam Museum",
            "Nationaal Archief Den Haag"
        };
        menuTekst = new string[] {
            "Welkom in het Virtuele Museum. Deze demo maakt gebruik van de collecties van het Rijksmuseum, Museum Amsterdam en het Nationaal Archief.\n\n* Beweeg de joysticks op het scherm om rond te lopen en te kijken.\n* Raak doeken aan voor meer informatie.\n* Klik op [Schilderijen] of [Foto's] om een andere tentoonstelling te kiezen.\n\nHet downloaden van een nieuwe selectie kan enige tijd duren.\n\nDruk op [OK] om te beginnen.\n\n(C) 2014 Karel Janssen\nVoorbeeld Webdiensten",
            "Welcome to the Virtual Museum. This demo uses the collections of the Rijksmuseum, Amsterdam Museum and the National Archive.\n\n* Move the on-screen joysticks to move and look around.\n* Touch the canvasses for more information.\n* Click [Paintings] of [Photos] to change the exhibition.\n\nDownloading a new selection can take some time.\n\nPress [OK] to start.\n\n(C) 2014 Karel Janssen\nVoorbeeld Webdiensten"
        };
        wachtTekst = new string[] {
            "Sorry, download is bezig.\n\nWacht tot alle werken aan de muur hangen alvorens een nieuwe selectie te maken.",
            "Sorry, download in progress.\n\nWait until all artworks are placed, before choosing another selection."
        };
        openTekst = new string[] { "Tentoonstelling geopend!", "Exhibition opened!" };
        knopTekst = new string[][] {
            new string[] { "Schilderijen", "Foto's" },
            new string[] { "Paintings", "Photos" }
        };
        muren = new float[][] {
            new float[] { -14f, 3.99f, 10.5f, 180f },
            new float[] { -2.2f, 3.99f, 4.4f, 180f },
            new float[] { 3.5f, 3.99f, 10.5f, 180f },
            new float[] { 13.99f, -4f, 8f, 270f },
            new float[] { -14f, -3.99f, 10.5f, 0f },
            new float[] { -2.2f, -3.19f, 5.21f, 0f },
            new float[] { 3.5f, -3.99f, 10.5f, 0f },
            new float[] { -13.99f, -4f, 8f, 90f }
        };
        muurRuimte = new float[] { 10.5f, 4.4f, 10.5f, 8f, 10.5f, 5.2f, 10.5f, 8f };
        scrollViewVector = Vector2.zero;
        ZoomX = 100;
        ZoomY = 100;
    }

    public void Start()
    {
        status = "Doeken en lijsten voorbereiden...";
        // The pool is built only here; Weghalen just deactivates objects, so every later selection
        // reuses these same instances.
        for (int a = 0; a < maximum; a++)
        {
            alleTextures[a] = Instantiate(CanvasPrefab) as GameObject;
            alleTextures[a].SetActive(false);
            alleTextures[a].AddComponent("BoxCollider");
            alleTextures[a].AddComponent("PaintingMouseHandler");
            alleLijsten[a] = Instantiate(lijst) as GameObject;
            alleLijsten[a].SetActive(false);
            alleLijsten2[a] = Instantiate(lijst2) as GameObject;
            alleLijsten2[a].SetActive(false);
        }
        StartCoroutine_Auto(Ophangen(kunstenaar));
    }

    /// <summary>
    /// startIndex is a boxed int: values of 10 and above select photo set startIndex - 10 from one
    /// source, lower values concatenate two painting lists.
    /// </summary>
    public IEnumerator Ophangen(object startIndex)
    {
        downLoad = true;
        // Restore every wall to its full length so works from an earlier selection no longer take
        // up space.
        for (int index = 0; index < muurRuimte.Length; index++)
            muurRuimte[index] = muren[index][2];
        float ingesteldAfstand = 0.5f;
        float hoogte = 1.5f;
        string downloadResult = string.Empty;
        kunstenaar = RuntimeServices.UnboxInt32(startIndex);
        // GetWWWData stores its result in downloadData, so each call is yielded on before that
        // field is read.
        if (Convert.ToInt32(startIndex) >= 10)
        {
            yield return StartCoroutine_Auto(GetWWWData(domeinURL + "museum/d_na3.php?q=" + (Convert.ToInt32(startIndex) - 10) + "&collection=Beeldbank+Nationaal+Archief"));
            downloadResult = downloadData;
            // Photos hang slightly lower than paintings (1.4 instead of 1.5).
            hoogte = 1.4f;
        }
        else
        {
            hoogte = 1.5f;
            yield return StartCoroutine_Auto(GetWWWData(domeinURL + "museum/d_rijks.php?z=" + startIndex));
            downloadResult = downloadData;
            yield return StartCoroutine_Auto(GetWWWData(domeinURL + "museum/d_adam.php?z=" + startIndex));
            // The two painting downloads are appended directly, so the second list continues in
            // the same '|'-separated field sequence.
            downloadResult += downloadData;
        }
        werken = new UnityScript.Lang.Array(downloadResult.Split(new char[] { '|' }));
        // Integer division drops incomplete trailing records; for example 41 fields give 5 works.
        int aantalWerken = werken.length / velden;
        float x = 13.95f;
        float z = 3.95f;
        string tekstInstantie = "1";
        float px = -x;
        float pz = z;
        int draaiing = 0;
        int draaiing2 = 180;
        float hoogteWerk = 1f;
        float breedteWerk = 1f;
        float werkFactor = 1f;
        float schermFactor = 60f;
        int muurTeller = 0;
        int teller = 0;
        int teller2 = 0;
        while (teller <= aantalWerken - 1)
        {
            int basis = teller * velden;
            hoogteWerk = UnityBuiltins.parseFloat(werken[basis + 3].ToString().Replace(",", ".")) / 100f;
            breedteWerk = UnityBuiltins.parseFloat(werken[basis + 4].ToString().Replace(",", ".")) / 100f;
            // Starting at the current wall, step round-robin until a wall has room for the width
            // plus a 0.5 margin on each side; teller2 counts the walls tried. A work 1.2 wide
            // needs 2.2 free.
            for (teller2 = 0; !(muurRuimte[muurTeller] >= breedteWerk + ingesteldAfstand * 2) && teller2 < muurRuimte.Length; )
            {
                muurTeller += 1;
                if (muurTeller == muurRuimte.Length)
                    muurTeller = 0;
                teller2 += 1;
            }
            print("HM: " + muurTeller + " MT: " + teller2);
            // When no wall fits, the loop breaks and the remaining works are not hung.
            if (teller2 < muurRuimte.Length)
            {
                // Position = wall start + length already used + half the width + margin. Example:
                // wall 0 starts at x -14, fully free; a 1.2 wide work lands at -14 + 0 + 0.6 + 0.5
                // = -12.9, leaving 10.5 - 1.7 = 8.8 free. The next work 1.0 wide lands at -14 +
                // 1.7 + 0.5 + 0.5 = -11.3.
                if (muurTeller == 3 || muurTeller == 7)
                {
                    px = muren[muurTeller][0];
                    pz = muren[muurTeller][1] + (muren[muurTeller][2] - muurRuimte[muurTeller]) + breedteWerk / 2 + ingesteldAfstand;
                }
                else
                {
                    px = muren[muurTeller][0] + (muren[muurTeller][2] - muurRuimte[muurTeller]) + breedteWerk / 2 + ingesteldAfstand;
                    pz = muren[muurTeller][1];
                }
                draaiing2 = (int)muren[muurTeller][3];
                alleTextures[teller].transform.position = new Vector3(px, hoogte, pz);
                alleTextures[teller].transform.rotation = Quaternion.identity;
                // The 1-based name is what PaintingMouseHandler parses back and ToonWerk turns
                // into an offset into werken.
                alleTextures[teller].name = (teller + 1).ToString();
                tekstInstantie = werken[basis].ToString();
                // Types 1 and 3 carry a full image URL in field 5; type 2 carries an id that is
                // appended to the 300-pixel URL in adamURL.
                if (tekstInstantie == "1" || tekstInstantie == "3")
                    fotoURL = werken[basis + 5].ToString();
                if (tekstInstantie == "2")
                    fotoURL = adamURL + werken[basis + 5].ToString();
                WWW photoRequest = new WWW(fotoURL);
                // The coroutine waits here for each image, so works appear one by one.
                yield return photoRequest;
                Texture2D beeld = photoRequest.textureNonReadable;
                photoRequest.Dispose();
                // For photos the listed size is replaced by one derived from the image pixels, 60
                // cm on the longer side. Example: a 400 by 300 image gives factor 0.75, height 45
                // and width 60, scale 0.45 by 0.6. The new values are written into werken, so
                // ToonWerk shows them too.
                if (tekstInstantie == "3")
                {
                    werkFactor = UnityBuiltins.parseFloat(beeld.height) / UnityBuiltins.parseFloat(beeld.width);
                    if (werkFactor <= 1)
                    {
                        werken[basis + 3] = schermFactor * werkFactor;
                        werken[basis + 4] = schermFactor;
                    }
                    else
                    {
                        werken[basis + 3] = schermFactor;
                        werken[basis + 4] = schermFactor / werkFactor;
                    }
                    hoogteWerk = UnityBuiltins.parseFloat(werken[basis + 3].ToString()) / 100f;
                    breedteWerk = UnityBuiltins.parseFloat(werken[basis + 4].ToString()) / 100f;
                }
                alleTextures[teller].renderer.material.mainTexture = beeld;
                // Rotation is reset to identity first, so Rotate applies the wall's yaw from
                // scratch; draaiing stays 0.
                alleTextures[teller].transform.Rotate(draaiing, draaiing2, 0);
                // localScale is a struct copy, so each axis is changed on the copy and assigned
                // back.
                Vector3 schaal = alleTextures[teller].transform.localScale;
                schaal.y = hoogteWerk;
                alleTextures[teller].transform.localScale = schaal;
                schaal = alleTextures[teller].transform.localScale;
                schaal.x = breedteWerk;
                alleTextures[teller].transform.localScale = schaal;
                alleTextures[teller].SetActive(true);
                // Photos get the second frame prefab; the frame is scaled to the same size as the
                // canvas.
                if (tekstInstantie == "3")
                {
                    alleLijsten2[teller].transform.position = new Vector3(px, hoogte, pz);
                    alleLijsten2[teller].transform.rotation = Quaternion.identity;
                    alleLijsten2[teller].transform.Rotate(draaiing, draaiing2, 0);
                    schaal = alleLijsten2[teller].transform.localScale;
                    schaal.y = hoogteWerk;
                    alleLijsten2[teller].transform.localScale = schaal;
                    schaal = alleLijsten2[teller].transform.localScale;
                    schaal.x = breedteWerk;
                    alleLijsten2[teller].transform.localScale = schaal;
                    alleLijsten2[teller].SetActive(true);
                }
                else
                {
                    alleLijsten[teller].transform.position = new Vector3(px, hoogte, pz);
                    alleLijsten[teller].transform.rotation = Quaternion.identity;
                    alleLijsten[teller].transform.Rotate(draaiing, draaiing2, 0);
                    schaal = alleLijsten[teller].transform.localScale;
                    schaal.y = hoogteWerk;
                    alleLijsten[teller].transform.localScale = schaal;
                    schaal = alleLijsten[teller].transform.localScale;
                    schaal.x = breedteWerk;
                    alleLijsten[teller].transform.localScale = schaal;
                    alleLijsten[teller].SetActive(true);
                }
                geluidBron.PlayOneShot(hamerTik, 0.25f);
                // Only one margin is subtracted besides the width; the next work adds its own
                // leading margin. For a photo this uses the width recomputed from the image.
                muurRuimte[muurTeller] = muurRuimte[muurTeller] - (breedteWerk + ingesteldAfstand);
                teller += 1;
                continue;
            }
            break;
        }
        // Reached both when every work has been placed and when one no longer fitted.
        status = openTekst[taal];
        downLoad = false;
    }

    public void Weghalen()
    {
        // Canvases activated by Ophangen hold a downloaded texture, which is destroyed here
        // together with the canvas's material instance before the pool is hidden.
        for (int a = 0; a < maximum; a++)
        {
            if (alleTextures[a].activeSelf)
                Destroy(alleTextures[a].renderer.material.mainTexture);
            alleTextures[a].SetActive(false);
            Destroy(alleTextures[a].renderer.material);
            alleLijsten[a].SetActive(false);
            alleLijsten2[a].SetActive(false);
        }
    }

    public void OnGUI()
    {
        // Layout is a square centred on the screen with side 2 * size. Example: 800x600 gives xM
        // 400, yM 300, size 292, a 584 by 584 box.
        int xM = Screen.width / 2;
        int yM = Screen.height / 2;
        int offset = 8;
        int size = Mathf.Min(Screen.width, Screen.height) / 2 - offset;
        int buttonWidth = 80;
        int buttonHeight = 30;
        GUI.Label(new Rect(offset, offset, Screen.width - 2 * offset, buttonHeight), status);
        if (GUI.Button(new Rect(Screen.width - buttonWidth - offset, offset, buttonWidth, buttonHeight), "Menu"))
        {
            // The Menu button toggles between closed and the welcome text; closing restores normal
            // lighting that state 2 darkens.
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
        if (menu <= 0)
        {
            return;
        }
        // State 2 shows only the enlarged work, so the box and the side buttons are hidden there.
        if (menu != 2)
            GUI.Box(new Rect(xM - size, yM - size, size * 2, size * 2), string.Empty);
        // Buttons change menu within the same OnGUI pass, so the blocks below already draw the new
        // state.
        if (menu != 2 && GUI.Button(new Rect(xM + size - buttonWidth - offset, yM - buttonHeight, buttonWidth, buttonHeight), new GUIContent(knopTekst[taal][0])))
        {
            menu = 3;
        }
        if (menu != 2 && GUI.Button(new Rect(xM + size - buttonWidth - offset, yM + offset, buttonWidth, buttonHeight), new GUIContent(knopTekst[taal][1])))
        {
            menu = 4;
        }
        if (menu != 2 && GUI.Button(new Rect(xM + size - buttonWidth - offset, yM - size + offset, buttonWidth, buttonHeight), VlagNL))
        {
            taal = 0;
        }
        if (menu != 2 && GUI.Button(new Rect(xM + size - buttonWidth - offset, yM - size + buttonHeight + 2 * offset, buttonWidth, buttonHeight), VlagUK))
        {
            taal = 1;
        }
        if (menu != 2 && GUI.Button(new Rect(xM + size - buttonWidth - offset, yM + size - buttonHeight - offset, buttonWidth, buttonHeight), new GUIContent(" OK", Sluiten)))
        {
            menu = 0;
            RenderSettings.ambientLight = licht;
        }
        if (menu == 1)
        {
            GUILayout.BeginArea(new Rect(xM + offset - size, yM + offset - size, size * 2 - offset * 3 - buttonWidth, size * 2 - offset * 2));
            scrollViewVector = GUILayout.BeginScrollView(scrollViewVector);
            GUILayout.Label(menuLogo, GUILayout.Width(64f), GUILayout.Height(64f));
            GUI.color = Color.white;
            GUILayout.Label(menuTekst[taal]);
            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }
        else if (menu == 2)
        {
            // Darkens the scene and clears the status line while a work is enlarged; the caption
            // is drawn twice, black offset by one pixel, as a shadow under the white text.
            RenderSettings.ambientLight = donker;
            status = string.Empty;
            GUI.DrawTexture(new Rect((Screen.width - ZoomX) / 2, (Screen.height - ZoomY) / 2, ZoomX, ZoomY), afbeelding);
            GUI.color = Color.black;
            GUI.Label(new Rect(offset + 1, offset + 1, Screen.width - 2 * offset, Screen.height / 2), titel);
            GUI.color = Color.white;
            GUI.Label(new Rect(offset, offset, Screen.width - 2 * offset, Screen.height / 2), titel);
            if (GUI.Button(new Rect(xM - buttonWidth / 2, yM + size - buttonHeight, buttonWidth, buttonHeight), new GUIContent(" OK", Sluiten)))
            {
                menu = 0;
                RenderSettings.ambientLight = licht;
            }
        }
        else if (menu == 3 || menu == 4)
        {
            // Two-column grid: invus alternates left and right columns and a / 2 gives the row.
            // Example: a = 3 is in the right column, row 1, y = 8 * 3 + 30 = 54.
            bool invus = true;
            int invX = 0;
            if (menu == 3)
            {
                for (int a = 0; a < kunstenaars.Length; a++)
                {
                    if (invus)
                    {
                        invX = xM - size + offset;
                        invus = false;
                    }
                    else
                    {
                        invX = xM - buttonWidth / 2;
                        invus = true;
                    }
                    if (GUI.Button(new Rect(invX, offset * (2 + a / 2) + buttonHeight * (a / 2), buttonWidth, buttonHeight), kunstenaars[a]))
                    {
                        // While a hanging is in progress, a new choice only shows the wait
                        // message.
                        if (downLoad)
                        {
                            menu = 5;
                        }
                        else
                        {
                            // The walls are cleared before the new hanging starts; painting sets
                            // pass their index, photo sets pass index + 10.
                            menu = 0;
                            Weghalen();
                            StartCoroutine_Auto(Ophangen(a));
                        }
                    }
                }
            }
            if (menu == 4)
            {
                for (int b = 0; b < fotos.Length; b++)
                {
                    if (invus)
                    {
                        invX = xM - size + offset;
                        invus = false;
                    }
                    else
                    {
                        invX = xM - buttonWidth / 2;
                        invus = true;
                    }
                    if (GUI.Button(new Rect(invX, offset * (2 + b / 2) + buttonHeight * (b / 2), buttonWidth, buttonHeight), fotos[b]))
                    {
                        if (downLoad)
                        {
                            menu = 5;
                        }
                        else
                        {
                            menu = 0;
                            Weghalen();
                            StartCoroutine_Auto(Ophangen(b + 10));
                        }
                    }
                }
            }
        }
        if (menu == 5)
            GUI.Label(new Rect(xM + offset - size, yM + offset - size, size * 2 - offset * 3 - buttonWidth, size * 2 - offset * 2), wachtTekst[taal]);
        // State 6 is entered only through Escape in Update.
        if (menu == 6)
        {
            GUI.Label(new Rect(xM - size + offset, yM - size + offset, buttonWidth, buttonHeight), "Exit?");
            if (GUI.Button(new Rect(xM - size + offset, yM + size - offset - buttonHeight, buttonWidth, buttonHeight), "Exit"))
                Application.Quit();
            if (GUI.Button(new Rect(xM - buttonWidth / 2, yM + size - offset - buttonHeight, buttonWidth, buttonHeight), "Cancel"))
                menu = 0;
        }
    }

    /// <summary>
    /// Stores the response text in downloadData and reports progress in status; callers yield on
    /// this coroutine before reading the result.
    /// </summary>
    public IEnumerator GetWWWData(string url)
    {
        status = "Start download...";
        WWW www = new WWW(url);
        yield return www;
        status = "Download OK";
        downloadData = www.text;
    }

    public IEnumerator ToonWerk(object werk)
    {
        // The previous large image is freed unless it is the placeholder, which must remain.
        if (afbeelding != zandloper)
            Destroy(afbeelding);
        afbeelding = zandloper;
        // werk is the 1-based number from the canvas name; for example work 3 starts at offset 16.
        int offset = (Convert.ToInt32(werk) - 1) * velden;
        float werkFactor = UnityBuiltins.parseFloat(werken[offset + 3].ToString().Replace(",", ".")) / UnityBuiltins.parseFloat(werken[offset + 4].ToString().Replace(",", "."));
        float schermFactor = UnityBuiltins.parseFloat(Screen.height) / UnityBuiltins.parseFloat(Screen.width);
        // Compares height/width ratios to fit the image inside the screen. Example: on 800x600
        // (0.75), a 100 by 50 cm work (2.0) is taller, giving 300 by 600; a 50 by 100 cm work
        // (0.5) gives 800 by 400.
        if (!(werkFactor <= schermFactor))
        {
            ZoomX = (int)(Screen.height / werkFactor);
            ZoomY = Screen.height;
        }
        else
        {
            ZoomX = Screen.width;
            ZoomY = (int)(Screen.width * werkFactor);
        }
        int instantie = Convert.ToInt32(werken[offset]);
        // The heading follows the current selection in kunstenaar; photo selections are stored as
        // index + 10.
        if (instantie == 3)
            titel = "Fototentoonstelling " + fotos[kunstenaar - 10];
        else
            titel = "Schilderijententoonstelling " + kunstenaars[kunstenaar];
        // dataSets is indexed by source type minus one.
        titel = titel + "\n\n" + werken[offset + 1].ToString() + "\n" + werken[offset + 2].ToString() + "\n" + werken[offset + 7].ToString() + "\n" + werken[offset + 3].ToString() + " x " + werken[offset + 4].ToString() + " cm.\n" + dataSets[instantie - 1];
        // The view switches to state 2 before the download, so the placeholder shows until the
        // large image arrives.
        menu = 2;
        // The large image comes from field 6; type 2 appends its id to the 600-pixel URL in
        // adamURL2.
        if (instantie == 1)
            fotoURL = werken[offset + 6].ToString();
        else if (instantie == 2)
            fotoURL = adamURL2 + werken[offset + 6].ToString();
        else if (instantie == 3)
            fotoURL = werken[offset + 6].ToString();
        WWW www = new WWW(fotoURL);
        yield return www;
        afbeelding = www.textureNonReadable;
    }

    public void Update()
    {
        // Escape opens the quit question from any state.
        if (Input.GetKeyDown(KeyCode.Escape))
            menu = 6;
    }
}
