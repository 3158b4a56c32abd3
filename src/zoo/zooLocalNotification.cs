/*
 * Schedules and clears Android local notifications by calling setNotification and
 * cleanNotification on the current Unity activity. Pending notifications are cleared when the
 * component wakes, and each pause schedules a one-shot reminder 10 seconds ahead.
 */
using UnityEngine;
using System;

namespace zoo
{
    public class zooLocalNotification : MonoBehaviour
    {
        public zooLocalNotification()
            : base()
        {

        }

        /// <summary>
        /// Builds today's date at the given hour, minute 0; an hour outside 0–23 makes the DateTime
        /// constructor throw, and an hour already past yields a time earlier than now.
        /// </summary>
        public static void NotificationMessage(string message, int hour, bool bRepeated)
        {
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            int day = DateTime.Now.Day;

            DateTime time = new DateTime(year, month, day, hour, 0, 0);//本地通知时间
            NotificationMessage(message, time, bRepeated);
        }

        /// <summary>
        /// DateTimeOffset treats the unspecified-kind date from the hour overload as local time and
        /// the UtcNow-based date as UTC before converting.
        /// </summary>
        public static void NotificationMessage(string message, DateTime date, bool bRepeated)
        {
            // The device takes the time in milliseconds since 1970 (UTC).
            long millis = new DateTimeOffset(date).ToUnixTimeMilliseconds();
            CurrentActivity().Call("setNotification", message, millis, bRepeated);
        }

        private static AndroidJavaObject CurrentActivity()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            return jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        void Awake()
        {
            CleanNotification();
        }

        void OnApplicationPause(bool bPaused)
        {
            if (bPaused)
            {
                NotificationMessage("快来参加奇妙的朋友", DateTime.UtcNow.AddSeconds(10), false);
            }
        }

        void CleanNotification()
        {
            CurrentActivity().Call("cleanNotification");
        }
    }
}
