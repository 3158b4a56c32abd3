/*
 * Forwards game calls to the current Android activity through JNI: each method looks up
 * UnityPlayer.currentActivity and invokes a same-named Java method on it. Both Java references are
 * disposed by the using blocks once the call returns. A lazily created shared instance is exposed
 * through Instance, and PayResult holds string codes for payment outcomes. The Java methods called
 * here have to exist on the activity for these calls to work.
 */
using UnityEngine;

public class APaymentHelper
{
    public class PayResult
    {
        public static string SUCCESS  = "1";
        public static string FAILURE  = "0";
        public static string CANCELED = "2";
    }

    private static APaymentHelper _instance;

    public APaymentHelper()
    {
    }

    /// <summary>
    /// Created on first access and reused afterwards; the constructor is public, so separate
    /// instances can also be made.
    /// </summary>
    public static APaymentHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new APaymentHelper();
            }
            return _instance;
        }
    }

    public void Init()
    {
        //与Activity类中同名函数进行关联
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.LogWarning("onInit is Called:");
                jo.Call("onInit");
            }
        }
    }

    /// <summary>
    /// Sends payId as the single argument of the activity's pay method; this method returns
    /// nothing, so any payment result has to come back by another route.
    /// </summary>
    public void Pay(string payId, string gameObject, string runtimeScriptMethod, string usedPrice, string remained)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.LogWarning("Pay");
                jo.Call("pay", payId);
            }
        }
    }

    public void Exit()
    {
        //与Activity类中同名函数进行关联
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.LogWarning("Exit is Called");
                jo.Call("onExit");
            }
        }
    }


    public void ViewMoreGames()
    {
        //与Activity类中同名函数进行关联
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.LogWarning("Exit is Called");
                jo.Call("viewMoreGames");
            }
        }
    }

    /// <summary>
    /// Returns the value of the activity's isMusicEnabled, so that Java method must return a
    /// boolean for Call&lt;bool&gt; to succeed.
    /// </summary>
    public bool IsMusicEnabled()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<bool>("isMusicEnabled");
            }
        }
    }
}
