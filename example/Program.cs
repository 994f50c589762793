// The host's part, which the engine and the scene files do in Unity: builds scene 0 (the menu) and
// scene 1 (the game) in code, runs frames and delivers the commands read from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Index i of heroes, prices and the shop entries sh{i} all refer to the same hero. The shop
    /// loop runs over heroes.Length and reads prices[i], so both arrays must keep the same length.
    /// </summary>
    static readonly Sprite[] heroes = { new Sprite { name = "hero0" }, new Sprite { name = "hero1" }, new Sprite { name = "hero2" } };
    static readonly string[] prices = { "0", "5", "10" };
    /// <summary>
    /// A sounding AudioSource prints its clip name after "sound: ", which is how the tests detect a
    /// jump, coin or wall sound.
    /// </summary>
    static readonly AudioClip jump = new AudioClip { name = "jump" }, bonus = new AudioClip { name = "bonus" }, wall = new AudioClip { name = "wall" };

    public static void Main()
    {
        // The first scene is built and reported before any input is read. The loop then stops at
        // end of input, or once Application.Quit has set Host.quit.
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>
    /// LoadScene only marks scene 0 as pending, so nothing exists until this Frame clears the old
    /// root objects, runs BuildMenu, then runs Awake and Start on the new scripts. The builders
    /// must be registered first, because Frame looks the index up in Host's table.
    /// </summary>
    public static void Start()
    {
        Host.Register(0, BuildMenu);
        Host.Register(1, BuildGame);
        SceneManager.LoadScene(0);
        Host.Frame();
        Report();
    }

    /// <summary>
    /// Runs inside Host.Frame during a scene load, before Awake and Start of the scripts it adds,
    /// so every field set here is already in place when those methods run.
    /// </summary>
    static void BuildMenu()
    {
        MainCamera();
        Obj("SoundSetting").AddComponent<SoundSetting>();
        Obj("SELLECT").AddComponent<SELLECT>().LSprite.AddRange(heroes);
        var menu = Obj("Menu").AddComponent<Menu>();
        menu.textBest = Label("best", menu.transform, "");
        menu.textOld = Label("last", menu.transform, "");
        menu.textGold = Label("gold", menu.transform, "");
        menu.spritNNJ = Obj("heroImage", menu.transform).AddComponent<Image>();
        Button("play", null, menu.PlayGame);
        Button("exit", null, menu.ExitGame);
        Button("video", null, menu.ShowVideo);
        var shop = Obj("shopPanel");
        // The panel starts inactive, so its sh{i} children are inactive in the hierarchy and a
        // "click sh0" finds nothing until the panel is shown.
        shop.SetActive(false);
        Button("shop", null, () => menu.ShowShop(shop));
        // The empty label still creates a child Text named soundLabel. onClick is first set to
        // null and then replaced by the handler of the SOnOf component, which has to be added to
        // the object before its method can be bound.
        var sound = Button("sound", null, null, "");
        sound.GetComponent<Button>().onClick = sound.AddComponent<SOnOf>().OnOf;
        for (int i = 0; i < heroes.Length; i++)
        {
            // A for loop shares one variable across all passes, so each lambda needs its own copy;
            // without it, every entry would pass the final value 3.
            int index = i;
            var hero = Obj("sh" + i, shop.transform);
            // Each entry has its own Menu component, and its button calls that component's
            // PayOpenHero with the entry's index.
            var buy = hero.AddComponent<Menu>();
            hero.AddComponent<Button>().onClick = () => buy.PayOpenHero(index);
            Label("price" + i, hero.transform, prices[i]);
        }
        var bot = Obj("bot");
        bot.AddComponent<JumpBot>().speed = 3;
        bot.AddComponent<Rigidbody2D>();
        bot.AddComponent<SpriteRenderer>();
        bot.AddComponent<Collider2D>();
        // StenLeft and StenRight stand at x = -2.5 and 2.5 with plain colliders, for the bot to
        // hit.
        Obj("StenLeft", null, -2.5f).AddComponent<Collider2D>();
        Obj("StenRight", null, 2.5f).AddComponent<Collider2D>();
        Obj("saw", null, 0, -3).AddComponent<Rotate>();
    }

    static void BuildGame()
    {
        MainCamera();
        Obj("SoundSetting").AddComponent<SoundSetting>();
        var sten = Obj("Sten").AddComponent<Sten>();
        // The coin starts at (1, 1) as a trigger, so the host reports contact with it as
        // OnTriggerEnter2D.
        sten.mani = Obj("mani", null, 1, 1);
        sten.mani.AddComponent<Collider2D>().isTrigger = true;
        // Each pool holds two walls. Saw hangs a trigger saw on the second wall of the left, right
        // and top pools and returns the wall itself, so the arrays hold walls only. The bottom
        // pool has no saw.
        sten.STENIBOKAL = new[] { Wall("wallL0"), Saw(Wall("wallL1"), "pilo0", true, false) };
        sten.STENIBOKAR = new[] { Wall("wallR0"), Saw(Wall("wallR1"), "pilo1", true, true) };
        sten.STENIVERH = new[] { Wall("wallT0"), Saw(Wall("wallT1"), "pilo2", false, false) };
        sten.STENINIZ = new[] { Wall("wallB0"), Wall("wallB1") };
        var dead = Obj("deadMenu");
        var menu = dead.AddComponent<Menu>();
        Button("reload", dead.transform, menu.Reload);
        Button("menu", dead.transform, menu.MenuLoad);
        Button("share", dead.transform, menu.Share);
        // The dead menu is deactivated after its buttons are built, so until it is shown Need
        // cannot find reload, menu or share.
        dead.SetActive(false);
        var hero = Obj("hero");
        var j = hero.AddComponent<Jump>();
        j.speed = 5;
        j.audioClip = jump;
        j.audioClipBonus = bonus;
        j.audioClipSten = wall;
        j.textKlick = Label("score", null, "0");
        j.textMani = Label("coins", null, "0");
        j.menuDead = dead;
        j.sten = sten;
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<SpriteRenderer>();
        hero.AddComponent<Collider2D>();
        var board = Obj("board").AddComponent<Gener>();
        board.pole = board.gameObject.AddComponent<SpriteRenderer>();
        // The cell template waits far off screen at y = -20 with its own renderer.
        board.poleS = Obj("cell", null, 0, -20);
        board.poleS.AddComponent<SpriteRenderer>();
        board.countPole = 4;
    }

    /// <summary>
    /// Each scene builds its own camera, and the tests read mute from the AudioSource on it.
    /// </summary>
    static void MainCamera()
    {
        var camera = Obj("camera");
        camera.AddComponent<UnityEngine.Camera>();
        camera.AddComponent<AudioSource>();
    }

    /// <summary>
    /// The parent is set before the position, so x and y are local offsets from it. The new object
    /// is registered with the host at once, so Find sees it in the same frame.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector2(x, y);
        return g;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// click may be null, as for the sound button, whose handler is bound later. A child label
    /// named name + "Label" is made whenever label is not null, so "" still makes one.
    /// </summary>
    static GameObject Button(string name, Transform parent, Action click, string label = null)
    {
        var g = Obj(name, parent);
        g.AddComponent<Button>().onClick = click;
        if (label != null) Label(name + "Label", g.transform, label);
        return g;
    }

    // Walls wait off screen until Sten places them.
    static Transform Wall(string name)
    {
        var g = Obj(name, null, 20, 20);
        g.AddComponent<Collider2D>();
        return g.transform;
    }

    /// <summary>
    /// The saw is a trigger child of the wall, so it moves with the wall; move and moveRevers go to
    /// its Rotate unchanged.
    /// </summary>
    static Transform Saw(Transform wall, string name, bool move, bool moveRevers)
    {
        var saw = Obj(name, wall);
        saw.AddComponent<Collider2D>().isTrigger = true;
        var rotate = saw.AddComponent<Rotate>();
        rotate.move = move;
        rotate.moveRevers = moveRevers;
        return wall;
    }

    /// <summary>
    /// Returns the first match in creation order, or null. By default only objects active in the
    /// hierarchy count, so a child of a hidden panel is found only with inactiveToo.
    /// </summary>
    public static GameObject Find(string name, bool inactiveToo = false) =>
        UnityEngine.Object.FindObjectsOfType<Transform>(inactiveToo).FirstOrDefault(t => t.name == name)?.gameObject;

    /// <summary>
    /// Prints a notice and returns null for a missing or hidden object; the command that needed it
    /// then does nothing but still gets its frame.
    /// </summary>
    static GameObject Need(string name)
    {
        var g = Find(name);
        if (g == null) Console.WriteLine("no active object named " + name);
        return g;
    }

    // One command, then one frame (the frame that releases a tap or holds Escape), then the report.
    public static void Do(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "click":
                // The handler runs at once, outside any frame; a scene load it asks for happens at
                // the end of the trailing frame below.
                if (Need(a[1]) is GameObject button) button.GetComponent<Button>()?.onClick();
                break;
            case "tap":
                // A tap takes two frames: this one with the button pressed, and the trailing one
                // with it released.
                Host.Frame(mouseDown: true);
                break;
            case "hit":
                // The contact point is parsed with the invariant culture, so "0.5" reads the same
                // in every locale.
                if (Need(a[1]) is GameObject x && Need(a[2]) is GameObject y)
                    Host.Collide(x, y, new Vector2(float.Parse(a[3], CultureInfo.InvariantCulture), float.Parse(a[4], CultureInfo.InvariantCulture)));
                break;
            case "touch":
                if (Need(a[1]) is GameObject p && Need(a[2]) is GameObject q) Host.Touch(p, q);
                break;
            case "frames":
                // Runs N - 1 frames because the trailing frame makes the Nth: "frames 5" gives 4
                // here and 1 below, and "frames 1" gives only the trailing one.
                for (int i = 1; i < int.Parse(a[1]); i++) Host.Frame();
                break;
            case "show":
                Show(Find(a[1], true), a[1]);
                break;
            // Nothing happens here, because the trailing frame is the one that holds Escape.
            case "esc":
                break;
            default:
                // An unknown command returns before the trailing frame, so it runs no frame and
                // prints no report.
                Console.WriteLine("commands: click NAME, tap, esc, hit A B X Y, touch A B, frames N, show NAME");
                return;
        }
        Host.Frame(mouseUp: a[0] == "tap", keys: a[0] == "esc" ? new[] { KeyCode.Escape } : new KeyCode[0]);
        Report();
    }

    static void Show(GameObject g, string name)
    {
        if (g == null) { Console.WriteLine("no object named " + name); return; }
        // Each part of the line appears only when the object has that component. body, look and
        // label go through Object's bool test, so destroyed ones count as missing.
        var body = g.GetComponent<Rigidbody2D>();
        var look = g.GetComponent<SpriteRenderer>();
        var label = g.GetComponentInChildren<Text>();
        Console.WriteLine($"{name}: active={g.activeInHierarchy} position={g.transform.position} angle={g.transform.eulerAngles.z:F0}"
            + (body ? $" velocity={body.velocity} kinematic={body.isKinematic}" : "")
            + (look ? $" flipX={look.flipX} sprite={look.sprite?.name} scale={g.transform.localScale}" : "")
            + (g.GetComponent<AudioSource>() is AudioSource speaker ? $" mute={speaker.mute}" : "")
            + (g.GetComponent<Image>() is Image image ? $" sprite={image.sprite?.name}" : "")
            + (g.GetComponent<Collider2D>() is Collider2D collider ? $" trigger={collider.isTrigger}" : "")
            + (label ? $" label={label.text}" : ""));
    }

    /// <summary>
    /// Lists every active Text in creation order as name=text, after the active scene's build
    /// index, which is -1 before the first load.
    /// </summary>
    static void Report() =>
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}: "
            + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.name + "=" + t.text)));
}
