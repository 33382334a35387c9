/*
 * Runs the game's state machine over Scenic, Focused, Minigame, FishCaught and GameOver. Each
 * switch picks a camera shot through CameraController.CameraIndex, and some states also blend to
 * an audio mixer snapshot. Mouse clicks and ReceivedInput calls from other components restart an
 * idle timer. When that timer runs out in Minigame, the game drops back to Scenic. Entering
 * GameOver latches a flag, after which every update and state switch is ignored.
 */
using UnityEngine;
using UnityEngine.Audio;

public class GameManager : MonoBehaviour
{
    [SerializeField] float timeUntilGoBackToSerene = 2f;
    [SerializeField] GameObject gameOvermanager;
    float timePassed;
    CameraController cameraController;
    public enum GameState
    {
       Scenic, 
       Focused, 
       Minigame,
       FishCaught,
       GameOver
    }

    private GameState state;
    public GameState CurrentState { get { return state; } }

    [SerializeField] AudioMixerSnapshot calm;
    [SerializeField] AudioMixerSnapshot active;
    [SerializeField] AudioMixerSnapshot silent;

    [SerializeField] FishData[] fd;

    bool gameOver;

    private void Start()
    {
        // Must be found before the first SwitchState, which writes CameraIndex at once.
        cameraController = FindObjectOfType<CameraController>();
        SwitchState(GameState.Scenic);
    }

    private void Update()
    {
        if (gameOver) return;
        if (Input.GetMouseButtonDown(0)) ReceivedInput();

        timePassed += Time.deltaTime;
        // Of the states not excluded here, only Minigame can time out, because GameOver already
        // stops Update at the top.
        if(timePassed >= timeUntilGoBackToSerene && state != GameState.Scenic && state != GameState.FishCaught && state != GameState.Focused) SwitchState(GameState.Scenic);
    }

    /// <summary>
    /// Switches the game state to a specific one
    /// </summary>
    /// <param name="newState">The new state of the game</param>
    public void SwitchState(GameState newState)
    {
        if (gameOver) return;
        state = newState;
        switch (state)
        {
            case GameState.Scenic:
                cameraController.CameraIndex = 0;
                calm.TransitionTo(1f);
                timePassed = 0f;
                print("I AM SCENIC");
                break;
            case GameState.Focused:
                cameraController.CameraIndex = 1;
                print("I AM ACTIVE");
                break;
            case GameState.FishCaught:
                cameraController.CameraIndex = 2;
                active.TransitionTo(0.25f);
                print("I AM FISH CAUGHT");
                break;
            case GameState.Minigame:
                cameraController.CameraIndex = 0;

                active.TransitionTo(0.15f);
                timePassed = 0f;
                print("I AM MINIGAME");
                break;
            case GameState.GameOver:
                cameraController.CameraIndex = 0;
                // From here on SwitchState and Update both return immediately.
                gameOver = true;
                silent.TransitionTo(1f);
                print("I AM GAME OVER");
                gameOvermanager.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Sets the game state to scenic
    /// </summary>
    public void SetStateScenic() { SwitchState(GameState.Scenic); }
    /// <summary>
    /// Sets the game state to focused
    /// </summary>
    public void SetStateFocused() { SwitchState(GameState.Focused); }
    /// <summary>
    /// Sets the game state to minigame
    /// </summary>
    public void SetStateMinigame() { SwitchState(GameState.Minigame); }
    public void SetStateCaughtFish() { SwitchState(GameState.FishCaught); }
    
    /// <summary>
    /// Clears the cached weight on every listed FishData so the next catch rolls a new one.
    /// </summary>
    public void ResetSO()
    {
        foreach (var item in fd) item.Reset();
    }

    public void ReceivedInput()
    {
        timePassed = 0f;
        // Input restarts the idle timer and makes the state Focused, including from Minigame,
        // unless a fish has just been caught.
        if (state != GameState.FishCaught) SetStateFocused();
    }
}
