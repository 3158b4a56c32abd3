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

        public static void NotificationMessage(string message, int hour, bool bRepeated)
        {
            int year = DateTime.UtcNow.Year;
            int month = DateTime.UtcNow.Month;
            int day = DateTime.UtcNow.Day;

            DateTime time = new DateTime(year, month, day, hour, 0, 0);//本地通知时间
            NotificationMessage(message, time, bRepeated);
        }

        public static void NotificationMessage(string message, DateTime date, bool bRepeated)
        {
           
        }

        void Awake()
        {
            CleanNotification();
        }

        void OnApplicationPause(bool bPaused)
        {
            NotificationMessage("快来参加奇妙的朋友", DateTime.UtcNow.AddSeconds(10), false);
        }

        void CleanNotification()
        {
 
        }
    }
}
