// The host's part. Unity would load the scenes and assets made in its editor; here each scene's
// objects, the prefabs and the data assets (placeholder sprites and colours) are built in code, with
// the inspector wiring, and Main plays a short session: home screen, then the makeup salon.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Setup builds the templates and data assets once and registers one builder per scene name with
/// Host. Each builder recreates that scene's objects when it is loaded. Main then drives a session
/// and reads the results back through the same hierarchy paths the builders create.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// BuildSalon creates the face parts under this path and Describe finds them again through it,
    /// so both must use the same string.
    /// </summary>
    public const string HeadPath = "GirlHolder/PrincessFinalMakeUp/AnimationHolder/Legs/Body/Neck/Head";

    /// <summary>
    /// The three data assets are created once and given by reference to every salon. Changes to
    /// their items are therefore seen by later salons and by Main's final check.
    /// </summary>
    public static MakeUpData makeUpData;
    public static GirlsData girlsData;
    public static JewelryData jewelryData;
    public static GameObject mainStonePrefab;
    /// <summary>
    /// Template for scroll items. Child 0 is the Icon image and child 1 the Lock object, and Main
    /// relies on that order when it calls GetChild(0) and GetChild(1).
    /// </summary>
    private static GameObject itemPrefab;
    /// <summary>
    /// Inactive root of every template, kept across scene loads. Because it is inactive, the
    /// templates under it stay out of the running scene.
    /// </summary>
    private static GameObject assets;

    /// <summary>Builds the assets, which last the whole run, and registers the scenes.</summary>
    public static void Setup()
    {
        // It is deactivated before any template is added beneath it, so no template is ever live
        // in a scene.
        assets = new GameObject("Assets");
        assets.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(assets);
        itemPrefab = Obj(assets, "Item");
        itemPrefab.AddComponent<Button>();
        Img(itemPrefab, "Icon", null);
        Obj(itemPrefab, "Lock");
        // MainStone is a direct child of assets like the other templates. BuildDecoration reuses
        // its sprite for the stone it shows.
        mainStonePrefab = Img(assets, "MainStone", new Sprite("Diamond")).gameObject;

        makeUpData = ScriptableObject.CreateInstance<MakeUpData>();
        // unlocked defaults to false, so the third hair stays locked. The end of Main taps that
        // entry (item 2).
        makeUpData.hairs = new List<DressUpItem>
        {
            new DressUpItem { sprite = new Sprite("HairLong"), unlocked = true },
            new DressUpItem { sprite = new Sprite("HairBraid"), unlocked = true },
            new DressUpItem { sprite = new Sprite("HairCurly") },
        };
        // In each colour list the first two entries are unlocked and the last is locked. Item sets
        // alpha to .5 for all of them.
        makeUpData.blushes = new List<MakeUpItem> { Item("Pink", 1f, .6f, .7f, true), Item("Coral", 1f, .5f, .4f, true), Item("Berry", .7f, .1f, .3f, false) };
        makeUpData.eyeShadowColors = new List<MakeUpItem> { Item("Sky", .4f, .6f, 1f, true), Item("Violet", .6f, .3f, .9f, true), Item("Gold", 1f, .8f, .2f, false) };
        makeUpData.lips = new List<MakeUpItem> { Item("Red", 1f, 0f, 0f, true), Item("Rose", 1f, .4f, .5f, true), Item("Plum", .5f, 0f, .3f, false) };
        // Top and Type2 both occur in the list, and the third entry stays locked.
        makeUpData.eyeLashes = new List<EyeLash>
        {
            new EyeLash { sprite = new Sprite("LashesTop"), type = EyeLashType.Top, unlocked = true },
            new EyeLash { sprite = new Sprite("LashesFull"), type = EyeLashType.Type2, unlocked = true },
            new EyeLash { sprite = new Sprite("LashesDrama"), type = EyeLashType.Type2 },
        };
        girlsData = ScriptableObject.CreateInstance<GirlsData>();
        // There are two characters, and the second sets no defaultHair, so that field stays null.
        // Main saves SelectedGirl as 1, which is index 1, this second entry.
        girlsData.characters = new List<GirlsData.Character>
        {
            new GirlsData.Character { eye = new Sprite("EyeGreen"), defaultEyeBrow = new Sprite("BrowBlond"), defaultHair = new Sprite("HairBlond"),
                defaultBlush = new Color(1f, .8f, .8f, .3f), defaultEyeShadow = new Color(.8f, .8f, 1f, .3f),
                defaultEyeLash = new EyeLash { sprite = new Sprite("LashesNatural"), type = EyeLashType.Top } },
            new GirlsData.Character { eye = new Sprite("EyeBrown"), defaultEyeBrow = new Sprite("BrowDark"),
                defaultBlush = new Color(.9f, .6f, .6f, .4f), defaultEyeShadow = new Color(.5f, .4f, .3f, .4f),
                defaultEyeLash = new EyeLash { sprite = new Sprite("LashesLong"), type = EyeLashType.Type2 } },
        };
        jewelryData = ScriptableObject.CreateInstance<JewelryData>();
        // Each piece list has a single entry, so 0 is the only valid saved piece index.
        jewelryData.necklacePrefabs = new List<JewelryData.Piece> { new JewelryData.Piece { piece = JewelryPrefab("Necklace") } };
        jewelryData.tiarasPrefabs = new List<JewelryData.Piece> { new JewelryData.Piece { piece = JewelryPrefab("Tiara") } };
        jewelryData.earringsPrefabs = new List<JewelryData.Piece> { new JewelryData.Piece { piece = JewelryPrefab("Earring") } };
        // Only the earring gets JewelryEarring. secondEarring is never set here, so SecondEarring
        // finds no right earring on this template.
        jewelryData.earringsPrefabs[0].piece.AddComponent<JewelryEarring>();
        // Both lists have two entries, so saved side stone and base colour picks must be 0 or 1.
        jewelryData.sideStones = new List<JewelryData.SideStone> { new JewelryData.SideStone { sideStone = new Sprite("Ruby") }, new JewelryData.SideStone { sideStone = new Sprite("Emerald") } };
        jewelryData.baseColors = new List<JewelryData.BaseColor> { new JewelryData.BaseColor { baseColor = new Color(1f, .84f, 0f) }, new JewelryData.BaseColor { baseColor = new Color(.75f, .75f, .75f) } };

        // Each name maps to the builder Host runs for that scene. MapScene gets only the common
        // canvas.
        Host.RegisterScene("HomeScene", BuildHome);
        Host.RegisterScene("MakeUpSalon", BuildSalon);
        Host.RegisterScene("MainStoneDecoration", BuildDecoration);
        Host.RegisterScene("MapScene", () => BuildCanvas());
    }

    public static void BuildHome()
    {
        // The home screen has a title, three named portraits, two image buttons and a
        // SoundManager.
        GameObject canvas = BuildCanvas();
        Label(canvas, "Title", "选择你的女孩！");
        string[] names = { "啦啦", "洛洛", "莉莉" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject girl = Img(canvas, "Girl" + (i + 1), new Sprite("Portrait" + (i + 1))).gameObject;
            // i = 0, 1, 2 gives x = -300, 0, 300, so the row is centred on the canvas.
            Place(girl, new Vector3(300 * i - 300, 0), new Vector2(250, 400));
            // The name label is a child of its portrait, which gives the path GirlN/Name that Main
            // prints.
            Place(Label(girl, "Name", names[i]).gameObject, new Vector3(0, -150), new Vector2(250, 60));
        }
        Img(canvas, "yjfk", new Sprite("Feedback"));
        Img(canvas, "yszc", new Sprite("Privacy"));

        SoundManager soundManager = new GameObject("SoundManager").AddComponent<SoundManager>();
        // GetFields() returns only public fields. Every public AudioSource field gets its own
        // child source named after the field, so a new field of that type needs no change here.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioSource))
            {
                field.SetValue(soundManager, Source(soundManager.gameObject, field.Name));
            }
        }
        // dressUpShouts is a list, so the type test above skips it. It is filled separately with
        // Shout1 to Shout3.
        soundManager.dressUpShouts = new List<AudioSource>();
        for (int i = 1; i <= 3; i++)
        {
            soundManager.dressUpShouts.Add(Source(soundManager.gameObject, "Shout" + i));
        }
    }

    public static void BuildSalon()
    {
        // The salon gets a hidden check button, the item scroll with Content and Reset, the face
        // and jewelry slots under HeadPath, and a MakeUpManager wired to the shared data.
        GameObject canvas = BuildCanvas();
        GameObject checkButton = Obj(canvas, "CheckBtn");
        checkButton.AddComponent<Button>();
        checkButton.SetActive(false);
        // Obj also creates InterfaceHolder as a plain holder on the way down.
        GameObject scroll = Obj(canvas, "InterfaceHolder/ItemSelectScroll");
        scroll.AddComponent<Animator>();
        Obj(scroll, "Viewport/Content");
        Obj(scroll, "Reset").AddComponent<Button>();
        string[] parts =
        {
            "HairFront", "HairFrontMorph", "EyeBrowLeft", "EyeBrowRight", "Blush", "MouthHolder/MouthOpenHappyLipStick",
            "EarringLeft", "EarringRight", "Tiara", "Necklace",
            "EyesHolder/EyeHolderLeft/EyeShadow", "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft",
            "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash", "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash2",
            "EyesHolder/EyeHolderRight/EyeShadow", "EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight",
            "EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner/EyeLash", "EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner/EyeLash2",
        };
        foreach (string part in parts)
        {
            // Each placeholder sprite is named Scene plus the last path segment. For example,
            // EyesHolder/EyeHolderLeft/EyeShadow gives SceneEyeShadow. For HairFront, LastIndexOf
            // returns -1, so Substring(0) keeps the whole name and gives SceneHairFront.
            Img(canvas, HeadPath + "/" + part, new Sprite("Scene" + part.Substring(part.LastIndexOf('/') + 1)));
        }
        // The lipstick layer starts inactive, and Describe prints it as hidden while it stays so.
        canvas.transform.Find(HeadPath + "/MouthHolder/MouthOpenHappyLipStick").gameObject.SetActive(false);

        MakeUpManager makeUp = canvas.AddComponent<MakeUpManager>();
        makeUp.data = makeUpData;
        makeUp.girlsData = girlsData;
        makeUp.jewelryData = jewelryData;
        // All four item kinds share the one template.
        makeUp.hairsItem = makeUp.lipstickItem = makeUp.eyeShadowAndBlushItem = makeUp.mascaraItem = itemPrefab;
        string[] categories = { "Hair", "Blush", "EyeShadow", "EyeLashes", "Lipstick", "Close" };
        UnityAction[] actions = { makeUp.OpenHairCategory, makeUp.OpenBlushCategory, makeUp.OpenEyeShadowsCategory, makeUp.OpenEyeLashesCategory, makeUp.OpenLipstickCategory, makeUp.CloseSelectScroll };
        // categories and actions are paired by index, so the two arrays must keep the same length
        // and order. For example, index 3 wires EyeLashes to OpenEyeLashesCategory.
        for (int i = 0; i < categories.Length; i++)
        {
            Obj(canvas, "InterfaceHolder/Categories/" + categories[i]).AddComponent<Button>().onClick.AddListener(actions[i]);
        }
    }

    /// <summary>
    /// The main stone's decoration menu: the four drag limits and two stickers on the stone, whose
    /// entries GlobalVariables.DecoratedMainStoneData holds.
    /// </summary>
    public static void BuildDecoration()
    {
        GameObject menu = Obj(BuildCanvas(), "MainStoneDecorationMenu");
        // The four limit objects sit 200 units from the centre, one on each side.
        Obj(menu, "TopLimitStickerDrag").transform.localPosition = new Vector3(0, 200);
        Obj(menu, "BottomLimitStickerDrag").transform.localPosition = new Vector3(0, -200);
        Obj(menu, "LeftLimitStickerDrag").transform.localPosition = new Vector3(-200, 0);
        Obj(menu, "RigthtLimitStickerDrag").transform.localPosition = new Vector3(200, 0);
        GameObject stone = Img(menu, "MainStone", mainStonePrefab.GetComponent<Image>().sprite).gameObject;
        // Each build replaces the global record, so entries from an earlier build are dropped
        // before the two stickers below are added.
        GlobalVariables.DecoratedMainStoneData = new MainStoneData { mainStonePrefab = mainStonePrefab };
        for (int i = 0; i < 2; i++)
        {
            Image image = Img(stone, "Sticker" + i, new Sprite(i == 0 ? "Star" : "Heart"));
            // Sticker 0 is Star at x 0 and sticker 1 is Heart at x 60, both 100 by 100.
            Place(image.gameObject, new Vector3(60 * i, 0), new Vector2(100, 100));
            GameObject frame = Obj(image.gameObject, "StickerControlRect");
            frame.AddComponent<CanvasGroup>();
            Sticker sticker = image.gameObject.AddComponent<Sticker>();
            // Each axis is bounded from 100 to 300, so the stickers start at their minimum size.
            sticker.minWidth = sticker.minHeight = 100;
            sticker.maxWidth = sticker.maxHeight = 300;
            Obj(frame, "Resize");
            Obj(frame, "Apply").AddComponent<Button>().onClick.AddListener(sticker.Apply);
            Obj(frame, "Delete").AddComponent<Button>().onClick.AddListener(sticker.Delete);
            // Each sticker adds one entry to each of the four parallel lists, keeping them the
            // same length. The recorded size matches the Place call above.
            GlobalVariables.DecoratedMainStoneData.stickers.Add(image.sprite);
            GlobalVariables.DecoratedMainStoneData.stickerPositions.Add(image.transform.localPosition);
            GlobalVariables.DecoratedMainStoneData.stickerDeltaSizes.Add(new Vector2(100, 100));
            GlobalVariables.DecoratedMainStoneData.stickerRotations.Add(Quaternion.identity);
        }
    }

    /// <summary>What every scene has: the event system and a Canvas with MenuManager, its pop-ups and the back key.</summary>
    private static GameObject BuildCanvas()
    {
        // Every scene gets a new EventSystem, which is made the current one.
        EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = new GameObject("Canvas");
        // Both pop-ups get the same three labels, all empty at first. ShowPopUps reads the one
        // under HeaderHolder.
        foreach (string popUp in new[] { "PopUps/PopUpDialog", "PopUps/PopUpMessage" })
        {
            GameObject menu = Obj(canvas, popUp);
            menu.AddComponent<Animator>();
            menu.AddComponent<Menu>();
            Label(menu, "AnimationHolder/Body/HeaderHolder/TextHeader", "");
            Label(menu, "AnimationHolder/Body/ContentHolder/TextBG/TextHeader", "");
            Label(menu, "AnimationHolder/Body/ContentHolder/TextBG/TextMessage", "");
        }
        // Only the dialog gets a Yes button, and Main clicks it through this full path.
        Obj(canvas, "PopUps/PopUpDialog/AnimationHolder/Body/ButtonsHolder/ButtonYes").AddComponent<Button>();
        // The label's path creates ButtonNo as its parent. The Obj call at the end finds that same
        // object and only adds its Button.
        Label(canvas, "PopUps/PopUpDialog/AnimationHolder/Body/ButtonsHolder/ButtonNo/Text", "不");
        Obj(canvas, "Transition").SetActive(false);
        // The loading menu starts hidden, with its Animator on the AnimationHolder child.
        GameObject loading = Obj(canvas, "LoadingMenu");
        Obj(loading, "AnimationHolder").AddComponent<Animator>();
        loading.SetActive(false);
        GameObject soundOnOff = Obj(canvas, "SoundOnOff");
        // The sound toggle starts with its off icon hidden.
        Obj(soundOnOff, "IconOff").SetActive(false);

        MenuManager menuManager = canvas.AddComponent<MenuManager>();
        canvas.AddComponent<SystemBack>();
        // The toggle calls MuteUnmute on this canvas's own MenuManager.
        soundOnOff.AddComponent<Button>().onClick.AddListener(menuManager.MuteUnmute);
        GameObject dialog = canvas.transform.Find("PopUps/PopUpDialog").gameObject;
        // The lambda captures both menuManager and dialog, so the No button closes this scene's
        // dialog.
        Obj(dialog, "AnimationHolder/Body/ButtonsHolder/ButtonNo").AddComponent<Button>().onClick.AddListener(() => menuManager.ClosePopUpMenu(dialog));
        return canvas;
    }

    /// <summary>The object at this path under parent, made with the missing parts of the path.</summary>
    public static GameObject Obj(GameObject parent, string path)
    {
        // Find searches only direct children, so the path is walked one segment at a time.
        // Existing segments are reused: calling Obj twice with one path returns the same object,
        // and Obj(P, "A/B") with no A creates A and then B under it.
        Transform t = parent.transform;
        foreach (string name in path.Split('/'))
        {
            Transform child = t.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                // Passing false to SetParent keeps the new child's local values rather than its
                // world position.
                child.SetParent(t, false);
            }
            t = child;
        }
        return t.gameObject;
    }

    private static Image Img(GameObject parent, string path, Sprite sprite)
    {
        // The Image goes on the object at path, and any missing parents are created on the way. A
        // null sprite leaves the image empty.
        Image image = Obj(parent, path).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    private static Text Label(GameObject parent, string path, string text)
    {
        Text label = Obj(parent, path).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static void Place(GameObject go, Vector3 position, Vector2 size)
    {
        go.transform.localPosition = position;
        // GetComponent<RectTransform> must find one on go, or setting the size throws. The callers
        // pass objects with an Image or Text.
        go.GetComponent<RectTransform>().sizeDelta = size;
    }

    private static AudioSource Source(GameObject holder, string name)
    {
        AudioSource source = Obj(holder, name).AddComponent<AudioSource>();
        // The clip is named after its object, for example Shout2.
        source.clip = new AudioClip(name);
        return source;
    }

    private static MakeUpItem Item(string name, float r, float g, float b, bool unlocked)
    {
        // The scroll icon's name is the item's name plus Icon, for example Pink gives PinkIcon.
        return new MakeUpItem { sprite = new Sprite(name), itemScrollSprite = new Sprite(name + "Icon"), color = new Color(r, g, b, .5f), unlocked = unlocked };
    }

    /// <summary>Children 0 to 2: Base, with the stone places, then Chain and Stand.</summary>
    private static GameObject JewelryPrefab(string name)
    {
        // Each list holds element 0 and is read by Jewel. The side stone images start without a
        // sprite until one is set.
        GameObject piece = Obj(assets, name);
        Jewelry jewelry = piece.AddComponent<Jewelry>();
        jewelry.baseParts = new List<Image> { Img(piece, "Base", new Sprite(name)) };
        jewelry.mainStoneHolders = new List<Transform> { Obj(piece, "Base/MainStonePlace").transform };
        jewelry.sideStones1 = new List<Image> { Img(piece, "Base/SideStoneLeft", null), Img(piece, "Base/SideStoneRight", null) };
        jewelry.sideStones2 = new List<Image> { Img(piece, "Base/SideStoneSmall", null) };
        Obj(piece, "Chain");
        Obj(piece, "Stand");
        return piece;
    }

    public static void Main()
    {
        // Setup must come first, since the saved data and the scenes use its assets.
        Setup();
        // What earlier runs saved: the girl chosen on the home screen and the jewelry made in the
        // jewelry maker (scripts that are not among these files).
        PlayerPrefs.SetInt("SelectedGirl", 1);
        // Each saved pick is an index into a JewelryData list. For example, SideStones1Necklace 1
        // picks the second side stone, Emerald, and BaseColorEarring 1 picks the colour (.75, .75,
        // .75).
        PlayerPrefs.SetInt("Necklace", 0);
        PlayerPrefs.SetInt("SideStones1Necklace", 1);
        PlayerPrefs.SetInt("BaseColorNecklace", 0);
        PlayerPrefs.SetInt("Earrings", 0);
        PlayerPrefs.SetInt("SideStones2Earring", 0);
        PlayerPrefs.SetInt("BaseColorEarring", 1);
        // Each of the four parallel lists gets one entry: a Star at (5, 5), 20 by 20, turned 45
        // degrees about z.
        GlobalVariables.earringMainStoneData = new MainStoneData { mainStonePrefab = mainStonePrefab };
        GlobalVariables.earringMainStoneData.stickers.Add(new Sprite("Star"));
        GlobalVariables.earringMainStoneData.stickerPositions.Add(new Vector3(5, 5, 0));
        GlobalVariables.earringMainStoneData.stickerDeltaSizes.Add(new Vector2(20, 20));
        GlobalVariables.earringMainStoneData.stickerRotations.Add(Quaternion.Euler(0, 0, 45));

        SceneManager.LoadScene("HomeScene");
        // Two frames of .02 run before the new scene's canvas is looked up.
        Host.RunFrames(2, .02f);
        GameObject canvas = GameObject.Find("Canvas");
        Console.WriteLine("== " + SceneManager.GetActiveScene().name);
        foreach (string label in new[] { "Title", "Girl1/Name", "Girl2/Name", "Girl3/Name" })
        {
            Console.WriteLine("  " + label + ": " + canvas.transform.Find(label).GetComponent<Text>().text);
        }
        Console.WriteLine("yjfk shown: " + (GameObject.Find("yjfk") != null) + ", game name sound playing: " + SoundManager.Instance.nameOfGameSound.isPlaying);

        canvas.GetComponent<MenuManager>().LoadSceneWithTransition("MakeUpSalon");
        // Seventy frames of .02, 1.4 seconds, are given to the transition.
        Host.RunFrames(70, .02f);
        // The canvas is looked up again because the salon built a new one.
        canvas = GameObject.Find("Canvas");
        Console.WriteLine("== " + SceneManager.GetActiveScene().name);
        Describe(canvas);

        Click(canvas, "InterfaceHolder/Categories/Hair");
        Host.RunFrame(.02f);
        Transform content = canvas.transform.Find("InterfaceHolder/ItemSelectScroll/Viewport/Content");
        for (int i = 0; i < content.childCount; i++)
        {
            // An active Lock child, child 1, marks the item as locked.
            Console.WriteLine("item " + i + ": " + content.GetChild(i).GetChild(0).GetComponent<Image>().sprite.name + (content.GetChild(i).GetChild(1).gameObject.activeSelf ? " (locked)" : ""));
        }
        Console.WriteLine("tap item 1");
        content.GetChild(1).GetComponent<Button>().onClick.Invoke();
        // Fifty frames of .02, one second, run before the face is described again.
        Host.RunFrames(50, .02f);
        Describe(canvas);

        Console.WriteLine("tap item 2");
        content.GetChild(2).GetComponent<Button>().onClick.Invoke();
        // Only pop-ups that are open after the tap are printed.
        ShowPopUps(canvas);
        Console.WriteLine("tap Yes");
        Click(canvas, "PopUps/PopUpDialog/AnimationHolder/Body/ButtonsHolder/ButtonYes");
        Host.RunFrames(70, .02f);
        ShowPopUps(canvas);
        // data is the shared makeUpData, so this reads the same hairs list that Setup built.
        Console.WriteLine("item 2 unlocked: " + canvas.GetComponent<MakeUpManager>().data.hairs[2].unlocked);
    }

    private static void Click(GameObject canvas, string path)
    {
        // Invoking onClick directly skips any pointer event or raycast.
        canvas.transform.Find(path).GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// For each face part this prints its sprite name and colour, or hidden when the part is
    /// inactive, then one line per jewelry slot.
    /// </summary>
    private static void Describe(GameObject canvas)
    {
        Transform head = canvas.transform.Find(HeadPath);
        foreach (string part in new[] { "HairFront", "EyeBrowLeft", "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft", "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash",
            "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash2", "Blush", "EyesHolder/EyeHolderLeft/EyeShadow", "MouthHolder/MouthOpenHappyLipStick" })
        {
            Image image = head.Find(part).GetComponent<Image>();
            // activeSelf checks only the part's own flag, not its parents'.
            Console.WriteLine("  " + image.name + ": " + (image.gameObject.activeSelf ? image.sprite.name + " " + image.color : "hidden"));
        }
        foreach (string place in new[] { "Necklace", "Tiara", "EarringLeft", "EarringRight" })
        {
            Console.WriteLine("  " + place + ": " + Jewel(head.Find(place)));
        }
    }

    private static string Jewel(Transform place)
    {
        // A slot with no child reports none. Otherwise its first child must carry Jewelry.
        if (place.childCount == 0)
        {
            return "none";
        }
        Jewelry jewelry = place.GetChild(0).GetComponent<Jewelry>();
        // stone is null when the main stone place is empty, and it prints as -. Its children are
        // the stickers.
        Transform stone = jewelry.mainStoneHolders[0].childCount > 0 ? jewelry.mainStoneHolders[0].GetChild(0) : null;
        // The ?. operator lets a side stone without a sprite print an empty name instead of
        // throwing.
        return jewelry.name + " base " + jewelry.baseParts[0].color + ", side stones " + jewelry.sideStones1[0].sprite?.name + "/" + jewelry.sideStones2[0].sprite?.name
            + ", main stone " + (stone == null ? "-" : stone.name + " with " + stone.childCount + " sticker(s)");
    }

    private static void ShowPopUps(GameObject canvas)
    {
        // Enumerating a Transform visits its direct children. A pop-up is printed only when it is
        // active and its Menu reports IsOpen.
        foreach (Transform popUp in canvas.transform.Find("PopUps"))
        {
            if (popUp.gameObject.activeSelf && popUp.GetComponent<Menu>().IsOpen)
            {
                Console.WriteLine("  pop-up " + popUp.name + ": " + popUp.Find("AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>().text);
            }
        }
    }
}
