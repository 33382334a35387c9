/*
 * Plays the asset's one serialized clip. Each call takes an AudioSource from
 * CreateAudioHolderObject, placed under the given transform at an offset, and returns that
 * source's GameObject; the overload with no arguments passes no parent and a zero offset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Audio Events/Simple")]
public class SimpleAudioEvent : AudioEvent
{
    [SerializeField] AudioClip clip;

    public override GameObject Play()
    {
        return Play(null, Vector3.zero);
    }

    public override GameObject Play(Transform t, Vector3 offset)
    {
        AudioSource audioSource = CreateAudioHolderObject(t, offset);
        audioSource.clip = clip;
        audioSource.Play();

        // The holder is removed once the clip has played.
        Destroy(audioSource.gameObject, clip.length);
        return audioSource.gameObject;
    }
}
