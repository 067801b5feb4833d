/*
 * Stands in for the AdMob ad service: no ads are fetched or drawn. It keeps whether the banner
 * shows and how many interstitials were shown, and prints them.
 */
using UnityEngine;

namespace VeltaRo
{
    public class AdMobController : MonoBehaviour
    {
        public static AdMobController _instance;
        public static bool bannerShown;
        public int interstitialsShown;

        void Awake()
        {
            _instance = this;
        }

        public static void ShowAds()
        {
            bannerShown = true;
            Debug.Log("Banner shown");
        }

        public static void HideAds()
        {
            bannerShown = false;
            Debug.Log("Banner hidden");
        }

        public void ShowInterstitial()
        {
            interstitialsShown++;
            Debug.Log("Interstitial " + interstitialsShown);
        }
    }
}
