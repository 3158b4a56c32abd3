using System.Collections;
using UnityEngine;

/// <summary>
/// The loading scene's controller: loads the scene SceneLoader queued, then reports the load done.
/// </summary>
public class LoadingSceneController : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadNext());
    }

    IEnumerator LoadNext()
    {
        yield return null;
        if (SceneLoader.Instance.ScenesToLoad.Count == 0)
        {
            yield break;
        }
        Application.LoadLevel(SceneLoader.Instance.ScenesToLoad[0]);
        SceneLoader.Instance.LoadingComplete();
    }
}
