/*
 * Plays the game on the scenes Scenes.Register adds, with each test resetting the engine, seeding
 * Random with 1 and loading a scene by build index. Each test then drives the game with simulated
 * key taps and holds, animation events fired by name and counted frames, and checks states, camera
 * presets, mixer snapshots, texts and playing clips. The helpers read the state those checks need:
 * the names of playing clips, the single GameManager, and the reeling bar's fill. HookFish moves a
 * fish onto the hook and runs a frame so the contact takes effect.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using State = GameManager.GameState;

/// <summary>The game played on the example's scenes, with the keys and events the example gives.</summary>
public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    /// <summary>
    /// Two frames are run so the loaded scene has built and run once before the test looks at it.
    /// </summary>
    static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frames(2);
    }

    /// <summary>
    /// The result follows FindObjectsOfType's order, and the tests compare whole arrays, so both
    /// the order and the count of playing clips matter.
    /// </summary>
    static string[] Playing() => Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();

    static GameManager Manager => Object.FindObjectOfType<GameManager>();

    static Fish HookFish(int index = 0)
    {
        var fish = Object.FindObjectsOfType<Fish>()[index];
        fish.transform.position = Object.FindObjectOfType<Hook>().transform.position;
        Engine.Frame();
        return fish;
    }

    /// <summary>
    /// Reads the fill of the first Image under the ReelingGame, which is the bar the keys fill and
    /// drain.
    /// </summary>
    static float Bar => Object.FindObjectOfType<ReelingGame>().GetComponentInChildren<UnityEngine.UI.Image>().fillAmount;

    [Fact]
    public void PlayButtonAnimatesPlaysItsSoundsAndLoadsSceneOne()
    {
        Load(0);
        var button = Object.FindObjectOfType<ButtonAnimator>();
        var animator = button.GetComponent<Animator>();

        Program.Fire(button, "Hover");
        Assert.True(animator.GetBool("hover"));
        Assert.Equal(new[] { "hover" }, Playing());

        Program.Fire(button, "Click");
        Assert.True(animator.GetBool("clicked"));
        Assert.Equal(new[] { "hover", "click" }, Playing());

        Program.Fire(button, "LoadItBoy");
        Assert.Equal("SplashScene", Engine.SceneName);
    }

    [Fact]
    public void IntroTypesEachLineThenFadesOutAndLoadsTheGame()
    {
        Load(2);
        var text = Object.FindObjectOfType<TextMeshProUGUI>();
        // For each story line, the typewriter sound must already be playing once the first
        // character shows, and the loop waits for the full line before going on to the next one.
        foreach (var line in Scenes.Story)
        {
            Program.Until(() => text.text.Length == 1);
            Assert.Contains("typewriter", Playing());
            Program.Until(() => text.text == line);
        }
        // The fader appears while the text scene is still loaded; one frame later it must be
        // fading out (fadeState 1) before GameScene loads.
        Program.Until(() => Object.FindObjectOfType<Fader>());
        Engine.Frame();
        Assert.Equal(1, Object.FindObjectOfType<Fader>().GetComponent<Animator>().GetInteger("fadeState"));
        Assert.Equal("TextScene", Engine.SceneName);
        Program.Until(() => Engine.SceneName == "GameScene");
    }

    [Fact]
    public void StatesSwitchCameraPresetsAndSnapshotsUntilGameOver()
    {
        Load(3);
        var camera = Object.FindObjectOfType<CameraController>();
        Assert.Equal((State.Scenic, 0, "calm"), (Manager.CurrentState, camera.CameraIndex, AudioMixerSnapshot.Active.name));

        Program.Tap(KeyCode.Mouse0);
        Assert.Equal((State.Focused, 1), (Manager.CurrentState, camera.CameraIndex));
        // gap is the camera's signed distance from x = 5, negative because the camera starts to
        // its left. After 10 frames the gap must have closed by at least 0.5 but still be at least
        // 0.1 short, so the camera eases toward x = 5 instead of jumping there.
        float gap = camera.transform.position.x - 5f;
        Engine.Frames(10);
        Assert.InRange(camera.transform.position.x - 5f, gap + 0.5f, -0.1f);
        Assert.InRange(camera.GetComponent<Cinemachine.CinemachineVirtualCamera>().m_Lens.OrthographicSize, 4.1f, 5.9f);

        Manager.SetStateMinigame();
        Assert.Equal((0, "active"), (camera.CameraIndex, AudioMixerSnapshot.Active.name));
        // The minigame must still be running after 95 frames (1.9 s) and must have ended by 105
        // (2.1 s), falling back to Scenic.
        Engine.Frames(95);
        Assert.Equal(State.Minigame, Manager.CurrentState);
        Engine.Frames(10);
        Assert.Equal(State.Scenic, Manager.CurrentState);

        Manager.SetStateCaughtFish();
        Assert.Equal(2, camera.CameraIndex);
        // J cycles the presets from 2 to 0 and then to 1.
        Program.Tap(KeyCode.J);
        Assert.Equal(0, camera.CameraIndex);
        Program.Tap(KeyCode.J);
        Assert.Equal(1, camera.CameraIndex);

        Manager.SwitchState(State.GameOver);
        Assert.Equal((0, "silent"), (camera.CameraIndex, AudioMixerSnapshot.Active.name));
        // Once the game is over, neither a direct call nor a click may leave GameOver.
        Manager.SetStateFocused();
        Program.Tap(KeyCode.Mouse0);
        Assert.Equal(State.GameOver, Manager.CurrentState);
    }

    [Fact]
    public void ALongerHoldCastsFasterTheHookSinksAndReelingBringsItHome()
    {
        Load(3);
        // The fish are removed so the hook can fly and sink without catching anything.
        foreach (var fish in Object.FindObjectsOfType<Fish>()) Object.Destroy(fish.gameObject);
        var hook = Object.FindObjectOfType<Hook>();
        var holder = Object.FindObjectOfType<HookHolder>().GetComponent<Animator>();
        Program.Tap(KeyCode.Mouse0);

        Program.Hold(KeyCode.Mouse0, 5);
        float shortCast = hook.Body.velocity.magnitude;
        Program.ReelHome();
        // A 40-frame hold must cast more than 2 units per second faster than a 5-frame hold.
        Program.Hold(KeyCode.Mouse0, 40);
        float longCast = hook.Body.velocity.magnitude;
        Assert.True(longCast > shortCast + 2f);

        float rise = hook.Body.velocity.y;
        Engine.Frames(10);
        // A drop of 1 in vertical speed over 10 frames of 0.02 s is a downward pull of 5 units per
        // second squared.
        Assert.Equal(rise - 1f, hook.Body.velocity.y, 3);
        Program.Until(() => holder.GetBool("Submerged"));
        Engine.Frames(60);
        // Once the hook is submerged, it must settle to a straight sink at 1 unit per second with
        // no sideways drift.
        Assert.Equal(-1f, hook.Body.velocity.y, 1);
        Assert.Equal(0f, hook.Body.velocity.x, 1);

        Program.ReelHome();
        Assert.Equal(Vector3.zero, hook.transform.localPosition);
        Assert.Equal(Vector2.zero, hook.Body.velocity);
    }

    [Fact]
    public void AHookedFishStartsTheReelingGameOnce()
    {
        Load(3);
        var game = Object.FindObjectOfType<CatchListener>().game;
        Assert.False(game.gameObject.activeSelf);

        HookFish();
        Assert.Equal(State.Minigame, Manager.CurrentState);
        Assert.True(game.gameObject.activeSelf);
        Program.Tap(KeyCode.W);

        HookFish(1);
        // The bar is read after a second fish touches the hook, which by the test's name must not
        // start the game over.
        Assert.InRange(Bar, 0.35f, 0.4f);
    }

    [Fact]
    public void RightKeysFillTheBarWrongKeysDrainItAndAFullBarCatchesTheFish()
    {
        Load(3);
        var fish = HookFish();
        float start = Bar;
        Program.Tap(KeyCode.W);
        // One right key adds 0.1, and 0.01 drains during the tap.
        Assert.Equal(start + 0.1f - 0.01f, Bar, 3);
        Program.Tap(KeyCode.W);
        // The second W is a wrong key, which takes 0.2, and another 0.01 drains.
        Assert.Equal(start + 0.1f - 0.2f - 0.02f, Bar, 3);

        foreach (var key in new[] { KeyCode.A, KeyCode.S, KeyCode.D }) Program.Tap(key);
        // After the remaining right keys, reeling must catch the fish. The fish is then destroyed,
        // the spawner's count drops from 2 to 1, and the catch screen object appears.
        Program.Reel();
        Assert.True(fish == null);
        Assert.Equal(1, Object.FindObjectOfType<FishSpawner>().FishAmount);
        Assert.NotNull(Object.FindObjectOfType<FishCaught>());
        Assert.Equal(State.FishCaught, Manager.CurrentState);
    }

    [Fact]
    public void AnEmptyBarLosesAndAnotherGamesLossLeavesThisGameOpen()
    {
        Load(3);
        var fish = HookFish();
        var game = Object.FindObjectOfType<CatchListener>().game;
        // The copied game's bar is empty, as asserted below, and within a frame the state falls
        // back to Scenic; the original game must still stay open.
        var other = Object.Instantiate(game.gameObject);
        Engine.Frame();
        Assert.True(game.gameObject.activeSelf);
        Assert.Equal(State.Scenic, Manager.CurrentState);
        Program.Tap(KeyCode.W);
        Assert.Equal(0f, other.GetComponentInChildren<UnityEngine.UI.Image>().fillAmount);

        // Left alone, the original bar drains until the game closes, leaving the fish alive and
        // both fish counted.
        Program.Until(() => !game.gameObject.activeSelf);
        Assert.Equal(State.Scenic, Manager.CurrentState);
        Assert.True(fish != null);
        Assert.Equal(2, Object.FindObjectOfType<FishSpawner>().FishAmount);
    }

    [Fact]
    public void CatchScreenShowsTheFishAndTheScoreAddsItsWeight()
    {
        Load(3);
        var data = HookFish()._FishData;
        Program.Reel();
        // GenerateWeight keeps returning the rolled weight until Reset, so this reads the weight
        // the score added without rolling a new one.
        float weight = data.GenerateWeight();
        Assert.Equal(weight, Scenes.Score.GetScore);

        var caught = Object.FindObjectOfType<FishCaught>();
        Program.Fire(caught, "StartYCS");
        var screen = Object.FindObjectOfType<YCS>();
        var texts = Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => t.text).ToArray();
        // The expected text order is the name twice, then the description, then the weight with
        // two decimals and a kg suffix.
        Assert.Equal(new[] { data.GetName(), data.GetName(), data.GetDesc(), weight.ToString("0.00") + "kg" }, texts);
        Assert.Matches(@"^\d+\.\d\dkg$", texts[3]);

        var output = Console.Out;
        var log = new StringWriter();
        // Standard output is captured because LogError prints there. Output is restored before
        // asserting, so a failing assertion cannot leave it redirected.
        Console.SetOut(log);
        Object.Instantiate(caught.gameObject);
        Engine.Frame();
        Console.SetOut(output);
        Assert.Contains("FishCaught NOT INITIALIZED", log.ToString());

        int sounds = Playing().Length;
        // PlayWater must not change how many clips are playing.
        Program.Fire(screen, "PlayWater");
        Assert.Equal(sounds, Playing().Length);
        Program.Fire(screen, "FishName", "RevealFish");
        Assert.Contains("fish name", Playing());
        Engine.Frames(40);
        Assert.True(Object.FindObjectsOfType<ParticleSystem>().Length > 1);

        // These events stop the particles, reset the fish data so its weight rolls again, and
        // return the manager to Scenic.
        Program.Fire(screen, "StopEffects", "ResetSO", "StateResetGM");
        Assert.False(screen.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.NotEqual(weight, data.GenerateWeight());
        Assert.Equal(State.Scenic, Manager.CurrentState);

        // This catches the second of the two fish. With no fish left, StateResetGM must now end in
        // GameOver instead of Scenic.
        HookFish();
        Program.Reel();
        Assert.Equal(State.FishCaught, Manager.CurrentState);
        Program.Fire(screen, "StateResetGM");
        Assert.Equal(State.GameOver, Manager.CurrentState);
    }

    [Fact]
    public void GameOverHidesThePlayerAndPlaysTheOutroThenTheTitle()
    {
        Load(3);
        var player = GameObject.FindWithTag("Player");
        Object.FindObjectOfType<FishSpawner>().SetGameOverState();
        // One frame after the spawner's game-over call, the message shows but the player is still
        // active; the player is hidden only once the outro appears.
        Engine.Frame();
        Assert.Equal("No fish left!", Object.FindObjectOfType<TextMeshProUGUI>().text);
        Assert.True(player.activeSelf);

        Program.Until(() => Object.FindObjectOfType<OutroSoundScript>());
        Assert.False(player.activeSelf);
        var outro = Object.FindObjectOfType<OutroSoundScript>();
        Program.Fire(outro, "Rodthrow", "PlayerStep");
        Assert.Equal(new[] { "rod throw", "player step" }, Playing());

        Program.Until(() => Object.FindObjectOfType<Initializer>());
        Program.Fire(Object.FindObjectOfType<Initializer>(), "Init");
        // After Init, the expected texts are the game-over message followed by the two end lines.
        Assert.Equal(new[] { "No fish left!", "The End", "Thanks for playing" }, Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => t.text));
    }

    [Fact]
    public void DestroySelfWaitsForItsTimeOrForDestroyMeAndSoundTestPlaysOnSpace()
    {
        Load(0);
        var timed = new GameObject("Timed");
        timed.AddComponent<DestroySelf>();
        var waiting = new GameObject("Waiting");
        waiting.AddComponent<DestroySelf>().Set("timedDestruction", false);
        // The timed object must survive 45 frames (0.9 s) and be gone by 55 (1.1 s).
        Engine.Frames(45);
        Assert.True(timed != null);
        Engine.Frames(10);
        Assert.True(timed == null);

        // With timed destruction off, the object waits until DestroyMe and then takes the same
        // delay.
        Program.Fire(waiting.GetComponent<DestroySelf>(), "DestroyMe");
        Engine.Frames(45);
        Assert.True(waiting != null);
        Engine.Frames(10);
        Assert.True(waiting == null);

        // Space in scene 0 must start the test clip, and it must be the only clip playing.
        Program.Tap(KeyCode.Space);
        Assert.Equal(new[] { "test" }, Playing());
    }
}
