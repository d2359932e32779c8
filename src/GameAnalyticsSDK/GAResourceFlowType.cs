/*
 * Two resource flow directions, Source as one and Sink as two.
 */
namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType
    {
        Source = 1,
        Sink
    }
}
