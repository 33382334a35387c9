/*
 * Loading by build index 1, LoadItBoy replaces the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public void LoadItBoy()
    {
        SceneManager.LoadScene(1);
    }
}
