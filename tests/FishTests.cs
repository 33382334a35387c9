/*
 * Builds a scene with one Fish prefab bounded to x in -1 to 1 and a spawner holding two FishData
 * and two positions, then checks that each data gets its own fish at its position and that a fish
 * swims to one bound, flips its sprite, and swims back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FishTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from a reset engine.
    /// </summary>
    public FishTests() => Engine.Reset();

    [Fact]
    public void SpawnerSpawnsOneFishPerDataAndFishTurnAtTheirBounds()
    {
        var data = new List<FishData> { ScriptableObject.CreateInstance<FishData>(), ScriptableObject.CreateInstance<FishData>() };
        Engine.AddScene("Sea", () =>
        {
            var prefab = Engine.Prefab(new GameObject("Fish"));
            prefab.AddComponent<SpriteRenderer>();
            var fish = prefab.AddComponent<Fish>();
            fish.MinX = -1f;
            fish.MaxX = 1f;
            fish.RandomLessThan = -1;
            var spawner = new GameObject("FishSpawner").AddComponent<FishSpawner>();
            spawner.FishTypes = data;
            spawner.Positions = new List<Vector2> { new Vector2(0f, -2f), new Vector2(0.5f, -3f) };
            spawner.FishPrefab = prefab;
        });
        SceneManager.LoadScene("Sea");
        // The load takes effect at the end of a frame, so frames are run before the spawned fish
        // are looked up.
        Engine.Frames(2);

        var spawned = Object.FindObjectsOfType<Fish>();
        Assert.Equal(2, Object.FindObjectOfType<FishSpawner>().FishAmount);
        // The spawned fish are expected in the same order as the data list, and the second one at
        // the second position's y of -3.
        Assert.Equal(new[] { data[0], data[1] }, new[] { spawned[0]._FishData, spawned[1]._FishData });
        Assert.Equal(-3f, spawned[1].transform.position.y);
        var first = spawned[0];
        var sprite = first.GetComponent<SpriteRenderer>();
        Assert.False(sprite.flipX);

        // At the 0.02 s frames, 55 frames is 1.1 s, by which time the first fish must be near the
        // right bound of 1 with its sprite flipped.
        Engine.Frames(55);
        Assert.InRange(first.transform.position.x, 0.8f, 1.02f);
        Assert.True(sprite.flipX);

        // A further 2 s must bring it to the left bound and unflip the sprite.
        Engine.Frames(100);
        Assert.InRange(first.transform.position.x, -1.02f, -0.8f);
        Assert.False(sprite.flipX);
    }
}
