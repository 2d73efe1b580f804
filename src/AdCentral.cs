using UnityEngine;

/// <summary>
/// Shows an ad placement (Ad1Launch, Ad4Trailers, Ad5Death, ...) through the first network, in the order
/// LaunchController.StoreAdOrder saved, that has an ad for it.
/// </summary>
public static class AdCentral
{
    // Spelled as in LaunchController.StoreAdOrder, which saves only the names found here.
    public static string[] Networks = new string[] { "UnityAds", "AdColony", "HeyZap", "HeyZapInterstital", "Vungle" };

    // True while the ad shown saves the player's life, false for a power-up ad.
    public static bool m_SaveLife;

    public static void ShowAd(string placement)
    {
        for (int i = 0; i < PlayerPrefs.GetInt("AdNetworkLength"); i++)
        {
            if (ShowAd(PlayerPrefs.GetString("AdNetwork" + i), placement))
            {
                return;
            }
        }
        Debug.Log("No ad to show for " + placement);
    }

    // The zone IDs are the ones LaunchController copied into PlayerPrefs; AdColony has one only for Ad5Death.
    static bool ShowAd(string network, string placement)
    {
        string unityAdsZone = PlayerPrefs.GetString("UnityAds" + placement);
        string adColonyZone = PlayerPrefs.GetString("AdColony" + placement);
        switch (network)
        {
        case "UnityAds":
            if (!UnityEngine.Advertisements.Advertisement.isReady(unityAdsZone))
                return false;
            UnityEngine.Advertisements.Advertisement.Show(unityAdsZone);
            return true;
        case "AdColony":
            if (!AdColony.IsVideoAvailable(adColonyZone))
                return false;
            AdColony.ShowVideoAd(adColonyZone);
            return true;
        case "HeyZap":
            if (!HZIncentivizedAd.isAvailable("default"))
                return false;
            HZIncentivizedAd.show("default");
            return true;
        case "HeyZapInterstital":
            if (!HZVideoAd.isAvailable("default"))
                return false;
            HZVideoAd.show("default");
            return true;
        case "Vungle":
            if (!Vungle.isAdvertAvailable())
                return false;
            Vungle.playAd();
            return true;
        }
        return false;
    }
}
