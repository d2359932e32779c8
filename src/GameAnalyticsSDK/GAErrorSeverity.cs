/*
 * Five severity levels numbered one (Debug) to five (Critical).
 */
namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity
    {
        Debug = 1,
        Info,
        Warning,
        Error,
        Critical,
    }
}
