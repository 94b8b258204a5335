/// <summary>
/// Holds the game's build-time settings, grouped by store platform: which ad network to use, ad
/// unit keys, analytics ids, house ad links, store and publisher identifiers, and a table of in-app
/// purchase products. Almost every member is const, so its value is copied into any assembly that
/// reads it when that assembly is compiled, and changing one means rebuilding those callers. Only
/// AndroidGooglePlayId and InAppPurchases are static fields instead, so they are read at run time
/// and can be reassigned while the game runs.
/// </summary>
public class AVAppConstants {
	
	//Ads:
	public const int ADMOB = 0;
	/// <summary>
	/// ADMOB and MO_PUB are the two ad network codes, 0 and 1; the platform selector fields below
	/// take one of them.
	/// </summary>
	public const int MO_PUB = 1;

    //Facebook
    public const string facebookAppId           = "YOUR_FACEBOOK_APP_ID";
	public const string appReferralName           = "snipershooting";

	/*
	 * IOS
	 */

    //IOS App ID
    public const string iOSAppId                  = "YOUR_IOS_APP_ID";

    //IOS Ad Mob
    public const string iOSAdMobKey               = "YOUR_IOS_ADMOB_BANNER_ID";
    /// <summary>
    /// Each store section keeps a banner key and an interstitial key as separate constants, and the
    /// Android and Amazon sections repeat the same pair.
    /// </summary>
    public const string iOSAdMobInterstitialKey   = "YOUR_IOS_ADMOB_INTERSTITIAL_ID";

    //IOS House Ads Key
    public const string iOSHouseAdLink			= "http://ads.example/a/ad/853121342";

	//IOS Google Analytics
	public const string iOSGoogleAnalyticsId = "YOUR_IOS_GOOGLE_ANALYTICS_ID";
	//Google+ ID
	public const string iOSGooglePlusClientId = "";
    //IOS MoPub
    public const string iOSmoPubBanner						 = "";
	/// <summary>
	/// MoPub units are split by device, with a separate iPad constant beside the phone constant for
	/// both the banner and the interstitial.
	/// </summary>
	public const string iOSmoPubBannerIpad				 = "";
    public const string iOSmoPubInterstitial				 = "";
    public const string iOSmoPubInterstitialIpad   = "";
	/// <summary>
	/// Set to ADMOB, so its value is 0, which corresponds to the AdMob keys above rather than the
	/// MoPub units.
	/// </summary>
	public const int		iOSAddNetwork = ADMOB;

	/*
	 * ANDROID
	 */

    //Package Name
    public const string AndroidPackageName 				= "com.torriro.snipershooting";
	//Package Name with / instead of .
	public const string AndroidPackageId 					= "com/torriro/snipershooting/";

	//Android AdMob
	public const string AndroidAdMobKey						= "YOUR_ANDROID_ADMOB_BANNER_ID";
	/// <summary>
	/// Same banner and interstitial pairing as the iOS section, with separate values for Android.
	/// </summary>
	public const string AndroidAdMobInterstitialKey			= "YOUR_ANDROID_ADMOB_INTERSTITIAL_ID";

	//Android House Ads Key
	public const string AndroidHouseAdLink  				= "http://ads.example/a/ad/18";

    //The GooglePlay Key
    public static string AndroidGooglePlayId 				= "YOUR_GOOGLE_PLAY_ID";
	
	//Android Google Analytics
	public const string AndroidGoogleAnalyticsId = "YOUR_ANDROID_GOOGLE_ANALYTICS_ID";
	
	//Encoded Key
	public const string AndroidIapEncodedKey				= "YOUR_ANDROID_IAP_PUBLIC_KEY";

	/*
	 * AMAZON
	 */

	//Amazon Ad Mob
	public const string AmazonAdMobKey						= "YOUR_AMAZON_ADMOB_BANNER_ID";
	/// <summary>
	/// Amazon has its own copy of the Android key set: an AdMob banner, an interstitial, a house ad
	/// link and an analytics id.
	/// </summary>
	public const string AmazonAdMobInterstitialKey			= "YOUR_AMAZON_ADMOB_INTERSTITIAL_ID";
	
	//Amazon House Ads Key
	public const string AmazonHouseAdLink  					= "http://ads.example/a/ad/32";
	
	//Amazon Google Analytics
	public const string AmazonGoogleAnalyticsId = "YOUR_AMAZON_GOOGLE_ANALYTICS_ID";

	/// <summary>
	/// Because this is a const bool, any branch that tests it is settled when the calling code is
	/// compiled. Switching stores means editing this value and rebuilding, not changing a setting
	/// at run time.
	/// </summary>
	public const bool CompileForAmazonAppStore				= false;
	
	/*
	 * WINDOWS PHONE
	 */	

	//House Ads Link
	public const string WindowsHouseAdLink  				= "http://ads.example/a/ad/33";		
	/// <summary>
	/// Windows and WP8 each have their own house ad link, so the two targets are not
	/// interchangeable.
	/// </summary>
	public const string WP8HouseAdLink  					= "http://ads.example/a/ad/34";		
	
	//Publisher ID, get this when you create an app in the store.
	public const string WindowPublisher 					= "CN=YOUR_WINDOWS_PUBLISHER_ID";
	
	//App Guid
	public const string WindowsAppID						= "YOUR_WINDOWS_APP_ID";

    //Windows Phone Publisher ID's
    public const string WindowsPubCenter = "YOUR_PUBCENTER_AD_UNIT_ID";
    /// <summary>
    /// Two separate PubCenter ad unit constants are kept, a regular one and a Big one.
    /// </summary>
    public const string WindowsPubCenterBig = "YOUR_PUBCENTER_BIG_AD_UNIT_ID";
	
	//In App IDs 
    public static AVInAppID[] InAppPurchases = new AVInAppID[]
    {
        new AVInAppID()
        {
            // Each of the nine entries holds one product's id for every store plus a Name and a
            // Display string. In every entry the AndroidID and WindowsPhoneID values are
            // identical, AmazonID is a short form, and iOSID is a dotted form. The iOS suffix does
            // not always match the others, for example continuewave for Continue and retrylevel
            // for Retry. isConsumable is true for the four coin packs, Continue and Retry, and
            // false for Party Pooper, Rain Maker and HawkEye.
            Name                = "Coin Pack 1",
            AndroidID           = "snipershootingcoinpack1",
            iOSID               = "com.torriro.snipershootingpro.coinpack1",
            AmazonID            = "coinpack1",
            WindowsPhoneID      = "snipershootingcoinpack1",
            Display             = "Coin Pack 1",
            isConsumable        = true
        },
        new AVInAppID()
        {
            Name                = "Coin Pack 2",
            AndroidID           = "snipershootingcoinpack2",
            iOSID               = "com.torriro.snipershootingpro.coinpack2",
            AmazonID            = "coinpack2",
            WindowsPhoneID      = "snipershootingcoinpack2",
            Display             = "Coin Pack 2",
            isConsumable        = true
        },
        new AVInAppID()
        {
            Name                = "Coin Pack 3",
            AndroidID           = "snipershootingcoinpack3",
            iOSID               = "com.torriro.snipershootingpro.coinpack3",
            AmazonID            = "coinpack3",
            WindowsPhoneID      = "snipershootingcoinpack3",
            Display             = "Coin Pack 3",
            isConsumable        = true
        },
        new AVInAppID()
        {
            Name                = "Coin Pack 4",
            AndroidID           = "snipershootingcoinpack4",
            iOSID               = "com.torriro.snipershootingpro.coinpack4",
            AmazonID            = "coinpack4",
            WindowsPhoneID      = "snipershootingcoinpack4",
            Display             = "Coin Pack 4",
            isConsumable        = true
        },
        new AVInAppID()
        {
            Name                = "Party Pooper",
            AndroidID           = "snipershootingpartypooper",
            iOSID               = "com.torriro.snipershootingpro.partypooper",
            AmazonID            = "partypooper",
            WindowsPhoneID      = "snipershootingpartypooper",
            Display             = "Party Pooper",
            isConsumable        = false
        },
        new AVInAppID()
        {
            Name                = "Rain Maker",
            AndroidID           = "snipershootingrainmaker",
            iOSID               = "com.torriro.snipershootingpro.rainmaker",
            AmazonID            = "rainmaker",
            WindowsPhoneID      = "snipershootingrainmaker",
            Display             = "Rain Maker",
            isConsumable        = false
        },
        new AVInAppID()
        {
            Name                = "HawkEye",
            AndroidID           = "snipershootinghawkeye",
            iOSID               = "com.torriro.snipershootingpro.hawkeye",
            AmazonID            = "hawkeye",
            WindowsPhoneID      = "snipershootinghawkeye",
            Display             = "HawkEye",
            isConsumable        = false
        },
        new AVInAppID()
        {
            Name                = "Continue",
            AndroidID           = "snipershootingcontinue",
            iOSID               = "com.torriro.snipershootingpro.continuewave",
            AmazonID            = "continue",
            WindowsPhoneID      = "snipershootingcontinue",
            Display             = "Continue",
            isConsumable        = true
        },
        new AVInAppID()
        {
            Name                = "Retry",
            AndroidID           = "snipershootingretry",
            iOSID               = "com.torriro.snipershootingpro.retrylevel",
            AmazonID            = "retry",
            WindowsPhoneID      = "snipershootingretry",
            Display             = "Retry",
            isConsumable        = true
        }
    };

}
