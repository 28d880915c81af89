// The engine's part that the scenes held: builds SceneMenu, ScenePlay and SceneChallenge in code,
// with just the objects, components and field values that the scripts use, the hierarchy they
// walk, the buttons wired to the scripts' handlers, and the little of the animation clips (states
// and clip-end events) that the scripts wait on. Art is blank named placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes' objects from scratch each time the engine loads one, through the
/// builders that Register hands to the engine.
/// </summary>
public static class Scenes
{
    /// <summary>Distance between board cells, and between the squares of a piece.</summary>
    public const float CellSize = 0.7f;
    /// <summary>
    /// Squares and piece roots get their own layers, while board cells and all other objects keep
    /// the default layer 0.
    /// </summary>
    public const int SquareLayer = 8, PieceLayer = 9;

    /// <summary>The 33 pieces in CanPlace's order: name, then the (row, column) of each square,
    /// the first square being the one a drag puts on the chosen cell.</summary>
    public static readonly string[][] Pieces = new[]
    {
        "Block1 00", "Block21 00 01", "Block22 00 10", "Block31 00 01 02", "Block32 00 10 20", "Block33 00 01 10",
        "Block34 00 01 11", "Block35 00 10 11", "Block36 01 10 11", "Block41 00 10 20 30", "Block42 00 01 02 03",
        "Block43 00 01 10 11", "Block44 00 10 11 12", "Block45 01 10 11 12", "Block46 02 10 11 12", "Block47 00 01 02 10",
        "Block48 00 01 02 11", "Block49 00 01 02 12", "Block410 00 10 20 21", "Block411 00 10 20 11", "Block412 00 10 20 01",
        "Block413 00 01 11 21", "Block414 01 10 11 21", "Block415 01 11 20 21", "Block416 01 02 10 11", "Block417 00 01 11 12",
        "Block418 00 10 11 21", "Block419 01 10 11 20", "Block51 00 10 20 21 22", "Block52 00 01 02 10 20",
        "Block53 00 01 02 12 22", "Block54 02 12 20 21 22", "Block9 00 01 02 10 11 12 20 21 22",
    }.Select(s => s.Split(' ')).ToArray();

    /// <summary>
    /// Host.Start calls this before loading SceneMenu, so the scene names are registered before the
    /// first load asks for one.
    /// </summary>
    public static void Register()
    {
        // A piece's squares ignore piece roots and each other, so a square's collider only meets
        // objects on other layers, such as the board cells, and not its own root or sibling
        // squares.
        Physics2D.IgnoreLayerCollision(SquareLayer, PieceLayer);
        Physics2D.IgnoreLayerCollision(SquareLayer, SquareLayer);
        Engine.AddScene("SceneMenu", Menu);
        // ScenePlay and SceneChallenge share one builder; each lambda fixes the challenge flag
        // that Game uses to choose the controller and its extra objects.
        Engine.AddScene("ScenePlay", () => Game(false));
        Engine.AddScene("SceneChallenge", () => Game(true));
    }

    /// <summary>Where board cell (row, col) lies.</summary>
    public static Vector3 CellPosition(int row, int col) => new Vector3(0.95f + (col - 4.5f) * CellSize, 4f - row * CellSize);

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // Setting parent keeps the world scale, so the local scale is reset to one afterwards;
            // a child then takes on its parent's scale, as the squares under a 0.6 piece root do.
            go.transform.parent = parent.transform;
            go.transform.localScale = Vector3.one;
        }
        // Only the object's own flag is set; a child created active still counts as hidden in Host
        // while its panel is inactive, because Host checks activeInHierarchy.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Every button also gets an Image, which is what lets Host.Buttons count its panel as a place
    /// a tap can reach. A null click lets the caller add a listener afterwards that passes the
    /// button itself, which does not exist until this returns.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, Action click)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (click != null)
        {
            button.onClick.AddListener(click);
        }
        return go;
    }

    /// <summary>
    /// Names run from 0, so Sprites("Color", 7) gives Color0 through Color6.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();

    /// <summary>A hidden panel that pops its children in when shown and hides itself after "isHide".</summary>
    static GameObject Panel(string name, GameObject parent, string showEvent = "EndAnimationShowPanel", string hideEvent = "EndGamePauseHideAnimation")
    {
        // Panels start hidden, and the owning script shows them.
        GameObject go = Obj(name, parent, false);
        go.AddComponent<EndAnimationScript>();
        // Two animator states: the default one ends with showEvent after 0.1 s and isHide ends
        // with hideEvent after 0.3 s. The EndAnimationScript on the line above is the component on
        // this object that the event names are meant for. A null showEvent, as Shop and DailyGift
        // pass, leaves the default state with no end event.
        go.AddComponent<Animator>().On("", null, showEvent, 0.1f).On("isHide", null, hideEvent, 0.3f);
        return go;
    }

    static GameObject Popped(GameObject go)
    {
        // Zero scale keeps a panel's child invisible until the show animation pops it in. This
        // undoes the scale of one that Obj set.
        go.transform.localScale = Vector3.zero;
        return go;
    }

    /// <summary>The shop panel: child 0 holds the eight items (7 removes ads) and the close button.</summary>
    static GameObject Shop(GameObject parent, Action<int> buy, Action close)
    {
        // The shop's default state has no end event.
        GameObject shop = Panel("ShopPanel", parent, null);
        GameObject items = Obj("ShopItems", shop);
        for (int i = 0; i < 8; i++)
        {
            // The loop variable is copied because a C# for loop shares one variable across
            // iterations; without the copy, every lambda would see its final value and call
            // buy(8).
            int type = i;
            Popped(Btn("Buy" + i, items, () => buy(type)));
        }
        // The close button sits inside ShopItems beside the eight items, so child 0 holds nine
        // buttons.
        Popped(Btn("ShopClose", items, close));
        return shop;
    }

    static void Menu()
    {
        // SoundAll is a root object, as DontDestroyOnLoad in StaticScript.Awake needs. Its copy
        // from a later menu load removes itself there.
        GameObject soundAll = Obj("SoundAll");
        soundAll.AddComponent<StaticScript>();
        AudioSource music = soundAll.AddComponent<AudioSource>();
        music.clip = new AudioClip("Music", 60f);
        music.loop = true;
        // With playOnAwake off, the music starts only when StaticScript.EnableSound finds sound
        // set to 0.
        music.playOnAwake = false;
        // StaticScript.AddSound(type) uses GetChild(type), so these twenty children must come
        // first and in this order. Clones that AddSound creates are appended after index 19.
        for (int i = 0; i < 20; i++)
        {
            GameObject s = Obj("Sound" + i, soundAll, false);
            // Clip lengths cycle through 0.3, 0.5, 0.7 and 0.9 s; for example, i = 5 gives 0.3 + 1
            // * 0.2 = 0.5.
            s.AddComponent<AudioSource>().clip = new AudioClip("Clip" + i, 0.3f + i % 4 * 0.2f);
            if (i % 2 == 0)
            {
                s.AddComponent<SoundScript>();
            }
            else
            {
                s.AddComponent<DestroyAudioScript>();
            }
        }
        Obj("Main Camera").AddComponent<Camera>();
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        ButtonMenuScript menu = canvas.AddComponent<ButtonMenuScript>();
        menu.sprSoundOn = new Sprite("SoundOn");
        menu.sprSoundOff = new Sprite("SoundOff");

        GameObject objMenu = Obj("Menu", canvas);
        // The menu animator starts disabled; objMenu is handed to the Loading object's
        // EndAnimationScript below.
        objMenu.AddComponent<Animator>().enabled = false;
        GameObject classic = Btn("Classic", objMenu, null);
        // The listener is added after Btn returns so the handler gets the Classic button itself;
        // Challenge, Hammer, Spin and GotIt are wired the same way.
        classic.GetComponent<Button>().onClick.AddListener(() => menu.ButtonClassic(classic.GetComponent<Button>()));
        GameObject challenge = Btn("Challenge", objMenu, null);
        challenge.GetComponent<Button>().onClick.AddListener(() => menu.ButtonChallenge(challenge.GetComponent<Button>()));
        // The Sound button's image is kept so ButtonMenuScript can swap it between sprSoundOn and
        // sprSoundOff.
        menu.imgSound = Btn("Sound", objMenu, menu.ButtonSound).GetComponent<Image>();
        Btn("Leaderboard", objMenu, menu.ButtonLeaderboard);
        Btn("Shop", objMenu, menu.ButtonShop);
        Btn("MoreGames", objMenu, menu.ButtonMoreGame);
        menu.txtHammer = Label("Hammers", objMenu);
        menu.txtWand = Label("Wands", objMenu);
        // Canvas child order matters: Host.Buttons taps into the last active child that holds a
        // button or picture. The shop, added after Menu, therefore wins while it is shown.
        menu.objShop = Shop(canvas, menu.ButtonShopBuy, menu.ButtonShopClose);

        // Loading has no Button or Image, so while it stays active it never hides the menu's
        // buttons from Host.
        GameObject loading = Obj("Loading", canvas);
        loading.AddComponent<EndAnimationScript>().objMenu = objMenu;
        // The loading state ends after 1 s with EndAnimationLoading; Host.Start runs 3 s, which
        // covers it.
        loading.AddComponent<Animator>().On("", null, "EndAnimationLoading", 1f);

        // Daily is a root object and not a canvas child, so only its panels count for
        // Host.Buttons.
        DailyGiftScript daily = Obj("Daily").AddComponent<DailyGiftScript>();
        daily.sprHammer = new Sprite("Hammer");
        daily.objLoadDailyGift = Obj("LoadDailyGift", canvas, false);
        daily.objDailyGift = Panel("DailyGift", canvas, null);
        GameObject wheel = Obj("Wheel", daily.objDailyGift);
        daily.lstDaily = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject slot = daily.lstDaily[i] = Popped(Obj("Slot" + i, wheel));
            Obj("Light" + i, slot, false);
            // The first prize shows a wand and the other four a refresh; each count label starts
            // at "1".
            Obj("Prize" + i, slot).AddComponent<Image>().sprite = new Sprite(i == 0 ? "Wand" : "Refresh");
            Label("Count" + i, slot, "1");
        }
        GameObject spin = Popped(Btn("Spin", wheel, null));
        // Spin passes its own GameObject, created by the line above.
        spin.GetComponent<Button>().onClick.AddListener(() => daily.ButtonSpin(spin));
    }

    static void Game(bool challenge)
    {
        GameObject cameraObject = Obj("Main Camera");
        cameraObject.AddComponent<Camera>();
        // ButtonScript sits on the camera, and most of the handlers wired below are its methods.
        ButtonScript buttons = cameraObject.AddComponent<ButtonScript>();
        GameObject canvas = Obj("Canvas");
        buttons.cv = canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        GameObject hud = Obj("HUD", canvas);

        // Host.Cell reaches a cell as Board.GetChild(row).GetChild(col), so rows must be board
        // children in order and cells must be row children in order. Names count from 1: cell
        // (0,0) is DefaultBlock1-1.
        GameObject board = Obj("Board");
        buttons.objMap = board;
        // Both controllers are assigned through one dynamic reference, with field names resolved
        // at run time. A field that one controller type lacks would throw only when that mode's
        // scene is built. The cast gives the conditional a common type.
        dynamic c = challenge ? board.AddComponent<ControllerChallengeScript>() : (MonoBehaviour)board.AddComponent<ControllerScript>();
        var cellSprite = new Sprite("Cell");
        for (int r = 0; r < 10; r++)
        {
            GameObject row = Obj("Row" + (r + 1), board);
            for (int col = 0; col < 10; col++)
            {
                GameObject cell = Obj("DefaultBlock" + (r + 1) + "-" + (col + 1), row);
                cell.transform.position = CellPosition(r, col);
                cell.AddComponent<SpriteRenderer>().sprite = cellSprite;
                // The cell colliders are CellSize wide, so neighbouring cells meet edge to edge.
                cell.AddComponent<BoxCollider2D>().size = new Vector2(CellSize, CellSize);
                cell.AddComponent<DefaultBlockScript>();
            }
        }

        Sprite[] colors = Sprites("Color", 7);
        var over = new Sprite("Over");
        // listColor holds the seven piece colours plus Eaten at index 7, eight entries in all;
        // pieces get only the seven.
        c.listColor = colors.Append(new Sprite("Eaten")).ToArray();
        // The tints run from (0, 1, 0.5) at i = 0 to about (0.857, 0.143, 0.5) at i = 6.
        c.listColorEffect = Enumerable.Range(0, 7).Select(i => new Color(i / 7f, 1 - i / 7f, 0.5f)).ToArray();
        c.listSprEffect = Sprites("Star", 7);
        c.sprOver = over;
        // listBlock keeps the order of Pieces, index for index.
        c.listBlock = Pieces.Select(p => Piece(p, colors, over, cellSprite)).ToArray();
        c.blockDefault = Prefab<SpriteRenderer>("Block");
        c.blockDefault.AddComponent<Animator>();
        c.objRefresh = Prefab<SpriteRenderer>("Refresh");
        c.objEffectStar = Prefab<SpriteRenderer>("Star");
        // Sparkle is added to the Star template after Prefab returns, so clones of the star carry
        // it.
        Obj("Sparkle", c.objEffectStar).AddComponent<ParticleSystem>();
        c.effectHeart1 = Prefab<ParticleSystem>("Heart1");
        c.effectHeart2 = Prefab<ParticleSystem>("Heart2");
        c.effectAddScore = Prefab<Text>("AddScore");
        c.prefBlockCombo2 = Prefab<SpriteRenderer>("ComboBlock2");
        c.prefBlockCombo3 = Prefab<SpriteRenderer>("ComboBlock3");
        c.prefBlockCombo4 = Prefab<SpriteRenderer>("ComboBlock4");
        c.prefEffEatItem = Prefab<ParticleSystem>("EatItem");
        c.prefEffEatItem24 = Prefab<SpriteRenderer>("EatItem24");
        c.objAllEffect = Obj("Effects");
        c.posStar = Obj("StarTarget", hud).transform;

        c.txtScore = Label("Score", hud);
        c.txtHighScore = Label("Best", hud);
        // The refresh counter goes to txtChange in challenge mode and to txtChangeBlock in classic
        // mode below.
        Text refreshes = Label("Refreshes", hud);
        c.txtMax = Label("Max", hud, "MAX").gameObject;
        c.txtHammer = Label("Hammers", hud);
        c.txtWand = Label("Wands", hud);
        Btn("Pause", hud, buttons.ButtonPlayPause);
        // ButtonScript keeps the Change button as a GameObject, while the controller gets its
        // Button component.
        buttons.btnChange = Btn("Change", hud, buttons.ButtonPlayChange);
        Obj("ChangeIcon", buttons.btnChange).AddComponent<Image>();
        c.btnChange = buttons.btnChange.GetComponent<Button>();
        GameObject hammer = Btn("Hammer", hud, null);
        hammer.AddComponent<Animator>();
        c.btnHammer = hammer.GetComponent<Button>();
        hammer.GetComponent<Button>().onClick.AddListener(() => buttons.ButtonPlayHammer(hammer.GetComponent<Button>()));

        // Range(2, 3) gives 2, 3 and 4, so this builds Combo2, Combo3 and Combo4. Each ends its
        // show state with EndAnimationDisable.
        GameObject[] combos = Enumerable.Range(2, 3).Select(i => Panel("Combo" + i, canvas, "EndAnimationDisable")).ToArray();
        if (challenge)
        {
            c.txtChange = refreshes;
            c.prefEffCombo = combos;
            GameObject target = Obj("Target", hud);
            target.AddComponent<Image>();
            target.AddComponent<EndAnimationScript>().spr = Sprites("Target", 24);
            target.AddComponent<Animator>().On("isActive", null, "EndAnimationTarget", 0.5f);
            c.objTarget = target;
            // Tutorial1 is built first so Tutorial0's script can be given a reference to it.
            // Tutorial0's hide event is EndAnimationTutorials, and the other two tutorial panels
            // end with the usual hide event.
            GameObject tutorial1 = Tutorial("Tutorial1", canvas, "ChangeSprTut2", "EndGamePauseHideAnimation", "Hand1");
            c.panelTutorials0 = Tutorial("Tutorial0", canvas, "ChangeSprTut1", "EndAnimationTutorials", "Hand0");
            c.panelTutorials0.GetComponent<EndAnimationScript>().objTutorials = tutorial1;
            c.panelTutorials1 = tutorial1;
            c.panelTutorials2 = Tutorial("Tutorial2", canvas, "ChangeSprTut3", "EndGamePauseHideAnimation", null);
            GameObject gotIt = Btn("GotIt", c.panelTutorials2, null);
            // challenge is true in this branch, so the cast holds; it gives the lambda a typed
            // reference to call ButtonGetIt.
            var controller = (ControllerChallengeScript)c;
            gotIt.GetComponent<Button>().onClick.AddListener(() => controller.ButtonGetIt(gotIt));
        }
        else
        {
            c.txtChangeBlock = refreshes;
            c.prefEffCombo2 = combos[0];
            c.prefEffCombo3 = combos[1];
            c.prefEffCombo4 = combos[2];
        }

        // The chained assignment gives ButtonScript and the controller the same panel object.
        GameObject gameOver = buttons.cvGameOver = c.cvGameOver = Panel("GameOver", canvas);
        c.txtScoreDead = Label("FinalScore", gameOver);
        c.txtHighDead = Label("FinalBest", gameOver);
        Popped(Btn("OverReplay", gameOver, buttons.ButtonPauseReplay));
        Popped(Btn("OverShare", gameOver, buttons.ButtonOverShare));
        Popped(Btn("OverRate", gameOver, buttons.ButtonOverRate));
        Popped(Btn("OverLeaderboard", gameOver, buttons.ButtonPauseLeaderboard));
        GameObject rate = buttons.cvRate = c.cvRate = Panel("Rate", canvas);
        Popped(Btn("RateYes", rate, buttons.ButtonRateYes));
        Popped(Btn("RateNo", rate, buttons.ButtonRateNo));
        GameObject pause = buttons.cvPause = Panel("PausePanel", canvas);
        Popped(Btn("Resume", pause, buttons.ButtonPauseResume));
        Popped(Btn("Replay", pause, buttons.ButtonPauseReplay));
        Popped(Btn("Home", pause, buttons.ButtonPauseQuit));
        // btnSound is the GameObject that Popped returns, not the Button component.
        buttons.btnSound = Popped(Btn("PauseSound", pause, buttons.ButtonPauseSound));
        buttons.soundOn = new Sprite("SoundOn");
        buttons.soundOff = new Sprite("SoundOff");
        Popped(Btn("PauseLeaderboard", pause, buttons.ButtonPauseLeaderboard));
        GameObject ads = buttons.cvAds = c.panelAds = Panel("VideoOffer", canvas);
        Popped(Btn("WatchVideo", ads, buttons.ButtonViewAdsPanelAds));
        Popped(Btn("NoVideo", ads, buttons.ButtonClosePanelAds));
        GameObject adsDone = buttons.cvAdsDone = Panel("VideoResult", canvas);
        buttons.txtAdsDone = Label("VideoResultText", adsDone);
        Popped(Btn("VideoResultClose", adsDone, buttons.ButtonCloseAds));
        GameObject reward = buttons.objReward = Panel("RefreshOffer", canvas);
        Popped(Btn("Video", reward, buttons.ButtonVideo));
        Popped(Btn("CloseVideo", reward, buttons.ButtonCloseVideo));
        GameObject wand = buttons.cvWand = c.panelWand = Panel("WandOffer", canvas);
        Popped(Btn("WandYes", wand, buttons.ButtonWandYes));
        Popped(Btn("WandClose", wand, buttons.ButtonWandClose));
        GameObject askShop = buttons.cvAskShop = c.panelAskShop = Panel("AskShop", canvas);
        Popped(Btn("AskShopYes", askShop, buttons.ButtonAskShopYes));
        Popped(Btn("AskShopClose", askShop, buttons.ButtonAskShopClose));
        // The panels below follow the same order rule: when two are shown at once, the one created
        // later is the one Host taps into.
        GameObject askHammer = buttons.cvAskHammer = Panel("AskHammer", canvas);
        Popped(Btn("AskHammerYes", askHammer, buttons.ButtonAskHammerYes));
        Popped(Btn("AskHammerClose", askHammer, buttons.ButtonAskHammerClose));
        buttons.cvShop = Shop(canvas, buttons.ButtonShopBuy, buttons.ButtonShopClose);
        // NewBest has no Image or Button, so showing it never takes taps away from a panel.
        c.objHighScore = Obj("NewBest", canvas, false);
    }

    /// <summary>A tutorial panel whose picture follows the screen's shape; child 0 is its hand.</summary>
    static GameObject Tutorial(string name, GameObject parent, string pictureEvent, string hideEvent, string hand)
    {
        // The picture event becomes the panel's show event.
        GameObject panel = Panel(name, parent, pictureEvent, hideEvent);
        // The Image lets Host.Buttons treat this panel, when shown, as the topmost place to tap.
        panel.AddComponent<Image>();
        EndAnimationScript pictures = panel.GetComponent<EndAnimationScript>();
        pictures.sprTut1 = Sprites("TutorialA", 3);
        pictures.sprTut2 = Sprites("TutorialB", 3);
        pictures.sprTut3 = Sprites("TutorialC", 3);
        if (hand != null)
        {
            // With no hand name, as for Tutorial2, nothing is added here, and the next child added
            // becomes child 0.
            Obj(hand, panel);
        }
        return panel;
    }

    /// <summary>An effect or block to clone, with its one component.</summary>
    static GameObject Prefab<T>(string name) where T : Component, new()
    {
        // The template is built with no parent and then handed to Engine.Prefab, which returns the
        // object that scripts are given to clone.
        var go = new GameObject(name);
        go.AddComponent<T>();
        return Engine.Prefab(go);
    }

    /// <summary>A piece: a root to drag, at tray size, with one square per cell of its shape.</summary>
    static GameObject Piece(string[] shape, Sprite[] colors, Sprite over, Sprite cell)
    {
        var root = new GameObject(shape[0]) { layer = PieceLayer };
        // The root is scaled to 0.6 for the tray. Its squares get a local scale of one from Obj,
        // so they show at 0.6 too.
        root.transform.localScale = new Vector3(0.6f, 0.6f);
        DragingScrpit drag = root.AddComponent<DragingScrpit>();
        drag.sprColor = colors;
        drag.sprOver = over;
        // The grab area is 2.1 local units square, centred on the root. Host.Drag presses at the
        // root's position.
        root.AddComponent<BoxCollider2D>().size = new Vector2(3 * CellSize, 3 * CellSize);
        // Host.Shape marks a piece with x when its first square's sprite is named Over.
        root.AddComponent<Animator>()
            .On("isOver", "GroupBlockOverAnimation", "ChangeToGameOver", 0.1f)
            .On("isDefault", "GroupBlockDefaultAnimation", "ChangeToNotGameOver", 0.1f);
        // Squares are added in the listed order, so the first listed square is child 0, the one
        // Host.Drag lines up with the chosen cell.
        foreach (string rc in shape.Skip(1))
        {
            GameObject square = Obj("Square" + rc, root);
            square.layer = SquareLayer;
            // The digits give row, then column, so "12" places the square at local (1.4, -0.7).
            // Host.Shape turns that back into line round(0.7 / 0.7) = 1 and column 2.
            square.transform.localPosition = new Vector3((rc[1] - '0') * CellSize, -(rc[0] - '0') * CellSize);
            square.AddComponent<SpriteRenderer>();
            // Each square's collider, at 0.3, is smaller than a 0.7 cell.
            square.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
            // Unity sends 2D contact callbacks only when one of the two colliders has a
            // Rigidbody2D. The cells have none, so the square's body carries it.
            square.AddComponent<Rigidbody2D>();
            square.AddComponent<DragBlockScript>().sprBlockDefault = cell;
            square.AddComponent<Animator>();
        }
        return Engine.Prefab(root);
    }
}
