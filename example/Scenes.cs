// The engine's part: builds each scene's objects, prefabs and assets in code, the way the engine's loader
// would from the scene files, and registers the scenes in build order. Art is a blank placeholder.
using System.Collections.Generic;
using Cinemachine;
using Sonity;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The water's layer. As a mask, 1 &lt;&lt; 4 = 16 gives the hook's floatingLayers, so that
    /// mask selects the water object's layer.
    /// </summary>
    public const int WaterLayer = 4;
    public static readonly List<string> Story = new List<string> { "Dawn on the lake.", "The fish are biting." };
    /// <summary>
    /// One KeyListener is made per key in this order, and Program presses the keys in the same
    /// order.
    /// </summary>
    public static readonly KeyCode[] ReelKeys = { KeyCode.W, KeyCode.A, KeyCode.S, KeyCode.D };
    public static ScoreTracker Score { get; private set; }

    public static void Register()
    {
        // One instance is kept for the whole run across scene loads; Program reads it for the
        // printed scores.
        Score = ScriptableObject.CreateInstance<ScoreTracker>();
        // The order of registration is the build index: TitleScene 0, SplashScene 1, TextScene 2,
        // GameScene 3.
        Engine.AddScene("TitleScene", Title);
        Engine.AddScene("SplashScene", Splash);
        Engine.AddScene("TextScene", Text);
        Engine.AddScene("GameScene", Game);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = parent ? parent.transform : null;
        // The position is set after parenting, so x and y are local: Bouy at (6, 6) under Water at
        // (0, -6) sits at world (6, 0).
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// Prefab takes the object and its children out of the scene list, so only clones made from it
    /// are updated.
    /// </summary>
    static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));

    /// <summary>
    /// Every clip lasts 0.5 seconds, so a SimpleAudioEvent holder lives that long.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };

    static SimpleAudioEvent Audio(string name) => ScriptableObject.CreateInstance<SimpleAudioEvent>().Set("clip", Clip(name));

    static SoundEvent Sound(string name)
    {
        var sound = ScriptableObject.CreateInstance<SoundEvent>();
        sound.name = name;
        sound.clip = Clip(name);
        return sound;
    }

    static GameObject Message(string name, string text)
    {
        var message = Prefab(name);
        message.AddComponent<TextMeshProUGUI>().text = text;
        return message;
    }

    static void Title()
    {
        var play = Make("Play");
        play.AddComponent<Animator>();
        play.AddComponent<ButtonAnimator>().Set("hoverSound", Audio("hover")).Set("clickSound", Audio("click"));
        play.AddComponent<LoadScene>();
        Make("SoundTest").AddComponent<SoundTest>().Set("ae", Audio("test"));
    }

    static void Splash()
    {
        var timed = Make("TimedSpawn").AddComponent<TimedSpawn>();
        timed.spawn = Prefab("Logo");
        timed.spawn.AddComponent<SpriteRenderer>().sprite = new Sprite();
        timed.SpawnDelay = 1f;
        timed.ChangeSceneDelay = 2f;
    }

    static void Text()
    {
        var fade = Prefab("FadeOut");
        fade.AddComponent<Animator>();
        fade.AddComponent<Fader>().fadeState = 1;
        var story = Make("Story");
        // TextWriter gets its own copy of Story, so anything done to that list leaves the lines
        // Program compares against unchanged.
        story.AddComponent<TextWriter>().Set("textmesh", story.AddComponent<TextMeshProUGUI>()).Set("story", new List<string>(Story))
            .Set("FadeOut", fade).typeWritter = Sound("typewriter");
    }

    static void Game()
    {
        var fish = new List<FishData> { FishType("Perch", "Striped and greedy.", 0.8f, 2.4f), FishType("Pike", "Long teeth, short temper.", 2f, 6f) };

        // The player comes first, so a click that focuses the game is not also taken as a cast.
        var holder = Make("Player", null, 0f, 2f);
        // The Player tag lets FindWithTag look the holder up; FindWithTag returns the first live
        // object with that tag.
        holder.tag = "Player";
        holder.AddComponent<Animator>();
        holder.AddComponent<LineRenderer>();
        var hookObject = Make("Hook", holder);
        hookObject.AddComponent<Rigidbody2D>();
        hookObject.AddComponent<Collider2D>().size = new Vector2(0.3f, 0.3f);
        var hook = hookObject.AddComponent<Hook>().Set("floatingLayers", (LayerMask)(1 << WaterLayer));
        hook.waterIMP = Sound("water impact");
        hook.waterSplash = Sound("water splash");
        // castDirection (0.8, 0.6) has length 1, since 0.64 + 0.36 = 1.
        holder.AddComponent<HookHolder>().Set("hook", hook).Set("caster", Make("Caster", holder).AddComponent<Animator>())
            .Set("chargeImage", Make("Charge", Make("Meter", holder)).AddComponent<Image>())
            .Set("castDirection", new Vector2(0.8f, 0.6f)).Set("castForces", new Vector2(2f, 8f)).Set("reelSpeed", 3f);

        var outro = Prefab("Outro");
        outro.AddComponent<Animator>();
        var outroSounds = outro.AddComponent<OutroSoundScript>();
        outroSounds.rodThrow = Sound("rod throw");
        outroSounds.playerStep = Sound("player step");
        outroSounds.playerJump = Sound("player jump");
        outroSounds.waterSplash = Sound("water splash");
        outroSounds.playerCloth = Sound("player cloth");
        outroSounds.rodSplash = Sound("rod splash");
        var title = Prefab("Title");
        title.AddComponent<Initializer>().Set("init", new[] { Message("TheEnd", "The End"), Message("Credits", "Thanks for playing") });
        var gameOver = Make("GameOver");
        gameOver.AddComponent<GameOverHandler>().Set("outOfFish", Message("OutOfFish", "No fish left!")).Set("suicide", outro)
            .Set("title", title).Set("waitUntilTitle", 4f);
        // Deactivated while the scene is built, so its behaviours get no Awake and no updates
        // until something calls SetActive(true) on it.
        gameOver.SetActive(false);
        var manager = Make("GameManager");
        manager.tag = "GameController";
        manager.AddComponent<GameManager>().Set("gameOvermanager", gameOver).Set("fd", fish.ToArray())
            .Set("calm", new AudioMixerSnapshot { name = "calm" }).Set("active", new AudioMixerSnapshot { name = "active" })
            .Set("silent", new AudioMixerSnapshot { name = "silent" });

        var view = Make("Camera");
        view.AddComponent<CinemachineVirtualCamera>().m_Lens.OrthographicSize = 6f;
        var cameraController = view.AddComponent<CameraController>();
        cameraController.CameraPositions = new List<CameraData> { Preset(0f, 0f, 6f), Preset(5f, -1f, 4f), Preset(0f, 1f, 3f) };
        view.AddComponent<camtest>().Set("cc", cameraController);
        view.AddComponent<ParrallaxEye>();
        var sky = Make("Clouds", null, 0f, 6f);
        // The clouds sit at local x -4 and 3 under the sky, which puts them at world (-4, 6) and
        // (3, 6).
        sky.AddComponent<CloudMover>().Set("clouds", new[] { Make("Cloud", sky, -4f).transform, Make("Cloud", sky, 3f).transform }).Set("windSpeed", 0.5f);
        Make("Mountains", null, 0f, 3f).AddComponent<ParallaxTarget>().Set("followAmount", new Vector2(4f, 8f));

        var water = Make("Water", null, 0f, -6f);
        water.layer = WaterLayer;
        // The hook starts at the player's (0, 2). Against this 40 by 12 box centred at (0, -6),
        // the vertical gap must be under (0.3 + 12) / 2 = 6.15, so the hook touches the water once
        // its y drops below 0.15.
        water.AddComponent<Collider2D>().size = new Vector2(40f, 12f);
        Make("Bouy", water, 6f, 6f).AddComponent<Bouy>();

        var fishPrefab = Prefab("Fish");
        fishPrefab.AddComponent<SpriteRenderer>().sprite = new Sprite();
        fishPrefab.AddComponent<Collider2D>().size = new Vector2(1.2f, 0.8f);
        var swimmer = fishPrefab.AddComponent<Fish>();
        swimmer.MinX = 3f;
        swimmer.MaxX = 9f;
        swimmer.Amplitude = 0.3f;
        var spawner = Make("FishSpawner").AddComponent<FishSpawner>().Set("fishSpeeds", new Vector2(1f, 2f)).Set("turnDelays", new Vector2(1f, 3f));
        spawner.FishTypes = fish;
        spawner.Positions = new List<Vector2> { new Vector2(4f, -1.5f), new Vector2(8f, -2.5f) };
        spawner.FishPrefab = fishPrefab;

        var game = Make("ReelingGame");
        game.AddComponent<Animator>();
        var fill = Make("Fill", game).AddComponent<Image>();
        // The bar starts at 0.3; Program prints this fill when a round is won or lost.
        fill.fillAmount = 0.3f;
        var listeners = new List<KeyListener>();
        foreach (var key in ReelKeys)
        {
            var listener = Make("Key " + key, game);
            listener.AddComponent<Animator>();
            // startSelected is true only for the first listener, W, because the list is still
            // empty on that pass.
            listeners.Add(listener.AddComponent<KeyListener>().Set("keys", new List<KeyCode> { key }).Set("eventSprite", new Sprite())
                .Set("startSelected", listeners.Count == 0));
        }
        // winObject is a FishCaught prefab built by Catch, and its catch screen lives in a
        // separate prefab.
        var reeling = game.AddComponent<ReelingGame>().Set("reelingListeners", listeners).Set("desiredHits", 10).Set("lossOnMiss", 2)
            .Set("lossPerSecond", 0.5f).Set("progressFill", fill).Set("EventImage", Make("Event", game).AddComponent<Image>())
            .Set("winObject", Catch());
        reeling.rodClick = Sound("rod click");
        reeling.rodSong = Sound("rod song");
        reeling.rodWin = Sound("rod win");
        Make("CatchListener").AddComponent<CatchListener>().game = reeling;
    }

    static FishData FishType(string name, string description, float weightMin, float weightMax)
        => ScriptableObject.CreateInstance<FishData>().Set("fishName", name).Set("fishDesc", description)
            .Set("weightMin", weightMin).Set("weightMax", weightMax).Set("fish", new Sprite());

    static CameraData Preset(float x, float y, float scale)
    {
        var preset = ScriptableObject.CreateInstance<CameraData>();
        // z is -10 for every preset; only x, y and scale differ between them.
        preset.Pos = new Vector3(x, y, -10f);
        preset.Scale = scale;
        preset.Speed = 2f;
        return preset;
    }

    static FishCaught Catch()
    {
        var screen = Prefab("YouCaughtScreen");
        // Labels are made in the order Name, Name2, Desc, Weight, which is the order Program
        // relies on when it indexes the screen's texts.
        TextMeshProUGUI Label(string name) => Make(name, screen).AddComponent<TextMeshProUGUI>();
        screen.AddComponent<YCS>().Set("fishSprite", Make("Fish", screen).AddComponent<Image>()).Set("fishName", Label("Name"))
            .Set("fishName2", Label("Name2")).Set("fishDesc", Label("Desc")).Set("fishWeight", Label("Weight"))
            .Set("minTimeFirework", 0.2f).Set("maxTimeFirework", 0.6f).Set("fireworkEffect", Firework()).Set("fireworkEffectAnim", Firework());
        Make("Sparkles", screen).AddComponent<ParticleSystem>();
        screen.AddComponent<DestroySelf>().Set("timedDestruction", false).Set("timeUntilDestroy", 0.5f);
        // The water sound is left unset, which LocalSoundYCS allows.
        var sounds = screen.AddComponent<LocalSoundYCS>();
        sounds.fishName = Sound("fish name");
        // Start and stop share one sound event, as do glitterPlay and glitterStop below.
        sounds.stopFishName = sounds.fishName;
        sounds.fishNameVox = Sound("fish name vox");
        sounds.glitterPlay = Sound("glitter");
        sounds.glitterStop = sounds.glitterPlay;
        sounds.fishCan = Sound("fish can");
        sounds.nameSong = Sound("name song");
        sounds.flingRod = Sound("fling rod");
        var caught = Prefab("FishCaught");
        caught.AddComponent<DestroySelf>().Set("timeUntilDestroy", 2f);
        // The screen is its own prefab rather than a child, so cloning FishCaught leaves this
        // reference pointing at the screen prefab instead of copying it.
        return caught.AddComponent<FishCaught>().Set("YouCaughtScreen", screen);
    }

    static GameObject Firework()
    {
        // Each call builds a new prefab, so the two firework fields in Catch get separate objects.
        var firework = Prefab("Firework");
        firework.AddComponent<ParticleSystem>();
        firework.AddComponent<DestroySelf>();
        return firework;
    }
}
