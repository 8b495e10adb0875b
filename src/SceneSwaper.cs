/*
 * Loads the next scene in build order, wrapping to index 0 after the last one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwaper : MonoBehaviour
{
    int curScene;

    private void Awake()
    {
        curScene = SceneManager.GetActiveScene().buildIndex;
    }

    public void NextScene()
    {
        // With 3 scenes in the build, index 2 fails this test and scene 0 loads.
        if (curScene + 1 <= SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(curScene + 1);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }
}
