// Stand-in for the Android device behind the engine's Java bridge (com.unity3d.player.UnityPlayer's
// currentActivity): the channel name, music enabled, exit, local notifications (shown as a printed line when
// their time comes on the host's clock); its billing (buy, pay) answers unpaid through the
// UnitySendMessage-style callback the game expects. Only a test's own call (PayNextPurchase) makes the next
// purchase paid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Set only by a test's own call: the next purchase answers paid.</summary>
        public static bool PayNextPurchase;

        /// <summary>The game's methods that only the device calls back (UnitySendMessage): the payment result.</summary>
        public static readonly string[] Callbacks = { "BuyGoodsCallback" };

        /// <summary>Local notifications waiting: the game time each shows at, its message, whether it repeats daily.</summary>
        private static readonly List<Tuple<float, string, bool>> sNotifications = new List<Tuple<float, string, bool>>();

        public void Call(string method, params object[] args)
        {
            switch (method)
            {
                case "onExit": Application.Quit(); break;
                case "buy": Answer(args[0] + "|" + (Paid() ? "1" : "0")); break;
                case "pay": Answer(Paid() ? "1" : "0"); break;
                case "setNotification":
                    long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    sNotifications.Add(Tuple.Create(Time.time + ((long)args[1] - now) / 1000f, (string)args[0], (bool)args[2]));
                    break;
                case "cleanNotification": sNotifications.Clear(); break;
            }
        }

        /// <summary>Each frame: a notification whose time has come shows its message (a daily one again a day later).</summary>
        internal static void ShowDueNotifications()
        {
            foreach (var n in sNotifications.FindAll(n => n.Item1 <= Time.time))
            {
                Console.WriteLine("Notification: " + n.Item2);
                sNotifications.Remove(n);
                if (n.Item3) sNotifications.Add(Tuple.Create(n.Item1 + 86400, n.Item2, true));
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
                if (go != null) EngineStandIn.SendMessage(go, Callbacks[0], result);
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
