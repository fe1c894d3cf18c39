// Stand-ins for the outside code the game uses (not the vendors' code): the rewarded-video ad
// service, the interstitial ad service AD, and the minimap asset. No ad is fetched or shown.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>The rewarded video is always ready and reports Finished once shown.</summary>
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}

/// <summary>Interstitial ads: RequestInterstitial loads one, ShowInterstitial shows a loaded one.</summary>
public class AD : MonoBehaviour
{
    bool loaded;
    public void RequestInterstitial() => loaded = true;

    public void ShowInterstitial()
    {
        if (!loaded) return;
        loaded = false;
        Debug.Log("Interstitial ad shown");
    }
}

/// <summary>The minimap; only enabled is used.</summary>
public class bl_MiniMap : MonoBehaviour { }

/// <summary>An object's mark on the minimap; only enabled is used.</summary>
public class bl_MiniMapItem : MonoBehaviour { }
