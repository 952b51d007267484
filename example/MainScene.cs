// The objects that the game's Unity scene would hold, built in code and wired as the scripts expect,
// inactive under one root for Player.Load. Art and clips are blank placeholders.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MainScene
{
    /// <summary>
    /// One level button per name goes into each world panel, and a name's index is the number
    /// passed to selectLevelButton: ABC is 0, ANIMAL is 3.
    /// </summary>
    static readonly string[] levelNames = { "ABC", "FOOD", "NUMBER", "ANIMAL" };

    /// <summary>A child of parent; under a Canvas it gets a RectTransform, as UI objects do.</summary>
    public static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // && binds tighter than ||, so the name Canvas alone is enough. Otherwise a parent with a
        // RectTransform makes a UI child, so RectTransforms spread down from the Canvas:
        // Canvas/Home/Play gets one, but DragNDrop under the plain root does not.
        bool ui = name == "Canvas" || parent != null && parent.transform is RectTransform;
        // A RectTransform given to the constructor takes the place of the plain Transform.
        var go = new GameObject(name, ui ? new[] { typeof(RectTransform) } : new Type[0]);
        // worldPositionStays false keeps the child's local position, rotation and scale at their
        // defaults relative to the parent; with no parent the object stays a scene root.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Adds the listener to the new Button's onClick and returns the Button, so callers can keep it
    /// or its gameObject.
    /// </summary>
    public static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        var button = Make(name, parent, typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Deactivates and returns the same object, so it can be hidden inside an assignment or a call,
    /// as in gm.help = Off(...).
    /// </summary>
    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A 1x1 texture carrying the name; Sprite.Create copies the texture's name to the sprite, so
    /// the sprite shows under that name when printed.
    /// </summary>
    static Sprite Art(string name) => Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

    /// <summary>
    /// 4410 samples at 44100 Hz on one channel make a clip a tenth of a second long.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 4410, 1, 44100, false);

    /// <summary>
    /// Gives the object an AnimatedObject with X and Y at 1.1 and PrevX and PrevY at 1; isUi is
    /// true only for the Play button. Returns the object for chaining.
    /// </summary>
    static GameObject Pulse(GameObject go, bool isUi = false)
    {
        var pulse = go.AddComponent<AnimatedObject>();
        pulse.isUi = isUi;
        pulse.X = pulse.Y = 1.1f;
        pulse.PrevX = pulse.PrevY = 1;
        return go;
    }

    /// <summary>
    /// The sprite may be null, as for Filler and Sticker, which are built with none.
    /// </summary>
    static Image MakeImage(string name, GameObject parent, Sprite sprite)
    {
        var image = Make(name, parent, typeof(Image)).GetComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    /// <summary>
    /// An empty child at a local position; the four pools below are filled with these.
    /// </summary>
    static GameObject Anchor(string name, GameObject parent, float x, float y)
    {
        GameObject anchor = Make(name, parent);
        anchor.transform.localPosition = new Vector3(x, y);
        return anchor;
    }

    /// <summary>
    /// Builds the inactive hand for one world: the open-hand sprite shows first, hands[1] is the
    /// pressed one, source and target are the pair it points between, and it gets a child named
    /// Copy.
    /// </summary>
    static HandMove MakeHand(GameObject world, GameObject source, GameObject target)
    {
        var hand = Make("Hand", world, typeof(HandMove), typeof(SpriteRenderer), typeof(LineRenderer)).GetComponent<HandMove>();
        hand.hands = new[] { Art("HandOpen"), Art("HandPress") };
        hand.sp_hand = hand.GetComponent<SpriteRenderer>();
        hand.sp_hand.sprite = hand.hands[0];
        hand.line = hand.GetComponent<LineRenderer>();
        hand.sourceObj = source;
        hand.targetObj = target;
        Make("Copy", hand.gameObject);
        Off(hand.gameObject);
        return hand;
    }

    public static GameObject Build()
    {
        // The root is inactive, so every object below stays inactive in the hierarchy, whatever
        // its own flag, until the root is activated.
        GameObject root = Off(new GameObject("Scene"));
        // Ten units behind the origin. With Camera's orthographicSize 5 on the default 1080x1920
        // screen, the view spans y -5 to 5 and x -2.8125 to 2.8125 (5 * 1080 / 1920).
        Make("Main Camera", root, typeof(Camera)).transform.position = new Vector3(0, 0, -10);

        GameObject manager = Make("GameManager", root, typeof(GameManagerScript), typeof(AudioManager), typeof(GameScript),
            typeof(GameDrawScript), typeof(RealNewObjectPooler), typeof(ShadowNewObjectPooler), typeof(SourcePooledObject),
            typeof(TargetPooledObject), typeof(StaticPanelGameAPI), typeof(StaticMoreGameController), typeof(VT_HUD));
        var gm = manager.GetComponent<GameManagerScript>();
        var audio = manager.GetComponent<AudioManager>();
        var game = manager.GetComponent<GameScript>();
        var draw = manager.GetComponent<GameDrawScript>();
        var more = manager.GetComponent<StaticMoreGameController>();
        var hud = manager.GetComponent<VT_HUD>();
        // Each of these scripts gets a new empty list in every public List field before the loops
        // below Add to pooledObjects, RealSprites, ShadowSprites, sourceSprites and targetSprites;
        // an Add to a list left null would throw.
        foreach (MonoBehaviour script in new MonoBehaviour[] { game, draw, manager.GetComponent<RealNewObjectPooler>(),
                     manager.GetComponent<ShadowNewObjectPooler>(), manager.GetComponent<SourcePooledObject>(),
                     manager.GetComponent<TargetPooledObject>(), manager.GetComponent<StaticPanelGameAPI>() })
            EmptyLists(script);
        // Two separate sources, one for effects and one for music; only the music source is given
        // a clip.
        audio.fxSound = Make("FxSound", manager, typeof(AudioSource)).GetComponent<AudioSource>();
        audio.bgMusic = Make("BgMusic", manager, typeof(AudioSource)).GetComponent<AudioSource>();
        audio.bgMusic.clip = Clip("music");
        audio.buttonplay = Clip("button");
        audio.levelComplete = Clip("levelComplete");
        audio.QuitGame = Clip("quit");
        audio.clip_giftWin = Clip("giftWin");
        audio.clip_smallWin = Clip("smallWin");

        // Named Canvas so Make gives it a RectTransform, which makes every panel and button built
        // under it a UI object too.
        GameObject canvas = Make("Canvas", root, typeof(CanvasScaler));

        GameObject home = Make("Home", canvas);
        Pulse(MakeButton("Play", home, gm.Button_Play).gameObject, true);
        // Only a WaitingButton, with no Button or listener.
        Make("Settings", home, typeof(WaitingButton));
        MakeButton("Album", home, gm.Button_OpengiftPanel);
        var cloud = Make("Cloud", home, typeof(MovingObject)).GetComponent<MovingObject>();
        cloud.isUI = cloud.isRotateSprite = true;
        cloud.animationType = MovingObject.anim.Corner;
        cloud.prevX = 200;
        cloud.prevY = 300;
        cloud.dureation = 2;
        cloud.stayDureation = 3;
        // The more-games panel starts hidden and is handed to StaticPanelGameAPI; DownloadData
        // clears Content and fills it with copies of the Item template.
        GameObject moreGames = Off(Make("MoreGames", home));
        manager.GetComponent<StaticPanelGameAPI>().MoreGameStaticanel = moreGames;
        more.content = Make("Content", moreGames).transform;
        // The template stays inactive, so only the copies show; DownloadData turns each copy on.
        more.itemTemplate = Off(Make("Item", moreGames, typeof(Image), typeof(Button)));

        GameObject levels = Make("Levels", canvas, typeof(MoveContent));
        var scroll = levels.GetComponent<MoveContent>();
        MakeButton("Back", levels, gm.Button_BackHome);
        // World 0 is drag-and-drop and world 1 is draw-line, matching the two level panels below.
        MakeButton("DragDropWorld", levels, () => gm.selectWorldButton(0));
        MakeButton("DrawLineWorld", levels, () => gm.selectWorldButton(1));
        gm.dragDropPanelUI = Make("DragDropLevels", levels);
        // The drag-drop level panel starts visible and the draw-line one hidden.
        gm.drawLinePanelUI = Off(Make("DrawLineLevels", levels));
        for (int i = 0; i < levelNames.Length; i++)
        {
            // A copy per pass, because the lambdas must capture level and not the shared loop
            // variable i. i is 4 once the loop ends, so without the copy every button would call
            // selectLevelButton(4).
            int level = i;
            MakeButton(levelNames[i], gm.dragDropPanelUI, () => gm.selectLevelButton(level));
            MakeButton(levelNames[i], gm.drawLinePanelUI, () => gm.selectLevelButton(level));
        }
        // The scroll buttons call MoveContent's own methods and are also stored on it.
        scroll.LeftButton = MakeButton("Left", levels, scroll.LeftMove);
        scroll.RightButton = MakeButton("Right", levels, scroll.RightMove);
        scroll.screenScroll = Make("Scrollbar", levels, typeof(Scrollbar)).GetComponent<Scrollbar>();

        GameObject gamePanel = Make("Game", canvas);
        var topBar = Make("TopBar", gamePanel, typeof(ResolutionManager)).GetComponent<ResolutionManager>();
        topBar.isanchoredPos = true;
        topBar.anchoredPos = new Vector2(0, -132);
        MakeButton("Back", gamePanel, gm.Button_Back);
        gm.help = Off(MakeButton("Help", gamePanel, gm.Button_Help).gameObject);
        GameObject progress = Make("Progress", gamePanel);
        // The bar's fill starts empty. The five hearts, Point1 to Point5, start on
        // sprite_hearts[0], the empty heart.
        gm.pb_filler = MakeImage("Filler", progress, null);
        gm.pb_filler.fillAmount = 0;
        gm.sprite_hearts = new[] { Art("HeartEmpty"), Art("HeartFull") };
        gm.pb_points = Enumerable.Range(1, 5).Select(i => MakeImage("Point" + i, progress, gm.sprite_hearts[0])).ToArray();

        GameObject settings = Make("Settings", canvas);
        audio.soundonff = new[] { Art("SoundOff"), Art("SoundOn") };
        // The sound button's Image is added after MakeButton and starts on soundonff[1], the
        // sound-on art; index 0 is off.
        audio.img_buttonsound = MakeButton("Sound", settings, audio.MuteButton).gameObject.AddComponent<Image>();
        audio.img_buttonsound.sprite = audio.soundonff[1];
        MakeButton("Rate", settings, gm.RateGame);
        MakeButton("Share", settings, gm.ShareGame);
        MakeButton("Quit", settings, gm.QuitGame);
        MakeButton("Home", settings, gm.Button_BackHome);

        // The Animator and animationEventCaller share one object, so the messages the Animator
        // sends from this object reach the caller.
        GameObject reward = Make("Reward", canvas, typeof(Animator), typeof(animationEventCaller));
        gm.anim = reward.GetComponent<Animator>();
        // When isGiftOpenClick is triggered, ___PrintEvent is sent with ChangeSticker after 1.5 s,
        // and again with ShowNextButton after 2.5 s, so the first comes a second before the
        // second. Each is sent only if the Animator is still enabled and active in the hierarchy.
        gm.anim.AddEvent("isGiftOpenClick", 1.5f, "___PrintEvent", "ChangeSticker");
        gm.anim.AddEvent("isGiftOpenClick", 2.5f, "___PrintEvent", "ShowNextButton");
        MakeButton("Gift", reward, gm.Button_OpenGift);
        gm.img_sticker = MakeImage("Sticker", reward, null);
        gm.Btn_next = Off(MakeButton("Next", reward, gm.Button_NextGame).gameObject);

        GameObject album = Make("Album", canvas);
        // Every album sticker starts tinted dark grey, 0.3 of full brightness; clr_stcikerOn,
        // white, leaves a sticker untinted.
        gm.clr_stcikerOff = new Color(0.3f, 0.3f, 0.3f, 1);
        gm.clr_stcikerOn = Color.white;
        gm.img_stickers = Enumerable.Range(1, 6).Select(i => MakeImage("Sticker" + i, album, Art("Sticker" + i))).ToArray();
        foreach (Image sticker in gm.img_stickers) sticker.color = gm.clr_stcikerOff;
        MakeButton("Close", album, gm.Button_BackHome);
        // The six panels in this order, home at index 0 to album at 5; the HUD and the two world
        // roots are not in it.
        gm.panelArray = new[] { home, levels, gamePanel, settings, reward, album };

        // Loading sits under a HUD object on the Canvas, starts hidden and holds the Message text
        // that Showhud sets.
        hud.loading = Off(Make("Loading", Make("HUD", canvas)));
        hud.message = Make("Message", hud.loading, typeof(Text)).GetComponent<Text>();

        // The drag-drop world sits outside the Canvas, so its objects have plain Transforms and
        // world positions; it starts hidden.
        GameObject dragDrop = gm.dragDrop = Off(Make("DragNDrop", root));
        game.mainPS = Make("MainPS", dragDrop, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // One particle system shared by all three real pieces.
        var fixPS = Make("FixPS", dragDrop, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        var train = Make("Train", dragDrop, typeof(TrainMove), typeof(Animator), typeof(AudioSource)).GetComponent<TrainMove>();
        // x 17 lies far outside the default view, which reaches only 2.8125 units either side of
        // the camera.
        train.transform.position = new Vector3(17, -3);
        train.Wheels = train.GetComponent<Animator>();
        train.TrainSound = train.GetComponent<AudioSource>();
        train.smokeTrain = Make("Smoke", train.gameObject, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // The real pieces and their anchors are children of the train, so they move with it; the
        // shadows and their anchors stay on the world.
        GameObject realAnchors = Make("RealAnchors", train.gameObject), reals = Make("Reals", train.gameObject);
        GameObject shadowAnchors = Make("ShadowAnchors", dragDrop), shadows = Make("Shadows", dragDrop);
        var realPool = manager.GetComponent<RealNewObjectPooler>();
        var shadowPool = manager.GetComponent<ShadowNewObjectPooler>();
        for (int i = 1; i <= 3; i++)
        {
            // x = 2i - 4 gives -2, 0 and 2; real anchors lie on y 0 relative to the train, shadow
            // anchors on y 2.
            realPool.pooledObjects.Add(Anchor(i.ToString(), realAnchors, 2 * i - 4, 0));
            shadowPool.pooledObjects.Add(Anchor(i.ToString(), shadowAnchors, 2 * i - 4, 2));
            var real = Pulse(Make(i.ToString(), reals, typeof(SpriteRenderer), typeof(AudioSource), typeof(Collider2D), typeof(PickupNRelease)))
                .GetComponent<PickupNRelease>();
            real.objSound = real.GetComponent<AudioSource>();
            real.objectPS = fixPS;
            // A 1.5 box on both pieces. With Collider2D.Overlaps, a real piece and a shadow touch
            // when their centres are less than (1.5 + 1.5) / 2 = 1.5 apart on each axis.
            real.GetComponent<Collider2D>().size = new Vector2(1.5f, 1.5f);
            GameObject shadow = Make(i.ToString(), shadows, typeof(SpriteRenderer), typeof(Collider2D), typeof(GenerateRandPos));
            Pulse(shadow);
            shadow.GetComponent<Collider2D>().size = new Vector2(1.5f, 1.5f);
            // RealSprites and ShadowSprites hold the pieces in the same order, so index i - 1
            // pairs a real piece with its shadow.
            game.RealSprites.Add(real.gameObject);
            game.ShadowSprites.Add(shadow);
        }
        // The hand points from the first real piece to its shadow.
        game.handmove = MakeHand(dragDrop, game.RealSprites[0], game.ShadowSprites[0]);
        game.Hand = game.handmove.gameObject;

        GameObject drawLine = gm.drawLine = Off(Make("DrawLine", root));
        draw.mainDGPS = Make("MainPS", drawLine, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        draw.objPS = Make("ObjPS", drawLine, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        GameObject sourceAnchors = Make("SourceAnchors", drawLine), targetAnchors = Make("TargetAnchors", drawLine);
        var sourcePool = manager.GetComponent<SourcePooledObject>();
        var targetPool = manager.GetComponent<TargetPooledObject>();
        for (int i = 1; i <= 3; i++)
        {
            // Sources sit at x -2 and targets at x 2, on y = 6 - 3i: 3, 0 and -3.
            sourcePool.pooledObjects.Add(Anchor(i.ToString(), sourceAnchors, -2, 6 - 3 * i));
            targetPool.pooledObjects.Add(Anchor(i.ToString(), targetAnchors, 2, 6 - 3 * i));
            draw.sourceSprites.Add(MakeEnd("Source" + i, i, drawLine, typeof(SourceScript)));
            draw.targetSprites.Add(MakeEnd("Target" + i, i, drawLine, typeof(TargetScript)));
        }
        // Wiring waits until both lists are full, since each end needs its twin; every pair is
        // wired both ways.
        for (int i = 0; i < 3; i++)
        {
            Wire(draw.sourceSprites[i], draw.targetSprites[i]);
            Wire(draw.targetSprites[i], draw.sourceSprites[i]);
        }
        // The draw-line hand points from the first source to the first target.
        draw.handmove = MakeHand(drawLine, draw.sourceSprites[0], draw.targetSprites[0]);
        draw.Hand = draw.handmove.gameObject;

        return root;
    }

    /// <summary>
    /// Builds one end of a draw-line pair: a pulsing sprite with sound and the given script. Its
    /// children come in a fixed order: Point at index 0, Line at 1 and an inactive Glow at 2. Wire
    /// reads the Line by that index.
    /// </summary>
    static GameObject MakeEnd(string name, int pair, GameObject world, Type script)
    {
        GameObject end = Make(name, world, typeof(SpriteRenderer), typeof(AudioSource), script);
        Pulse(end);
        // The Point child carries the DrawLine and the collider; both ends of a pair share the
        // pair number in its name.
        Make("Point" + pair, end, typeof(DrawLine), typeof(Collider2D));
        Make("Line", end, typeof(LineRenderer));
        Off(Make("Glow", end));
        return end;
    }

    static void Wire(GameObject end, GameObject twin)
    {
        // The end itself has no DrawLine, so this finds the one on its Point child.
        var line = end.GetComponentInChildren<DrawLine>();
        line.source = end.transform;
        // source is the end's transform, point is the Point child's, and target is the other
        // end's.
        line.point = line.transform;
        line.target = twin.transform;
        // Child 1 is the Line made by MakeEnd; reordering MakeEnd's children would hand DrawLine
        // the wrong object.
        line.Line = end.transform.GetChild(1).gameObject;
        line.objSound = end.GetComponent<AudioSource>();
    }

    /// <summary>Every public List field starts empty, as Unity's inspector gives it.</summary>
    static void EmptyLists(MonoBehaviour script)
    {
        // Arrays are skipped because they also implement IList but need a length to be created.
        // Every other IList field is replaced by a new instance from its parameterless
        // constructor, dropping anything it held.
        foreach (FieldInfo field in script.GetType().GetFields())
            if (typeof(IList).IsAssignableFrom(field.FieldType) && !field.FieldType.IsArray)
                field.SetValue(script, Activator.CreateInstance(field.FieldType));
    }
}
