/*
 * Plays an intro story: three seconds after Start, TellStory shows each string in turn while
 * TextWrite types it one character every 0.075 s with a sound. It then fades out and loads
 * GameScene.
 */
using System.Collections;
using System.Collections.Generic;
using Sonity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TextWriter : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI textmesh;
    [SerializeField]
    private List<string> story;
    public SoundEvent typeWritter;
    private int currentIndex = 0;

    [SerializeField]
    private GameObject FadeOut;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("InitialWait", 3);
    }

    void InitialWait()
    {
        StartCoroutine("TellStory", story);
    }

    IEnumerator TextWrite(string text)
    {
        for (int i = 0; i < text.Length; i++)
        {
            typeWritter.Play2D();
            textmesh.text += text[i];
            yield return new WaitForSeconds(0.075f);
        }

        // TellStory reads currentIndex to pick the next line, so this increment after typing is
        // what advances the story.
        currentIndex++;

    }

    IEnumerator TellStory(List<string> story)
    {
        textmesh.text = string.Empty;

        for (int i = 0; i < story.Count; i++)
        {
            textmesh.text = string.Empty;
            StartCoroutine("TextWrite", story[currentIndex]);
            // Waits the typing time plus 2 s; for example, 20 characters give 1.5 + 2 = 3.5 s, so
            // the line finishes and currentIndex advances before the next pass.
            yield return new WaitForSeconds(0.075f * story[currentIndex].Length + 2f);
        }
        Invoke("EndOfIntro", 2);
        Invoke("LoadMainGame", 5);
    }

    void LoadMainGame()
    {
        SceneManager.LoadScene("GameScene");
    }

    void EndOfIntro()
    {
        Instantiate(FadeOut);
    }
}
