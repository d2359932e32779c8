// Stand-in for the ad network (rewarded videos and interstitials): a video is always reported
// available, and an interstitial is written out instead of shown; none once ads are bought off.
using UnityEngine;

public class adController : MonoBehaviour
{
    public static adController instance;

    private void Awake()
    {
        instance = this;
    }

    public bool isIncentivizedAvailable()
    {
        return true;
    }

    public void ShowAd()
    {
        if (!Items.IsNoAds)
        {
            Debug.Log("Ad network: interstitial shown");
        }
    }
}
