// Stand-in for the GameAnalytics SDK: a design event is written out with its name and value
// instead of being sent to the analytics service.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName, float eventValue)
        {
            UnityEngine.Debug.Log("GameAnalytics design event: " + eventName + " " + eventValue);
        }
    }
}
