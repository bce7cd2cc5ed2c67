/*
 * Keeps one persistent AdsManager that starts the Admob plugin with the inspector's banner and
 * video IDs, preloads an interstitial, and gives other scripts banner and interstitial calls
 * through the static instance property.
 */
using UnityEngine;
using admob;

public class AdsManager : MonoBehaviour
{
    private static AdsManager _instance;

    [SerializeField]
    private string bannerID;
    [SerializeField]
    private string videoID;

    public static AdsManager instance
    {
        get
        {
            // This lazy lookup lets callers such as AdsCaller reach the manager even if its Awake
            // has not run yet.
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // Any second copy destroys its own GameObject, so the registered one is kept.
            if (this != instance)
                Destroy(this.gameObject);
        }

        // Preloading here gives showVideoAd an interstitial to check for readiness.
        Admob.Instance().initAdmob(bannerID, videoID);
        Admob.Instance().loadInterstitial();
    }

    public void showBannerAd()
    {
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 5);
    }

    public void removeBannerAd()
    {
        Admob.Instance().removeBanner();
    }

    public void showVideoAd()
    {
        // Does nothing when no interstitial has finished loading; after showing one it loads the next.
        if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
            Admob.Instance().loadInterstitial();
        }
    }
}
