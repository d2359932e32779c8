/*
 * Two gender values, Male as one and Female as two.
 */
namespace GameAnalyticsSDK
{
    public enum GAGender
    {
        Male = 1,
        Female
    }
}
