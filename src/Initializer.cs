/*
 * When Init is called, instantiates each prefab in the init array in order; an empty array spawns
 * nothing.
 */
using UnityEngine;

public class Initializer : MonoBehaviour
{
    [SerializeField] GameObject[] init;
    public void Init()
    {
        if (init.Length == 0)
            return;

        for (int i = 0; i < init.Length; i++)
        {
            Instantiate(init[i]);
        }
    }
}
