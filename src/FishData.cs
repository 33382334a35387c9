/*
 * A ScriptableObject asset describing one fish type: name, description, sprite and a weight range
 * for rolling a caught weight.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="Fish Data/New Fish Data")]
public class FishData : ScriptableObject
{
    [SerializeField] string fishName = "fosh";
    [SerializeField] string fishDesc = "desc";

    [SerializeField] float weightMin = 1.2f;
    [SerializeField] float weightMax = 3.6f;

    [SerializeField] Sprite fish;

    float finalWeight;

    bool hasGenerated=false;

    /// <summary>
    /// The first call picks a weight between weightMin and weightMax and caches it. Later calls
    /// return that same value until Reset clears the flag.
    /// </summary>
    public float GenerateWeight()
    {
        if (hasGenerated) return finalWeight;
        finalWeight = Random.Range(weightMin, weightMax);
        hasGenerated = true;
        return finalWeight;
    }

    public Sprite GetSprite()
    {
        return fish;
    }

    public string GetName()
    {
        return fishName;
    }

    public string GetDesc()
    {
        return fishDesc;
    }

    public void Reset()
    {
        hasGenerated = false;
    }
}
