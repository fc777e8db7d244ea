using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MgrLevel : MonoBehaviour
{
    /// <summary>
    /// Loads the scene after the delay. Every LoadType loads it the same way: the fades and loading
    /// screens they name are only what the player sees.
    /// </summary>
    public void Load(string scene, float delay, LoadType type)
    {
        StartCoroutine(LoadAfter(scene, delay));
    }

    private IEnumerator LoadAfter(string scene, float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(scene);
    }
}
