/*
 * Asset that adds the weight FishData.GenerateWeight returns to a running score each time
 * ReelingGame reports a reeled fish, subscribing in Awake and unsubscribing in OnDisable.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScoreTracker")]
public class ScoreTracker : ScriptableObject
{
    private float score;

    public float GetScore
    {
        get
        {
            return score;
        }
    }

    private void Awake()
    {
        ReelingGame.OnFishReeled += IncrementScore;
    }

    private void OnDisable()
    {
        ReelingGame.OnFishReeled -= IncrementScore;
    }

    private void IncrementScore(FishData fishData)
    {
        score += fishData.GenerateWeight();
    }
}
