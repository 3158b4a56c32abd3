// Stand-in for the Android device behind the engine's Java bridge (com.unity3d.player.UnityPlayer's
// currentActivity): the channel name, music enabled, exit; its billing (buy, pay) answers unpaid through
// the UnitySendMessage-style callback the game expects. Only a test's own call (PayNextPurchase) makes
// the next purchase paid.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Set only by a test's own call: the next purchase answers paid.</summary>
        public static bool PayNextPurchase;

        public void Call(string method, params object[] args)
        {
            switch (method)
            {
                case "onExit": Application.Quit(); break;
                case "buy": Answer(args[0] + "|" + (Paid() ? "1" : "0")); break;
                case "pay": Answer(Paid() ? "1" : "0"); break;
            }
        }

        public T Call<T>(string method, params object[] args)
        {
            object result = null;
            if (method == "getChanelName") result = "mm";
            else if (method == "isMusicEnabled") result = true;
            return result == null ? default(T) : (T)result;
        }

        private static bool Paid()
        {
            bool paid = PayNextPurchase;
            PayNextPurchase = false;
            return paid;
        }

        /// <summary>The payment result reaches the game object's BuyGoodsCallback on the next frame.</summary>
        private static void Answer(string result)
        {
            EngineStandIn.Post(() =>
            {
                var go = GameObject.Find("SingletonGameObject");
                if (go != null) EngineStandIn.SendMessage(go, "BuyGoodsCallback", result);
            });
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(); }
    }
}
