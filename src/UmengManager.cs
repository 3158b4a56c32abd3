using UnityEngine;

public class UmengManager : MonoBehaviour
{
    private bool isPause = true;

    //初始化umeng生命周期插件
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
    }

    //监测应用是否进入后台
    void OnApplicationPause(bool pauseStatus)
    {
        // The engine says whether the app goes to background (true) or comes back (false).
        isPause = pauseStatus;
        if (isPause)
        {
            //应用进入后台了
            Umeng.Analytics.onPause();
        }
        else
        {
            //应用回到了前台
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }
    }

    //应用被杀进程
    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
