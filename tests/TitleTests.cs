using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleTests
{
    public TitleTests() => Engine.Reset();

    static bool Playing(AudioClip clip) => Object.FindObjectsOfType<AudioSource>().Any(s => s.clip == clip && s.isPlaying);

    [Fact]
    public void PlayButtonAnimatesPlaysItsSoundsAndLoadsSceneOne()
    {
        AudioClip hover = new AudioClip { length = 1f }, click = new AudioClip { length = 1f };
        Engine.AddScene("TitleScene", () =>
        {
            var button = new GameObject("Play");
            button.AddComponent<Animator>();
            button.AddComponent<ButtonAnimator>()
                .Set("hoverSound", ScriptableObject.CreateInstance<SimpleAudioEvent>().Set("clip", hover))
                .Set("clickSound", ScriptableObject.CreateInstance<SimpleAudioEvent>().Set("clip", click));
            button.AddComponent<LoadScene>();
        });
        Engine.AddScene("SplashScene", () => { });
        SceneManager.LoadScene(0);
        Engine.Frames(2);
        var button = Object.FindObjectOfType<ButtonAnimator>().gameObject;
        var animator = button.GetComponent<Animator>();

        button.SendMessage("Hover");
        Assert.True(animator.GetBool("hover"));
        Assert.True(Playing(hover));
        Assert.False(Playing(click));

        button.SendMessage("Click");
        Assert.True(animator.GetBool("clicked"));
        Assert.True(Playing(click));

        button.SendMessage("LoadItBoy");
        Engine.Frame();
        Assert.Equal("SplashScene", Engine.SceneName);
    }
}
