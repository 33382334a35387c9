/*
 * Checks, with a fixed seed, that a fish weight rolls within weightMin to weightMax, repeats until
 * Reset and changes after it; the assembly attribute keeps every test class serial because they
 * share static engine state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FishDataTests
{
    [Fact]
    public void GenerateWeightRollsWithinItsRangeAndKeepsItUntilReset()
    {
        // The fixed seed makes every roll repeatable, so the inequality after Reset holds on each
        // run.
        Random.InitState(3);
        var fish = ScriptableObject.CreateInstance<FishData>().Set("weightMin", 2f).Set("weightMax", 2.5f);

        float weight = fish.GenerateWeight();
        Assert.InRange(weight, 2f, 2.5f);
        Assert.Equal(weight, fish.GenerateWeight());

        fish.Reset();
        Assert.NotEqual(weight, fish.GenerateWeight());
    }
}
