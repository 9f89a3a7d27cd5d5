// Stand-in for Firebase Analytics (Firebase.Analytics): an event is printed, not sent.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => UnityEngine.Debug.Log("[analytics] " + name);
    }
}
