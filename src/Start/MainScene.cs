/*
 * BuildBegin makes one object holding Begin, and Build makes the main scene. Build first registers
 * the window prefabs and adds an active camera. It then creates each top-level object inactive
 * with Root, fills it with components, child objects and inactive templates, and assigns their
 * fields. Only at the end does it activate the roots, in a fixed order. Picture makes images as
 * sprites of a given size and Clip makes sounds as silent clips of a given length; WindowPrefabs
 * also uses Child and ScaleTween.
 */
using UnityEngine;

/// <summary>
/// The game's start: what the scene assets "Begin" and "main" hold, built in code.
/// Each part is built inactive, its fields wired, then activated, so every Awake sees its fields.
/// </summary>
public static class MainScene
{
    static readonly Color SeaTop = new Color(0.25f, 0.65f, 0.9f);
    static readonly Color SeaBottom = new Color(0.02f, 0.05f, 0.2f);

    public static void BuildBegin()
    {
        new GameObject("Begin").AddComponent<Begin>();
    }

    public static void Build()
    {
        // Runs first so the window prefabs exist before AppMain shows the first window; a repeat
        // call returns early.
        WindowPrefabs.Register();

        GameObject cameraGo = new GameObject("Main Camera");
        // The MainCamera tag is what lets Camera.main find this camera, which stays active from
        // the start.
        cameraGo.tag = "MainCamera";
        cameraGo.transform.position = new Vector3(0, 0, -10);
        Camera camera = cameraGo.AddComponent<Camera>();
        camera.orthographic = true;
        camera.backgroundColor = SeaTop;

        GameObject ui = Root("UI Root");
        ui.AddComponent<UIRoot>();
        ui.AddComponent<uiRoot>();

        GameObject sound = Root("SoundMgr");
        BuildSound(sound);

        GameObject ads = Root("AdsMgr");
        ads.AddComponent<AdsMgr>();

        GameObject play = Root("GamePlay");
        BuildGamePlay(play, camera);

        GameObject coralGo = Root("Coral");
        Coral coral = coralGo.AddComponent<Coral>();
        coral.corals = new GameObject[] { Template(coralGo, "Coral1"), Template(coralGo, "Coral2") };
        foreach (GameObject c in coral.corals)
        {
            // Each coral template gets a 300 × 200 sprite named after it, Coral1 or Coral2.
            Picture(c, "Sprite", c.name, 300, 200);
        }

        GameObject formGo = Root("FromAnim");
        FromAnim form = formGo.AddComponent<FromAnim>();
        form.form1 = Picture(formGo, "Form1", "cloud", 1024, 200).gameObject;
        form.form2 = Picture(formGo, "Form2", "cloud", 1024, 200).gameObject;
        form.form1.transform.localPosition = new Vector3(0, 450, 5);
        // The two 1024-wide cloud strips sit edge to edge, the second 1024 units to the right,
        // both at y 450 and z 5.
        form.form2.transform.localPosition = new Vector3(1024, 450, 5);

        GameObject app = Root("AppMain");
        app.AddComponent<AppMain>();

        // Awake order: uiRoot needs Camera.main; GamePlay needs UserData and its pools; AppMain shows the first window.
        foreach (GameObject go in new GameObject[] { ui, sound, ads, play, coralGo, formGo, app })
        {
            go.SetActive(true);
        }
    }

    static void BuildSound(GameObject sound)
    {
        SoundMgr soundMgr = sound.AddComponent<SoundMgr>();
        soundMgr.bgm = sound.AddComponent<AudioSource>();
        soundMgr.bgm.loop = true;
        // bgm plays from an AudioSource on the SoundMgr object itself; its 30-second clip is
        // 1,323,000 samples.
        soundMgr.bgm.clip = Clip("bgm", 30);

        // The effect template carries its own AudioSource and stays inactive.
        GameObject effect = Template(sound, "SoundEffect");
        effect.AddComponent<AudioSource>();
        soundMgr.seTemp = effect.AddComponent<SoundEffect>();

        soundMgr.buttonClip = Clip("button", 0.2f);
        soundMgr.fishOutClip = Clip("fishOut", 0.5f);
        soundMgr.rewardClip = Clip("reward", 0.5f);
    }

    static void BuildGamePlay(GameObject play, Camera camera)
    {
        GamePlay gamePlay = play.AddComponent<GamePlay>();

        GameObject playerGo = Child(play, "Player");
        Player player = playerGo.AddComponent<Player>();
        player.playerAnimator = playerGo.AddComponent<Animator>();
        player.mainCamera = camera;
        player.startColor = SeaTop;
        player.endColor = SeaBottom;

        GameObject lineGo = Child(playerGo, "Line");
        // The line hangs 300 below the player at z -1 and starts hidden; it shares the hook object
        // with the player.
        lineGo.transform.localPosition = new Vector3(0, -300, -1);
        player.line = lineGo.AddComponent<Line>();
        player.line.lineRenderer = lineGo.AddComponent<LineRenderer>();
        lineGo.SetActive(false);

        player.hook = Child(playerGo, "Hook");
        player.line.hook = player.hook;
        // The four hook images take the first four names of MainMenuWindow.HookSpriteNames, so
        // that array needs at least four entries.
        player.hook1 = Picture(player.hook, "Hook0", MainMenuWindow.HookSpriteNames[0], 40, 60).gameObject;
        player.hook2 = Picture(player.hook, "Hook1", MainMenuWindow.HookSpriteNames[1], 40, 60).gameObject;
        player.hook3 = Picture(player.hook, "Hook2", MainMenuWindow.HookSpriteNames[2], 40, 60).gameObject;
        player.hook4 = Picture(player.hook, "Hook3", MainMenuWindow.HookSpriteNames[3], 40, 60).gameObject;
        player.hook.SetActive(false);
        gamePlay.player = player;

        GameObject fishMgr = Child(play, "FishMgr");
        gamePlay.fishMgr = fishMgr.AddComponent<FishMgr>();
        GameObject fishGo = Template(fishMgr, "Fish");
        Fish fish = fishGo.AddComponent<Fish>();
        // No sprite name is given, so the fish image starts empty.
        fish.fishSprite = Picture(fishGo, "FishSprite", null, 0, 0);
        fish.shiny = Picture(fishGo, "Shiny", "shiny", 160, 160);
        gamePlay.fishMgr.fishTemplate = fishGo;

        GameObject bubble = Template(play, "BubbleEffect");
        bubble.AddComponent<ParticleSystem>();
        gamePlay.bubbleTemp = bubble.AddComponent<BubbleEffect>();

        GameObject text = Template(play, "TextEffect");
        TextEffect textEffect = text.AddComponent<TextEffect>();
        textEffect.tm = text.AddComponent<TextMesh>();
        ScaleTween(text, 0.5f, 0.2f);
        gamePlay.textEffectTemp = textEffect;

        GameObject price = Template(play, "FishPriceShowEffect");
        FishPriceShowEffect priceShow = price.AddComponent<FishPriceShowEffect>();
        priceShow.spriteRenderer = Picture(price, "FishSprite", null, 0, 0);
        priceShow.tm = Child(price, "Price").AddComponent<TextMesh>();
        TweenPosition rise = price.AddComponent<TweenPosition>();
        // The price rises from y 200 to 400 over one second at z -5, and the tween stays disabled
        // until played.
        rise.from = new Vector3(0, 200, -5);
        rise.to = new Vector3(0, 400, -5);
        rise.duration = 1f;
        rise.enabled = false;
        ScaleTween(price, 0.5f, 0.3f);
        gamePlay.fishPriceShowTemp = priceShow;

        int count = GlobalValues.fishSpriteNames.Length;
        // Normal sprites fill the first half of fishes and gold ones the second, each gold form at
        // its normal index plus count. With 5 names, fishes[2] is normal and fishes[7] is its gold
        // form. goldSpriteNames must be at least as long as fishSpriteNames.
        gamePlay.fishes = new Sprite[count * 2];
        for (int i = 0; i < count; i++)
        {
            gamePlay.fishes[i] = Sprite.Create(GlobalValues.fishSpriteNames[i], new Vector2(128, 64), 1);
            gamePlay.fishes[count + i] = Sprite.Create(GlobalValues.goldSpriteNames[i], new Vector2(128, 64), 1);
        }
    }

    /// <summary>A scale tween from the given size to 1, played by the code (so it waits disabled).</summary>
    internal static TweenScale ScaleTween(GameObject go, float from, float duration)
    {
        TweenScale tween = go.AddComponent<TweenScale>();
        // x and y start at the given size and z stays 1: 0.5 gives (0.5, 0.5, 1).
        tween.from = new Vector3(from, from, 1);
        tween.to = Vector3.one;
        tween.duration = duration;
        tween.enabled = false;
        return tween;
    }

    /// <summary>A top-level object, inactive until the whole scene is wired.</summary>
    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    internal static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the default local position, rotation and scale relative to the
        // parent instead of keeping the world placement.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>An inactive object the game copies (pool, fish and coral templates).</summary>
    static GameObject Template(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        go.SetActive(false);
        return go;
    }

    /// <summary>A sprite renderer with a blank placeholder sprite (none when spriteName is null).</summary>
    static SpriteRenderer Picture(GameObject parent, string name, string spriteName, float width, float height)
    {
        SpriteRenderer renderer = Child(parent, name).AddComponent<SpriteRenderer>();
        if (spriteName != null)
        {
            renderer.sprite = Sprite.Create(spriteName, new Vector2(width, height), 1);
        }
        return renderer;
    }

    static AudioClip Clip(string name, float seconds)
    {
        const int frequency = 44100;
        // The clip is mono and not streamed, with seconds × 44100 samples truncated: 0.2 s gives
        // 8820.
        return AudioClip.Create(name, (int)(seconds * frequency), 1, frequency, false);
    }
}
