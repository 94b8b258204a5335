using UnityEngine;

public class AdMobAdvert : MonoBehaviour
{
    public static bool hasLoadedAds = false;

    void Start()
    {
        // Static flag, so repeated scene loads fetch prices and preload ads only once.
        if(!hasLoadedAds)
        {
            hasLoadedAds = true;
            AVInAppUnity.Instance.RequestPurchasePrices();

            //Order is important here. Preload the interstitials in AdMob
            AVAdMobManager.Instance.CreateAdMobInterstitials();

            AVHouseAdManager.Manager.GetXMLFromServer( false );
        }

        // Applied on every Start, even when the loading step is skipped.
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.fullScreen = true;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
