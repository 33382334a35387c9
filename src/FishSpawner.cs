/*
 * Spawns one fish per FishTypes entry at start and counts the fish still uncaught. Start pairs
 * each FishData with the same-index entry of Positions and a random speed and turn delay.
 * SpawnFish instantiates and configures the prefab and increments the count. The static
 * ReelingGame.OnWon event decrements the count on each win, and other scripts read it through
 * FishAmount.
 */
using System.Collections.Generic;
using UnityEngine;

public class FishSpawner : MonoBehaviour
{
    /// <summary>
    /// x and y are the inclusive lower and upper bounds of each fish's random move speed.
    /// </summary>
    [SerializeField]
    private Vector2 fishSpeeds = Vector2.one;
    [SerializeField]
    private Vector2 turnDelays = Vector2.one;

    public List<FishData> FishTypes;
    public List<Vector2> Positions;
    public GameObject FishPrefab;

    private int fishLimit;
    private byte fishAmount;

    public byte FishAmount
    {
        get
        {
            return fishAmount;
        }
    }

    private bool done = false;

    private void Awake()
    {
        fishLimit = FishTypes.Count;
        ReelingGame.OnWon += DecreaseRemainingFish;
    }

    private void OnDisable()
    {
        ReelingGame.OnWon -= DecreaseRemainingFish;
    }


    private void Update()
    {
        if (fishAmount == 0 && !done)
        {
            done = true;
        }
    }

    public void SetGameOverState()
    {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>().SwitchState(GameManager.GameState.GameOver);
    }

    private void Start()
    {
        // Positions is indexed in step with FishTypes, so it needs at least as many entries.
        for (int i = 0; i < FishTypes.Count; i++)
        {
            float speed = Random.Range(fishSpeeds.x, fishSpeeds.y);
            float turnDelay = Random.Range(turnDelays.x, turnDelays.y);

            SpawnFish(FishTypes[i], speed, turnDelay, Positions[i]);
        }
    }

    private void SpawnFish(FishData fishData, float speed, float turnDelay, Vector2 pos)
    {
        var fish = Instantiate(FishPrefab, pos, Quaternion.identity).GetComponent<Fish>();
        fish._FishData = fishData;
        fish.MoveSpeed = speed;
        fish.TurnCooldown = turnDelay;

        fishAmount++;
    }

    private void DecreaseRemainingFish()
    {
        fishAmount--;
    }

}
