/*
 * Runs a reeling minigame in which the KeyListeners must be pressed in list order. Each correct
 * key fills a progress bar, each wrong key drains it, and the bar also drains over time. StartGame
 * binds a fish and resets progress, and GetKey scores each reported key and checks for a win or
 * loss. WinGame or LoseGame raise static events before EndGame stops play, and progress stays
 * within 0..1.
 */
using Sonity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class ReelingGame : MonoBehaviour
{
    [SerializeField]
    private List<KeyListener> reelingListeners = new List<KeyListener>();
    [SerializeField]
    private int desiredHits = 25;
    [SerializeField]
    private int lossOnMiss = 5;
    [SerializeField]
    private float lossPerSecond = 1;

    [SerializeField]
    private Image progressFill;
    [SerializeField]
    private Image EventImage;
    private bool started = true;

    /// <summary>
    /// With the default 25 desired hits each correct key adds 0.04, so 25 hits in a row fill an
    /// empty bar.
    /// </summary>
    private float gainHit
    {
        get
        {
            return 1.0f / desiredHits;
        }
    }

    /// <summary>
    /// The defaults give 5 / 25 = 0.2 lost per wrong key, the worth of five hits.
    /// </summary>
    private float lossMiss
    {
        get
        {
            return (float)lossOnMiss / desiredHits;
        }
    }

    /// <summary>
    /// Scaled by frame time so the drain is per second; with the default of 1 a full bar empties in
    /// one second without hits.
    /// </summary>
    private float lossTime
    {
        get
        {
            return lossPerSecond * Time.deltaTime;
        }
    }

    private float startProgress = 1;
    [SerializeField]
    private FishCaught winObject;

    private Fish fish;
    private int desiredIndex = 0;
    private float progress = 0;

    private Animator animator;

    public delegate void RegFishData(FishData fish);
    public static event RegFishData OnFishReeled;

    public delegate void RegGame(ReelingGame game);
    public static event RegGame OnLost;

    public delegate void Trigger();
    public static event Trigger OnWon;

    public SoundEvent rodClick;
    public SoundEvent rodSong;

    public SoundEvent rodWin;
    private void Awake()
    {
        animator = GetComponent<Animator>();

        // The fill amount set on the Image in the editor becomes the progress each game starts
        // from.
        startProgress = progressFill.fillAmount;

        foreach (var keyListener in reelingListeners)
        {
            keyListener.OnKeyGot += GetKey;
        }

        // Forcing past the started check sets progress to 0 and empties the bar, since the clamp
        // turns negative infinity into 0.
        UpdateProgress(float.NegativeInfinity, true);
    }

    private void Update()
    {
        // A won game leaves progress at 1, which stops the drain here.
        if (progress >= 1)
        {
            return;
        }
        else if (progress <= 0)
        {
            LoseGame();
            return;
        }

        UpdateProgress(-lossTime);
    }

    public void StartGame(Fish fish)
    {
        started = true;
        rodSong.Play2D();
        this.fish = fish;

        progress = startProgress;

        desiredIndex = 0;
        for (int i = 0; i < reelingListeners.Count; i++)
        {
            KeyListener listener = reelingListeners[i];
            listener.SetSelected(i == 0);
        }

        UpdateProgress(0, true);
    }

    private void GetKey(KeyListener listener)
    {
        // Keys count only while a game runs.
        if (!started)
        {
            return;
        }
        rodClick.Play2D();
        if (listener == reelingListeners[desiredIndex])
        {
            animator.SetTrigger("RodShake");

            UpdateProgress(gainHit);

            if (EventImage)
            {
                // Uses the sprite of the key just hit, read before ScrollDesiredIndex moves the
                // index on.
                EventImage.sprite = reelingListeners[desiredIndex].EventSprite;
            }

            ScrollDesiredIndex();
        }
        else
        {
            animator.SetTrigger("HandShake");
            
            UpdateProgress(-lossMiss);
        }

        if (progress >= 1)
        {
            WinGame();
        }
        else if (progress <= 0)
        {
            LoseGame();
        }
    }

    private void UpdateProgress(float amount, bool force = false)
    {
        if (!started && !force)
        {
            return;
        }

        progress = Mathf.Clamp(progress + amount, 0, 1);
        progressFill.type = Image.Type.Filled;
        progressFill.fillAmount = progress;

    }

    private void WinGame()
    {
        rodWin.Play2D();
        // A missing fish turns the win into a loss.
        if (fish == null)
        {
            LoseGame();
        }
        else
        {
            // OnWon is raised before the FishData check, so FishSpawner's count drops even when
            // the fish is destroyed without data.
            OnWon?.Invoke();
            if (!fish._FishData)
            {
                Destroy(fish.gameObject);
                LoseGame();
            }
            else
            {
                Instantiate(winObject.gameObject).GetComponent<FishCaught>().Initialize(fish._FishData);

                OnFishReeled?.Invoke(fish._FishData);
                Destroy(fish.gameObject);
            }
        }
        EndGame();
    }

    private void LoseGame()
    {
        OnLost?.Invoke(this);
        EndGame();
    }

    private void EndGame()
    {
        rodSong.Stop2D(true);
        started = false;
        fish = null;
    }

    private void ScrollDesiredIndex()
    {
        reelingListeners[desiredIndex].SetSelected(false);
        ScrollIndex(ref desiredIndex, reelingListeners.Count);
        reelingListeners[desiredIndex].SetSelected(true);
    }

    /// <summary>
    /// Wraps to 0 past the end; for example, length 3 steps 0, 1, 2, 0.
    /// </summary>
    private void ScrollIndex(ref int i, int length)
    {
        i++;
        if (i >= length)
        {
            i = 0;
        }
    }
}
