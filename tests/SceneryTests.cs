/*
 * Builds a scene with one cloud under a CloudMover with wind speed 10, and a parallax eye and
 * hill, then checks that the cloud moves and wraps and that the hill follows the eye along x only.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneryTests
{
    public SceneryTests() => Engine.Reset();

    [Fact]
    public void CloudsMoveAndWrapAndParallaxTargetsFollowTheEye()
    {
        Transform cloud = null, hill = null;
        Engine.AddScene("Sky", () =>
        {
            cloud = new GameObject("Cloud").transform;
            cloud.localPosition = new Vector3(9.9f, 3f, 0f);
            // The cloud starts at x 9.9, near the right edge, so three further frames carry it
            // past the edge.
            new GameObject("Clouds").AddComponent<CloudMover>().Set("clouds", new[] { cloud }).Set("windSpeed", 10f);
            new GameObject("Eye").AddComponent<ParrallaxEye>().transform.position = new Vector3(10f, 4f, 0f);
            hill = new GameObject("Hill").transform;
            hill.localPosition = new Vector3(1f, 1f, 0f);
            // followAmount has a y of 0, so the hill's y must stay at 1 while its x goes from 1 to
            // 3.
            hill.gameObject.AddComponent<ParallaxTarget>().Set("followAmount", new Vector2(5f, 0f));
        });
        SceneManager.LoadScene("Sky");
        Engine.Frames(2);
        Assert.Equal(10.1f, cloud.localPosition.x, 3);
        Assert.Equal(3f, hill.localPosition.x, 3);
        Assert.Equal(1f, hill.localPosition.y, 3);

        Engine.Frames(3);
        // The cloud must have wrapped from the right side to x -10.5 with its height unchanged.
        Assert.Equal(-10.5f, cloud.localPosition.x, 3);
        Assert.Equal(3f, cloud.localPosition.y);
    }
}
