/*
 * Queues one target scene name in a shared list and switches to the loading scene for it.
 * ScenesToLoad exposes that list. LoadingComplete clears it and then raises the completion
 * callback if one is set. A load request must come before the list is read, and LoadingComplete
 * ends the cycle.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneLoader : MonoBehaviour {
    /// <summary>
    /// Scene name constants that are queued or passed to Application.LoadLevel. Loading is the
    /// intermediate scene that every request goes through.
    /// </summary>
    public class Scenes
    {
        public const string MainScene = "MainScene";
        public const string Loading = "LoadingScene";
        public const string GameScene = "GameScene";
        public const string LoginScene = "LoginUIScene";
        public const string PetScene = "PetScene";
        public const string ChoosePetScene = "ChoosePetScene";
    }
    public delegate void OnLoadingSceneComplete();
    #region  Instance
    /// <summary>
    /// One shared instance, created by the static initializer; Instance returns it.
    /// </summary>
    private static readonly SceneLoader mInstance = new SceneLoader();
    public static SceneLoader Instance{
        get
        {
            return mInstance;
        }
    }
    #endregion

    #region public   interface
    public void LoadMainScene()
    {
        // Requests are ignored while mIsLoading is true, so a pending list is not replaced.
        if (!mIsLoading)
        {
            // Clearing first keeps exactly one target in the list. For example, calling
            // LoadPetScene after LoadGameScene leaves only "PetScene" queued.
            mScenesToLoad.Clear();
            mScenesToLoad.Add(Scenes.MainScene);
            Application.LoadLevel(Scenes.Loading);
        }
    }
    public void LoadSingleScene(string sceneName)
    {
        if (!mIsLoading)
        {
            mScenesToLoad.Clear();
            mScenesToLoad.Add(sceneName);
            Application.LoadLevel(Scenes.Loading);
        }
    }

    public List<string> ScenesToLoad
    {
        // Returns the live list, so the Clear in LoadingComplete empties what callers see.
        get { return mScenesToLoad; }
    }

    public bool IsLoading
    {
        get { return mIsLoading; }
    }

    public void LoadingComplete()
    {
        Debug.Log("LoadingComplete");
        // The list is cleared before the callback runs, so a load requested from inside the
        // callback keeps its queued scene.
        mScenesToLoad.Clear();
        if (onLoadingSceneComplete != null)
        {
            onLoadingSceneComplete();
        }
    }
    #endregion

    #region default  scene loader
    /// <summary>
    /// Each wrapper routes one constant through LoadSingleScene and so shares its guard and its
    /// clearing.
    /// </summary>
    public void LoadGameScene()
    {
        LoadSingleScene(Scenes.GameScene);
    }
    public void LoadingLoginScene()
    {
        LoadSingleScene(Scenes.LoginScene);
    }
    public void LoadPetScene()
    {
        LoadSingleScene(Scenes.PetScene);
    }
    public void LoadChoosePetScene()
    {
        LoadSingleScene(Scenes.ChoosePetScene);
    }


    #endregion
    private bool mIsLoading = false;

    private OnLoadingSceneComplete onLoadingSceneComplete;

    private readonly List<string> mScenesToLoad = new List<string>();
}
