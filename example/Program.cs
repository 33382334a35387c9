// The start: does the engine's part (scenes, frames, input, animation and UI events) and plays the game
// from the title to game over, as a player would.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Counts every frame run through Frame, across all scenes; Main checks it against its
    /// 100000-frame limit and prints it at the end.
    /// </summary>
    static int frames;

    static void Frame()
    {
        Engine.Frame();
        frames++;
    }

    /// <summary>Runs frames until done, for at most 5 minutes of game time.</summary>
    public static void Until(Func<bool> done)
    {
        for (int i = 0; !done(); i++)
        {
            // If done is still false after 15000 frames, the wait gives up with an exception
            // instead of running on.
            if (i == 15000) throw new TimeoutException("Waited too long.");
            Frame();
        }
    }

    /// <summary>Presses and releases a key before one frame, as a click.</summary>
    public static void Tap(KeyCode key)
    {
        // Both calls land before the frame, so during it the key counts as newly pressed and
        // released but is no longer held.
        Engine.Press(key);
        Engine.Release(key);
        Frame();
    }

    /// <summary>Holds a key for count frames, then releases it for one frame.</summary>
    public static void Hold(KeyCode key, int count)
    {
        Engine.Press(key);
        // The press counts as new only in the first of these frames, because each Frame clears the
        // pressed and released keys at its end.
        for (int i = 0; i < count; i++) Frame();
        Engine.Release(key);
        Frame();
    }

    /// <summary>Calls what animation and UI events would call, a frame apart.</summary>
    public static void Fire(Component target, params string[] events)
    {
        foreach (var name in events)
        {
            // Each message goes to every MonoBehaviour on the target's object. The frame after it
            // lets any timers or scene load it set off run before the next event.
            target.gameObject.SendMessage(name);
            Frame();
        }
    }

    /// <summary>Presses the reeling game's keys in their order, one press every other frame, until it ends.</summary>
    public static void Reel()
    {
        var game = Object.FindObjectOfType<ReelingGame>();
        // The same game object is checked each round, and a destroyed object reads as false, so
        // the loop ends once the game is destroyed or inactive. Keys cycle W, A, S, D: round 5
        // presses ReelKeys[5 % 4], which is A.
        for (int i = 0; game && game.gameObject.activeInHierarchy; i++)
        {
            Tap(Scenes.ReelKeys[i % Scenes.ReelKeys.Length]);
            Frame();
        }
    }

    /// <summary>Holds the reel key until the cast ends or the game leaves Focused.</summary>
    public static void ReelHome()
    {
        var holder = Object.FindObjectOfType<HookHolder>().GetComponent<Animator>();
        var manager = Object.FindObjectOfType<GameManager>();
        Engine.Press(KeyCode.Mouse1);
        Frame();
        Until(() => !holder.GetBool("Active") || manager.CurrentState != GameManager.GameState.Focused);
        Engine.Release(KeyCode.Mouse1);
        Frame();
    }

    public static void Main()
    {
        // A fixed seed makes the random draws repeat on each run.
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        HookHolder.OnFishHooked += fish => Console.WriteLine("Hooked a fish: " + fish._FishData.GetName());
        // OnWon passes no game, so this handler looks the reeling game up itself; OnLost hands the
        // game over.
        ReelingGame.OnWon += () => Console.WriteLine($"Bar full at {Object.FindObjectOfType<ReelingGame>().GetComponentInChildren<Image>().fillAmount:0.00}: won");
        ReelingGame.OnLost += game => Console.WriteLine($"Bar empty at {game.GetComponentInChildren<Image>().fillAmount:0.00}: lost");

        SceneManager.LoadScene(0);
        Frame();
        Frame();
        Console.WriteLine("Title: hover and click Play");
        Fire(Object.FindObjectOfType<ButtonAnimator>(), "Hover", "Click", "LoadItBoy");

        Until(() => Engine.SceneName == "TextScene");
        Console.WriteLine("Splash done");
        int told = 0;
        Until(() =>
        {
            var text = Object.FindObjectOfType<TextMeshProUGUI>();
            // A line is printed only when the text shown equals the next story line in full.
            // Partly typed text is skipped, and each line prints once, in order.
            if (told < Scenes.Story.Count && text && text.text == Scenes.Story[told]) Console.WriteLine("Story: " + Scenes.Story[told++]);
            return Engine.SceneName == "GameScene";
        });

        // Scene loads run at the end of a frame and Start runs at the beginning of the next, so
        // this frame starts the game scene's behaviours before their state is read.
        Frame();
        var manager = Object.FindObjectOfType<GameManager>();
        var holder = Object.FindObjectOfType<HookHolder>().GetComponent<Animator>();
        while (manager.CurrentState != GameManager.GameState.GameOver)
        {
            // frames also counts the title and story frames, so this limit covers the whole run so
            // far.
            if (frames > 100000) throw new TimeoutException("No fish was caught in time.");
            switch (manager.CurrentState)
            {
                case GameManager.GameState.Scenic:
                    Tap(KeyCode.Mouse0);
                    break;
                case GameManager.GameState.Focused:
                    Hold(KeyCode.Mouse0, 25);
                    // After the 25-frame charge, the state has up to 200 frames to change. If it
                    // is still Focused, the hook is reeled in and the next round casts again.
                    for (int i = 0; i < 200 && manager.CurrentState == GameManager.GameState.Focused; i++) Frame();
                    if (manager.CurrentState != GameManager.GameState.Focused) break;
                    ReelHome();
                    break;
                case GameManager.GameState.Minigame:
                    Reel();
                    break;
                case GameManager.GameState.FishCaught:
                    Fire(Object.FindObjectOfType<FishCaught>(), "StartYCS");
                    var screen = Object.FindObjectOfType<YCS>();
                    var texts = Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => t.transform.parent == screen.transform).ToArray();
                    // The screen's labels are cloned in the order Name, Name2, Desc, Weight and
                    // found in that creation order, so indexes 0, 2 and 3 print the name,
                    // description and weight.
                    Console.WriteLine($"You caught: {texts[0].text}, {texts[2].text} {texts[3].text}");
                    Fire(screen, "RevealFish", "FishName", "FishNameVOX", "GlitterPlay", "FishCan", "PlayWater", "FlingRod");
                    for (int i = 0; i < 50; i++) Frame();
                    Fire(screen, "GlitterStop", "StopFishName", "StopEffects", "ResetSO", "StateResetGM", "DestroyMe");
                    Console.WriteLine($"Score: {Scenes.Score.GetScore:0.00}kg");
                    break;
            }
        }

        Until(() => Object.FindObjectOfType<OutroSoundScript>());
        Console.WriteLine($"Game over: \"{Object.FindObjectOfType<TextMeshProUGUI>().text}\", player hidden: {!holder.gameObject.activeSelf}");
        Fire(Object.FindObjectOfType<OutroSoundScript>(), "Rodthrow", "PlayerStep", "PlayerJump", "WaterSplash", "PlayerCloth", "RodSplash");
        Console.WriteLine("Outro played");
        Until(() => Object.FindObjectOfType<Initializer>());
        Fire(Object.FindObjectOfType<Initializer>(), "Init");
        Console.WriteLine("Title: " + string.Join(" / ", Object.FindObjectsOfType<TextMeshProUGUI>().Skip(1).Select(t => t.text)));
        Console.WriteLine($"The end, after {frames} frames, with a score of {Scenes.Score.GetScore:0.00}kg");
    }
}
