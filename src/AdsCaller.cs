/*
 * Shows the shared banner ad while this object is enabled, and removes it when disabled or
 * destroyed.
 */
using UnityEngine;

public class AdsCaller : MonoBehaviour {

    private void OnEnable()
    {
        AdsManager.instance.showBannerAd();
    }
    private void OnDisable()
    {
        AdsManager.instance.removeBannerAd();
    }
    private void OnDestroy()
    {
        AdsManager.instance.removeBannerAd();
    }
}
