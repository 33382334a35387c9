/*
 * Shows the reeling minigame when a fish is hooked and hides it when a game is won or lost,
 * switching GameManager state to match. Start subscribes to the static HookHolder and ReelingGame
 * events and OnDisable removes the same handlers. Start also hides the game before any fish can
 * arrive.
 */
using UnityEngine;

public class CatchListener : MonoBehaviour
{
    public ReelingGame game;
    private GameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        
        GameObject gameController = GameObject.FindWithTag("GameController");
        if(gameController)
        {
            gameManager = gameController.GetComponent<GameManager>();
        }

        game.gameObject.SetActive(false);
        HookHolder.OnFishHooked += StartMinigame;
        ReelingGame.OnLost += QuitGameLost;
        ReelingGame.OnWon += QuitGameWon;
    }

    private void OnDisable()
    {
        HookHolder.OnFishHooked -= StartMinigame;
        ReelingGame.OnLost -= QuitGameLost;
        ReelingGame.OnWon -= QuitGameWon;
    }

    void StartMinigame(Fish fish)
    {
        gameManager.SetStateMinigame();
        // The state still switches to Minigame when the game is already showing; only the restart
        // is skipped.
        if(game.gameObject.activeInHierarchy) return;
        game.gameObject.SetActive(true);
        game.StartGame(fish);
    }

    void QuitGameLost(ReelingGame endedGame)
    {
        // A loss hides the game only if the lost game is this listener's own. A win always hides
        // it.
        if(endedGame.transform == game.transform)
        {
            game.gameObject.SetActive(false);
        }

        if(gameManager)
        {
            gameManager.SetStateScenic();
        }
    }

    void QuitGameWon()
    {
        game.gameObject.SetActive(false);

        if(gameManager)
        {
            gameManager.SetStateCaughtFish();
        }
    }
}
