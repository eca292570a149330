/*
 * Loads scenes by build index. In scene 0 it waits three seconds and then moves on to index 1. In
 * other scenes, scenes change only when its public methods are called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class sceneloader : MonoBehaviour
{
    int currentSceneIndex;
    void Start()
    {
        currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        if (currentSceneIndex == 0)
        {
            StartCoroutine(WaitForTime());
        }
    }
    IEnumerator WaitForTime()
    {
        yield return new WaitForSeconds(3);
        LoadNextScene();
    }
    public void LoadNextScene()
    {
        SceneManager.LoadScene(currentSceneIndex + 1);
    }
    public void LoadStartingScene()
    {
        // Goes back to build index 1, not 0, so the timed advance in scene 0 does not play again.
        SceneManager.LoadScene(1);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    void Update()
    {
        
    }
}
