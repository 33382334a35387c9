/*
 * Each public method plays one of six Sonity SoundEvents, one method per sound, passing this
 * object's transform so the sound is placed at this GameObject instead of played as 2D.
 */
using UnityEngine;

public class OutroSoundScript : MonoBehaviour
{
    public Sonity.SoundEvent rodThrow;

    public Sonity.SoundEvent playerStep;

    public Sonity.SoundEvent playerJump;

    public Sonity.SoundEvent waterSplash;

    public Sonity.SoundEvent playerCloth;

    public Sonity.SoundEvent rodSplash;

    public void Rodthrow()
    {
        rodThrow.Play(transform);
    }

    public void PlayerStep()
    {
        playerStep.Play(transform);
    }

    public void PlayerJump()
    {
        playerJump.Play(transform);
    }

    public void WaterSplash()
    {
        waterSplash.Play(transform);
    }

    public void PlayerCloth()
    {
        playerCloth.Play(transform);
    }
    public void RodSplash()
    {
        rodSplash.Play(transform);
    }
}
