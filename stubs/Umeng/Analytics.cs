// Stand-in for the Umeng analytics SDK: it records nothing.
namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }

        /// <summary>
        /// Only keeps both values; the real SDK starts its session here.
        /// </summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { AppKey = appKey; ChannelId = channelId; }
        public static void SetLogEnabled(bool value) { }
        public static void onResume(string appKey, string channelId) { }
        public static void onPause() { }
        public static void onKillProcess() { }
    }
}
