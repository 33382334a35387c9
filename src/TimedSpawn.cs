/*
 * Instantiates spawn once after SpawnDelay seconds, then loads TextScene after a further
 * ChangeSceneDelay seconds; timer counts only before the spawn and sceneTimer only after it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TimedSpawn : MonoBehaviour
{
    public GameObject spawn;
    public float SpawnDelay;
    public float ChangeSceneDelay;

    private float timer = 0;
    private float sceneTimer = 0;
    private bool spawned = false;

    // Update is called once per frame
    void Update()
    {
        if (timer >= SpawnDelay && !spawned)
        {
            Instantiate(spawn);
            spawned = true;
        }
        else if(!spawned)
        {
            timer += Time.deltaTime;
        }
        else
        {
            if (sceneTimer >= ChangeSceneDelay)
            {
                SceneManager.LoadScene("TextScene");
            }
            sceneTimer += Time.deltaTime;
        }
    }
}
