// Stand-in for the Unity engine's UI, audio mixer and scene modules (UnityEngine.UI, UnityEngine.Audio,
// UnityEngine.SceneManagement): plain state, no rendering and no sound.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public enum Type { Simple, Filled }
        public Type type;
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Active is the snapshot that was transitioned to last.</summary>
    public class AudioMixerSnapshot : Object
    {
        public static AudioMixerSnapshot Active { get; private set; }
        public void TransitionTo(float timeToReach) => Active = this;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads a scene the host registered (Engine.AddScene) at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = Engine.sceneNames[sceneBuildIndex];
    }
}
