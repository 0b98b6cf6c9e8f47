// Stand-in for the Firebase analytics SDK (Firebase.Analytics): only the parameter and event names
// the game reads through the SDK's class; nothing is sent anywhere.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static class Param
        {
            public static readonly string CONTENT_TYPE = "content_type";
            public static readonly string ITEM_ID = "item_id";
        }

        public static class Event
        {
            public static readonly string SHARE = "share";
        }
    }
}
