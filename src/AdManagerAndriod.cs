using UnityEngine;

/// <summary>
/// Shows ads through the Android bridge (Util). The bridge reports a rewarded video watched to the
/// end through onVideoAdsFinished.
/// </summary>
public class AdManagerAndriod : MonoBehaviour
{
    private static string videoAdsType;

    public static void showIns()
    {
        Util.showAd();
    }

    /// <summary>
    /// Asks for a rewarded video. When none can be shown, the salon says so.
    /// </summary>
    public static void onShowVedioAds(string type)
    {
        videoAdsType = type;
        if (!Util.viewVid())
        {
            MakeUpManager makeUpManager = FindObjectOfType(typeof(MakeUpManager)) as MakeUpManager;
            if (makeUpManager != null)
            {
                makeUpManager.ShowVideoNotReadyPopUp(type);
            }
        }
    }

    /// <summary>
    /// Gives the reward of the video asked for last.
    /// </summary>
    public static void onVideoAdsFinished()
    {
        if (videoAdsType == "UnLockGoods")
        {
            adsReward.UnlockItem();
        }
    }
}
