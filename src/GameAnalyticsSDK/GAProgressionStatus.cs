/*
 * Three progression statuses numbered one to three; zero isn't defined.
 */
namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start = 1,
        Complete,
        Fail
    }
}
