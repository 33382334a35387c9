/*
 * Swims a fish sprite back and forth between MinX and MaxX while bobbing it along its up axis.
 * Each Update runs CheckAmp, CheckTurn and CheckPos in that order, then steps along
 * transform.right by dir. The turn and bound checks share dir, and the sprite's flipX follows it.
 * Two timers count down by frame time to exactly zero and gate the next random turn and bob flip.
 */
using System;
using UnityEngine;

public class Fish : MonoBehaviour
{
    public float MoveSpeed = 1f, Amplitude, Frequency = 1, MinX, MaxX,
                 TurnCooldown=2f;

    public int RandomMin, RandomMax = 1000, RandomLessThan = 1;

    public FishData _FishData;

    int dir = 1;
    sbyte ampDir = 1;

    SpriteRenderer spriteRenderer;
    float turnTimer;
    float ampTimer;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void CheckPos()
    {
        if (transform.position.x >= MaxX)
        {
            dir = -1;
        }
        else if (transform.position.x <= MinX)
        {
            dir = 1;
        }

        if (dir == 1)
            spriteRenderer.flipX = false;
        else
            spriteRenderer.flipX = true;
    }

    void CheckTurn()
    {
        // Integer Random.Range excludes RandomMax, so with the defaults the roll is 0 to 999 and
        // turns on 0 or 1, about 2 frames in 1000. This can happen only once turnTimer has reached
        // zero.
        if (UnityEngine.Random.Range(RandomMin,RandomMax) <= RandomLessThan && turnTimer==0)
        {
            dir = -dir;
            turnTimer = TurnCooldown;
        }

        if(turnTimer > 0f)
        {
            turnTimer -= Time.deltaTime;
            if (turnTimer <= 0f)
                turnTimer = 0f;
        }
    }

    void CheckAmp()
    {
        transform.position += transform.up * ampDir * Amplitude * Time.deltaTime;

        if(ampTimer == 0f)
        {
            ampDir *= -1;
            // The bob reverses every 1/Frequency seconds. For example, Frequency 2 flips it each
            // 0.5 s.
            ampTimer = 1 / Frequency;
        }

        if(ampTimer > 0f)
        {
            ampTimer -= Time.deltaTime;
            if (ampTimer <= 0f)
                ampTimer = 0f;
        }
      
    }

    void Move()
    {
        CheckAmp();
        CheckTurn();
        CheckPos();
        transform.position += transform.right * dir * MoveSpeed * Time.deltaTime;
    }
    // Update is called once per frame
    void Update()
    {
        Move();
    }
}
