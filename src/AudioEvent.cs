/*
 * Base asset type whose Play overrides return a GameObject; CreateAudioHolderObject gives them a
 * new child of t at the local offset, holding an AudioSource that does not play on awake.
 */
using UnityEngine;

public abstract class AudioEvent : ScriptableObject
{
    public abstract GameObject Play();
    public abstract GameObject Play(Transform t, Vector3 offset);

    public AudioSource CreateAudioHolderObject(Transform t, Vector3 offset)
    {
        GameObject audioHolderObject = new GameObject();
        AudioSource audioSource = audioHolderObject.AddComponent<AudioSource>();

        audioSource.playOnAwake = false;
        audioHolderObject.transform.parent = t;
        audioHolderObject.transform.localPosition = offset;
        audioHolderObject.name = "AudioEvent: " + audioSource.name;
        return audioSource;
    }
}
