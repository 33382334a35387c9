using UnityEngine;

public class GameOverHandler : MonoBehaviour
{
    [SerializeField] GameObject suicide, outOfFish;
    [SerializeField] float waitUntilTitle;
    [SerializeField] float waitUntilTakeInput = 2f;
    [SerializeField] GameObject title;

    float realWait;

    float timeWaited;

    Transform player;

    bool playerHidden;

    // Start is called before the first frame update
    void Start()
    {
        // The title appears after waitUntilTitle seconds.
        realWait = waitUntilTitle + waitUntilTakeInput;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        GameObject outOfFishObject = Instantiate(outOfFish);

        Invoke("SpawnTitle", waitUntilTitle);
        // The out-of-fish object removes itself after 15 seconds.
        Destroy(outOfFishObject, 15f);
    }

    // Update is called once per frame
    void Update()
    {
        timeWaited += Time.deltaTime;

        // Once waitUntilTakeInput seconds have passed, the player is hidden and the suicide object
        // is spawned. playerHidden ensures this happens only once.
        if (timeWaited >= waitUntilTakeInput && !playerHidden)
        {
            player.gameObject.SetActive(false);
            Instantiate(suicide);
            playerHidden = true;
        }
    }

    void SpawnTitle() => Instantiate(title);
}
