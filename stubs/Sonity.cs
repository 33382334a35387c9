// Small working replacement of the Sonity audio middleware's SoundEvent (Sonity): an asset that plays its
// clip through an AudioSource on a holder object, removed once the clip has played. No sound output.
using System.Collections.Generic;
using UnityEngine;

namespace Sonity
{
    public class SoundEvent : ScriptableObject
    {
        public AudioClip clip;
        readonly List<AudioSource> sources2D = new List<AudioSource>();

        /// <summary>Plays at the scene root.</summary>
        public void Play2D() => sources2D.Add(Start(null));

        /// <summary>Plays on the transform.</summary>
        public void Play(Transform transform) => Start(transform);

        /// <summary>Stops the 2D sources this event started.</summary>
        public void Stop2D(bool allowFadeOut = true)
        {
            foreach (var source in sources2D)
            {
                if (source) source.Stop();
            }
            sources2D.Clear();
        }

        AudioSource Start(Transform transform)
        {
            var holder = new GameObject("SoundEvent: " + name);
            holder.transform.parent = transform;
            var source = holder.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(holder, clip ? clip.length : 0f);
            return source;
        }
    }
}
