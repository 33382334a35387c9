/*
 * Checks that TimedSpawn creates its prefab after SpawnDelay and later loads TextScene, counting
 * frames at 0.02 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests
{
    public SplashTests() => Engine.Reset();

    [Fact]
    public void TimedSpawnSpawnsAfterItsDelayThenLoadsTheTextScene()
    {
        Engine.AddScene("SplashScene", () =>
        {
            var timed = new GameObject("TimedSpawn").AddComponent<TimedSpawn>();
            timed.spawn = Engine.Prefab(new GameObject("Logo"));
            timed.spawn.AddComponent<SpriteRenderer>();
            timed.SpawnDelay = 0.5f;
            timed.ChangeSceneDelay = 1f;
        });
        Engine.AddScene("TextScene", () => { });
        SceneManager.LoadScene("SplashScene");
        // The 0.5 s spawn delay is 25 frames, so the logo must be absent after 24 frames and
        // present after 27.
        Engine.Frames(24);
        Assert.Null(Object.FindObjectOfType<SpriteRenderer>());

        Engine.Frames(3);
        Assert.NotNull(Object.FindObjectOfType<SpriteRenderer>());

        // The scene must still be SplashScene at 72 frames (1.44 s) and TextScene by 82 (1.64 s),
        // a window that holds the 1.5 s sum of the two delays.
        Engine.Frames(45);
        Assert.Equal("SplashScene", Engine.SceneName);
        Engine.Frames(10);
        Assert.Equal("TextScene", Engine.SceneName);
    }
}
