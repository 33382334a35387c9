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

    bool has;

    // Start is called before the first frame update
    void Start()
    {
        // The title appears after waitUntilTitle seconds.
        realWait = waitUntilTitle + waitUntilTakeInput;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        GameObject p = Instantiate(outOfFish);

        Invoke("SpawnTitle", waitUntilTitle);
        // The out-of-fish object removes itself after 15 seconds.
        Destroy(p, 15f);
    }

    // Update is called once per frame
    void Update()
    {
        timeWaited += Time.deltaTime;

        // Once waitUntilTakeInput seconds have passed, the player is hidden and the suicide object
        // is spawned. has ensures this happens only once.
        if (timeWaited >= waitUntilTakeInput && !has)
        {
            player.gameObject.SetActive(false);
            Instantiate(suicide);
            has = true;
        }
    }

    void SpawnTitle() => Instantiate(title);
}
