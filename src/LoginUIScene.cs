/*
 * Login screen that starts the login music after a short delay. On login it sends account or data
 * requests when online, then loads a scene based on the local pet list.
 */
using UnityEngine;
using System.Collections;

public class LoginUIScene : MonoBehaviour
{
    public static AsyncOperation async;
    public GameObject LiziGameObject;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(LatePlayBGM());
    }

    IEnumerator LatePlayBGM()
    {
        // The music starts 0.2 seconds after Start rather than at once.
        yield return new WaitForSeconds(0.2f);
        zooAudioManager.PlayBGM(BGStatus.BGS_LOGIN, true);
    }

    public void OnLogin()
    {
        
        // Without network no request is sent, but login still goes on to a scene below.
        if (ZooUtils.HasNetwork())
        {
            //帐号是本地录入
            //如果本地录入为空，则请求帐号密码
            if (zooGame.Instance.CurrentPlayer.Id_Server.Length <= 0)
            {
                zoo.GameNetHandler.Instance.ReqRegister();
            }
            else
            {
                zoo.GameNetHandler.Instance.ReqGetPetList();
                zoo.GameNetHandler.Instance.ReqChipList();
                // Daily login is requested with 0 here, while the sign-in dialog sends 1.
                zoo.GameNetHandler.Instance.ReqDailyLogin(0);
            }
        }


        if (LiziGameObject != null)
        {
            DestroyImmediate(LiziGameObject);
        }
        ZooUtils.PlayOk();
        //检测当前room current pet list 如果有宠物直接进入游戏，
        //否则进入选宠物代码
        if (ZooUtils.IsListEmpty(zooGame.Instance.CurrentPlayer.PetList))
        {
            SceneLoader.Instance.LoadChoosePetScene();
        }
        else
        {
            SceneLoader.Instance.LoadMainScene();
        }
    }
}
