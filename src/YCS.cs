/*
 * Drives the caught-fish screen. Initialize fills the sprite, name labels, description and a
 * weight label from a FishData, and RevealFish starts a particle system and periodic fireworks.
 * StopEffects ends these effects and resets the FishData. StateResetGM then sends the GameManager
 * to GameOver when no fish remain in the FishSpawner, and otherwise back to the scenic state.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class YCS : MonoBehaviour
{
    [SerializeField]
    private Image fishSprite;
    [SerializeField]
    private TextMeshProUGUI fishName;
    [SerializeField]
    private TextMeshProUGUI fishName2;
    [SerializeField]
    private TextMeshProUGUI fishDesc;
    [SerializeField]
    private TextMeshProUGUI fishWeight;

    [SerializeField]
    private float minTimeFirework;
    [SerializeField]
    private float maxTimeFirework;
    [SerializeField]
    private GameObject noMoreFishLeft;

    private ParticleSystem ps;
    /// <summary>
    /// Seconds until the next firework, redrawn from minTimeFirework to maxTimeFirework after each
    /// one.
    /// </summary>
    private float actualFireworkThreshold;
    private float currentFireworkTime;

    [SerializeField]
    private GameObject fireworkEffect;
    [SerializeField]
    private GameObject fireworkEffectAnim;

    private FishData fishData;
    private GameManager gameManager;
    private bool fireworks;

    // Start is called before the first frame update
    void Start()
    {
        var gameController = GameObject.FindWithTag("GameController");
        if (gameController)
        {
            gameManager = gameController.GetComponent<GameManager>();
        }
        ps = GetComponentInChildren<ParticleSystem>();
        actualFireworkThreshold = Random.Range(minTimeFirework, maxTimeFirework);
    }
    public void Firework()
    {
        // Each firework appears at a random point in the square from -10 to 10 on both axes.
        Instantiate(fireworkEffect, new Vector2(Random.Range(-10f, 10f), Random.Range(-10f, 10f)), Quaternion.identity);
    }

    public void FireworkAnim()
    {
        Instantiate(fireworkEffectAnim, Vector2.zero, Quaternion.identity);
    }

    public void RevealFish()
    {
        ps.Play();
        fireworks = true;
    }

    private void Update()
    {
        if (!fireworks)
            return;
        currentFireworkTime += Time.deltaTime;
        // For example, a threshold of 0.5 fires a firework once half a second of revealed time has
        // passed, and then the timer restarts.
        if(currentFireworkTime>= actualFireworkThreshold)
        {
            actualFireworkThreshold = Random.Range(minTimeFirework, maxTimeFirework);
            currentFireworkTime = 0;

            Firework();
        }
    }

    public void StartCamShake3s()
    {

    }

    public void StopEffects()
    {
        ps.Stop();
        fireworks = false;

        // Requires Initialize to have run, since fishData is only set there.
        fishData.Reset();
        
    }

    public void StateResetGM()
    {
        print(FindObjectOfType<FishSpawner>().FishAmount);
        if (FindObjectOfType<FishSpawner>().FishAmount == 0)
        {
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>().SwitchState(GameManager.GameState.GameOver);
        }
        else
        {
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>().SetStateScenic();
        }
    }

    public void ResetSO()
    {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>().ResetSO();
    }

    public void Initialize(FishData fd)
    {
        fishData = fd;
        fishSprite.sprite = fd.GetSprite();
        fishName.text = fd.GetName();

        fishName2.text = fd.GetName();

        fishDesc.text = fd.GetDesc();

        float weight = fd.GenerateWeight();
        // Weights above 0.01 show two decimals, so 3.456 becomes 3.46kg; smaller values use the
        // general format, for example 0.005kg.
        fishWeight.text = weight.ToString(weight > 0.01F ? "#####0.00" : "") + "kg";
    }

    private void EndScreen()
    {
        // Relies on Start having found the GameController object.
        gameManager.SetStateScenic();
    }
}
