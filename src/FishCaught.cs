/*
 * Keeps the FishData passed to Initialize and, when StartYCS is called, spawns the caught-fish
 * screen and hands that data to its YCS component.
 */
using UnityEngine;

public class FishCaught : MonoBehaviour
{
    bool initialized = false;
    [SerializeField] GameObject YouCaughtScreen;
    FishData fishData;

    // Start is called before the first frame update
    void Start()
    {
        // Initialize must run before Start, that is right after Instantiate, or an error is
        // logged.
        if (!initialized)
            Debug.LogError("FishCaught NOT INITIALIZED!! Call FishCaught.cs init function from your script after instantiating this gameobject");
    }
    public void Initialize(FishData fd)
    {
        initialized = true;
        fishData = fd;
    }
    public void StartYCS()
    {
        Instantiate(YouCaughtScreen).GetComponent<YCS>().Initialize(fishData);
    }

}
