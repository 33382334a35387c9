/*
 * Plays the assigned AudioEvent each time Space is pressed down.
 */
using UnityEngine;

public class SoundTest : MonoBehaviour
{
    [SerializeField] private AudioEvent ae;
    
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
            ae.Play();
    }
}
