using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using Facebook.Unity;
using Facebook.Unity.Example;

public class DMAD : MonoBehaviour
{

    //dmad instance
    private static DMAD instance;

    // PUBLIC ACCESSORS
    public static DMAD Instance
    {
        get
        {
            if (instance == null)
            {
                // Lazy lookup for callers that run before Awake. It returns null if no DMAD is in
                // the scene.
                instance = FindObjectOfType(typeof(DMAD)) as DMAD;

                if (instance != null && instance.gameObject != null)
                    DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    //Ad components

    private BannerView bannerView;

    private InterstitialAd interstitial;

    private InterstitialAd interstitialDirect;

    private RewardBasedVideoAd rewardBasedVideo;

    private float Delay = 0;

    [Header("Norbevio Mediation 5.1")]
    //for dectiving ads
    public bool isHideAds;
    //for test ads
    public bool isTestAds;

    bool isLog = false;

    //ad positioning in screen

    public AdPosition bannerPosition;

    //admin credentials
    [Header("Google Play IDs")]
    //id for application on admob
    public string gPAppId = string.Empty;
    //id for banner ad on admob
    public string gPBannerID = string.Empty;
    //id for Interstitial Ad on admob
    public string gPInterstitialID = string.Empty;
    //id for crosspromo Ad on admob
    public string gPCrossPromoID = string.Empty;
    //id for rewardedVideo Ad on admob
    public string gPRewardedID = string.Empty;
    //id for application
    [Space(10)]
    public string bundleIdentifier = string.Empty;

    [Header("iOS Ad IDs")]
    //id for application on admob
    public string iOSAppId = string.Empty;
    //id for banner ad on admob
    public string iOSBannerID = string.Empty;
    //id for Interstitial Ad on admob
    public string iOSInterstitialID = string.Empty;
    //id for crosspromo Ad on admob
    public string iOSCrossPromoID = string.Empty;
    //id for rewardedVideo Ad on admob
    public string iOSRewardedID = string.Empty;
    //iOS GameURL for link Social Page
    [Space(10)]
    public string iOSGameURL = string.Empty;

    [HideInInspector]
    public bool isBannerOpened;
    [Space(10)]
    public bool showBannerOnStart = true;

    public BannerType admobBannerType = BannerType.SMART_BANNER;

    //hide banner account specifically
    [HideInInspector]
    public bool isHideAllBanner;
    //check whether rewarded ads is loaded
    [HideInInspector]
    public bool isRV_Loaded = false;

    [HideInInspector]
    public RemoteAds LoadingObject;

    //this is for showing banner only one time in a scene
    bool isBannerShowed = false;

    //current account
    public GameAccount gameAccount;

    private string sceneNumber = string.Empty;

    void Awake()
    {
        // The first instance takes ownership, initializes ads once and survives scene loads. A
        // later duplicate destroys its whole GameObject.
        if (instance == null)//check ads instance
        {
            instance = this;
            initializeAds();//initializing our new ads		 
            DontDestroyOnLoad(this);
            return;
        }
        else if (this != instance)
        {
            Debug.Log("DMAD: != instance");

            Destroy(this.gameObject);
            return;
        }
        else
        {
            // This branch runs only when the static field already points to this component, for
            // example after the Instance getter found it before Awake ran. Ads are initialized
            // here, since the getter does not do it.
            instance = this;
            initializeAds();
            DontDestroyOnLoad(this);
        }
    }

    //to check internet conection
    public bool isInternetAvailable()
    {

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Each offline call schedules another check, so repeated failures can queue several
            // CheckInternet calls at once.
            Invoke("CheckInternet", 10);
            return false;
        }

        return true;
    }


    //requesting ad on initiallising
    void initializeAds()
    {

        // Facebook init runs alongside ads setup, and OnInitComplete only logs its result.
        // ShareOnFacebook relies on it having finished before FB.IsLoggedIn is read.
        FB.Init(OnInitComplete, OnHideUnity);
        MobileAds.SetiOSAppPauseOnBackground(true);


        // On iOS the iOS ids take the place of the Google Play ones that the requests read.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gPAppId = iOSAppId;
            gPBannerID = iOSBannerID;
            gPInterstitialID = iOSInterstitialID;
            gPCrossPromoID = iOSCrossPromoID;
            gPRewardedID = iOSRewardedID;
        }
        MobileAds.Initialize(gPAppId);

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        RequestInterstitial();

        RequestCrossPromo();

        RequestRewardBasedVideo();

        // The HideAds pref set to 1 suppresses only the startup banner. ShowBanner can still
        // request one later.
        if (showBannerOnStart && PlayerPrefs.GetInt("HideAds") != 1)
            RequestBanner();

    }

    //requesting normal admob banner on initialization
    private void RequestBanner()
    {
        if (isTestAds && isLog)
            Debug.Log("Banner ID: " + gPBannerID);

        LogEvent("BannerReqested");

        //hiding existing banner
        HideBanner();

        // isHideAds blocks banners here, but interstitial and rewarded requests ignore it. They
        // are filtered only when shown.
        if (gPBannerID != string.Empty && !isHideAds)
        {
            switch (admobBannerType)
            {
                case BannerType.BANNER:
                    bannerView = new BannerView(gPBannerID, AdSize.Banner, bannerPosition);
                    break;
                case BannerType.IAB_BANNER:
                    bannerView = new BannerView(gPBannerID, AdSize.IABBanner, bannerPosition);
                    break;
                case BannerType.LEADERBOARD:
                    bannerView = new BannerView(gPBannerID, AdSize.Leaderboard, bannerPosition);
                    break;
                case BannerType.MEDIUM_RECTANGLE:
                    bannerView = new BannerView(gPBannerID, AdSize.MediumRectangle, bannerPosition);
                    break;
                case BannerType.SMART_BANNER:
                    bannerView = new BannerView(gPBannerID, AdSize.SmartBanner, bannerPosition);
                    break;
            }

            // Register for ad events.
            bannerView.OnAdLoaded += HandleAdLoaded;
            bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
            bannerView.OnAdOpening += HandleAdOpened;
            bannerView.OnAdClosed += HandleAdClosed;
            bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

            // Load a banner ad.
            bannerView.LoadAd(createAdRequest());
        }

    }

    //requesting Interstitial Ad
    private void RequestInterstitial()
    {
        if (isTestAds && isLog)
            Debug.Log("Interstitial ID: " + gPInterstitialID);

        // The old interstitial is destroyed before a new one is made, so native ads do not pile up
        // on repeated requests.
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }

        if (gPInterstitialID != string.Empty)
        {
            //creating interstitial ad
            // INITIALIZATION
            interstitial = new InterstitialAd(gPInterstitialID);
            interstitial.OnAdLoaded += HandleInterstitialLoaded;
            interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            interstitial.OnAdOpening += HandleInterstitialOpened;
            interstitial.OnAdClosed += HandleInterstitialClosed;
            interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

            // Load the interstitial with the request.
            if (isLog)
                Debug.Log("Request for Interstitial");
            interstitial.LoadAd(createAdRequest());
        }
        else
        {
            if (isLog)
                Debug.Log("Provide Interstitial Id");

        }

    }

    private void RequestCrossPromo()
    {
        if (isTestAds && isLog)
            Debug.Log("CrossPromo ID: " + gPCrossPromoID);

        if (interstitialDirect != null)
        {
            interstitialDirect.Destroy();
            interstitialDirect = null;
        }

        if (gPCrossPromoID != string.Empty)
        {
            //creating interstitial ad
            // INITIALIZATION
            interstitialDirect = new InterstitialAd(gPCrossPromoID);
            // The cross-promo ad shares the interstitial handlers, which reload the ad that sent
            // the event.
            interstitialDirect.OnAdLoaded += HandleInterstitialLoaded;
            interstitialDirect.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            interstitialDirect.OnAdOpening += HandleInterstitialOpened;
            interstitialDirect.OnAdClosed += HandleInterstitialClosed;
            interstitialDirect.OnAdLeavingApplication += HandleInterstitialLeftApplication;

            // Load the interstitial with the request.
            interstitialDirect.LoadAd(createAdRequest());
            if (isLog)
                Debug.Log("Request for CrossPromo");
        }
        else
        {
            if (isLog)
                Debug.Log("Provide Cross Promotion Id");
        }

    }

    //requesting RewardBasedVideo for new games
    private void RequestRewardBasedVideo()
    {
        LogEvent("RewardedAd_Requested");
        if (isTestAds && isLog)
            Debug.Log("RewardBasedVideo ID: " + gPRewardedID);

        if (gPRewardedID != string.Empty)
            this.rewardBasedVideo.LoadAd(createAdRequest(), gPRewardedID);
        else
        {
            if (isLog)
                Debug.Log("Provide Rewarded Video Id");
        }
    }

    //hiding all banners
    public void HideAllBanner()
    {
        isHideAllBanner = true;
        HideBanner();
    }

    //hiding banner
    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
    }

    //showing banner
    public void ShowBanner()
    {
        // A banner is requested only when none exists, so calling this repeatedly does not reload
        // a banner that is already showing.
        isHideAllBanner = false;
        if (bannerView == null)
            RequestBanner();
    }

    //showing interstitial
    public void ShowInterstitial(string sceneNum)
    {
        StartCoroutine(showAd(1));
        LogEvent("AdRequested_Scene_" + sceneNum);
        LogEvent("AdRequested");
        sceneNumber = sceneNum;
    }

    public void ShowCrossPromotion(string sceneNum)
    {
        StartCoroutine(showAd(2));
        LogEvent("AdRequested_Scene_" + sceneNum);
        LogEvent("AdRequested");
        sceneNumber = sceneNum;
    }

    //paid reward based video for new games
    public void ShowRewardBasedVideo()
    {
        if (!isHideAds)
        {
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
                LogEvent("RewardedAdShown");
            }
            else
            {
                //showing no video available message
                noVideoAvailable();

                //again video ad request
                RequestRewardBasedVideo();
                isRV_Loaded = false;

                // Every rewarded state change refreshes the buttons of the object tagged NailStore,
                // where the scene has one.
                GameObject.FindGameObjectWithTag("NailStore")?.GetComponent<Store>().DisableRvBtn();
            }
        }
    }


    /// <summary>
    /// adType 2 shows the cross-promo ad and 1 the regular interstitial. Any other value does
    /// nothing. If the ad is not loaded, nothing is shown and a new request replaces it.
    /// </summary>
    IEnumerator showAd(int adType)
    {
        if (adType == 2)
        {
            if (!isHideAds)
            {
                if (interstitialDirect != null && interstitialDirect.IsLoaded())
                {
                    if (isLog)
                        print("interstitialDirect.IsLoaded");

                    LoadingObject.ShowLoading();

                    // The one-second wait gives the loading overlay time to appear before the ad
                    // covers the screen. HandleInterstitialClosed hides it again, and both ad
                    // objects share that handler.
                    yield return new WaitForSeconds(1);

                    interstitialDirect.Show();
                    LogEvent("AdShown_Scene_" + sceneNumber);
                    LogEvent("AdShown");
                }
                else
                {
                    //again ad request for currently unavailable ad - interstitial direct
                    RequestCrossPromo();
                }

            }
        }
        else if (adType == 1)
        {
            if (!isHideAds)
            {
                if (interstitial != null && interstitial.IsLoaded())
                {
                    LoadingObject.ShowLoading();

                    yield return new WaitForSeconds(1);

                    interstitial.Show();
                    LogEvent("AdShown_Scene_" + sceneNumber);
                    LogEvent("AdShown");
                }
                else
                {
                    //again ad request for currently unavailable ad - interstitial
                    RequestInterstitial();
                }
            }

        }
    }

    public void LogEvent(string eventString)
    {
        FirebaseAnalytics.LogEvent(eventString);
    }


    //reward user if video played fully - callback function
    void giveRewardToUser()
    {
        // RewardedVdoFrom picks the reward and is cleared in each branch, so one video grants at
        // most one reward. An unmatched or empty value grants nothing, but DisableRewarding is
        // still scheduled below.
        if (GameManager.Instance.RewardedVdoFrom == "Resume")
        {
            GameManager.Instance.RewardedVdoFrom = string.Empty;
            GameObject.FindGameObjectWithTag("AllPopUps").GetComponent<PopUps_Script>().ResumeWith_RV();
            Delay = .5f;
        }
        else if (GameManager.Instance.RewardedVdoFrom == "Cups")
        {
            GameManager.Instance.RewardedVdoFrom = string.Empty;
            // This uses the scene name to choose whether the trophies go to MainMenu or to the
            // popups object. Renaming the menu scene sends Cups rewards down the popup branch.
            if (Application.loadedLevelName == "MainMenu")
            {
                GameObject.FindGameObjectWithTag("GameController").GetComponent<MainMenu>().generateTrophies(50);
                Delay = 2.5f;
            }
            else
            {
                GameObject.FindGameObjectWithTag("AllPopUps").GetComponent<PopUps_Script>().generateTrophies(50);
                GameObject.FindGameObjectWithTag("AllPopUps").GetComponent<PopUps_Script>().ShowRandomBtn("RV");
                Delay = 2.5f;
            }
        }
        else if (GameManager.Instance.RewardedVdoFrom == "Store")
        {
            GameManager.Instance.RewardedVdoFrom = string.Empty;
            GameObject.FindGameObjectWithTag("VidRew").GetComponent<WatchVidReward>().GiveReward();
            Delay = .5f;
        }
        else if (GameManager.Instance.RewardedVdoFrom == "Life")
        {
            GameManager.Instance.RewardedVdoFrom = string.Empty;
            GameObject.FindGameObjectWithTag("AllPopUps").GetComponent<Lives_Script>().CallBuyPowerUp();
            Delay = .5f;
        }

        // Delay keeps its last value across calls, so an unmatched source reuses the delay of the
        // previous reward (0 on the first call). With Cups it is 2.5 seconds, otherwise 0.5
        // seconds, before isRewarding goes back to false.
        Invoke("DisableRewarding", Delay);
    }

    void noVideoAvailable()
    {
    }

    //regular admob function for banner
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("BannerLoaded");

        if (isLog)
            print("HandleAdLoaded event received.");
    }

    //regular admob function for banner
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (isLog)
            print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    //regular admob function for banner
    public void HandleAdOpened(object sender, EventArgs args)
    {

        // This handler is subscribed, but it assumes bannerView is still set when the banner
        // opens.
        bannerView.SetPosition(bannerPosition);

        if (isLog)
            print("HandleAdOpened event received");

    }

    //regular admob function for banner
    void HandleAdClosing(object sender, EventArgs args)
    {
        // The banner is moved off-screen rather than destroyed. This handler is not subscribed in
        // RequestBanner.
        bannerView.SetPosition(1600, 1600);
        if (isLog)
            print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleAdLeftApplication event received");
    }

    //regular admob function for interstitial ad
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleInterstitialLoaded event received.");
    }

    //regular admob function for interstitial ad
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (isLog)
            print("HandleInterstitialFailedToLoad event received with message: " + args.Message);

        //check for internet and call again for ad request

        if (!isHideAds && isInternetAvailable())
        {
            // This retries the ad that failed at once while online. With no connection,
            // isInternetAvailable schedules CheckInternet in 10 seconds instead.
            if (sender == interstitialDirect)
                RequestCrossPromo();
            else
                RequestInterstitial();
        }
    }

    //regular admob function for interstitial ad
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleInterstitialOpened event received");
    }

    //regular admob function for interstitial ad
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleInterstitialClosing event received");
        // This handler is not subscribed. HandleInterstitialClosed does the hiding.
        LoadingObject.HideLoading();
    }

    //regular admob function for interstitial ad
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleInterstitialClosed event received");

        //called for again ad request
        LoadingObject.HideLoading();
        // Closing an interstitial destroys and reloads that one, because the show call consumes it.
        if (sender == interstitialDirect)
            RequestCrossPromo();
        else
            RequestInterstitial();
    }
    //regular admob function for interstitial ad
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleInterstitialLeftApplication event received");
        LogEvent("AdClicked_Scene_" + sceneNumber);
        LogEvent("AdClicked");
    }

    //Admob Paid Video event
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleRewardBasedVideoLoaded event received.");
        isRV_Loaded = true;

        // This runs from an ad callback, in whatever scene is active when the load finishes; a
        // scene without a NailStore-tagged object has no buttons to refresh.
        GameObject.FindGameObjectWithTag("NailStore")?.GetComponent<Store>().DisableRvBtn();
    }

    //Admob Paid Video event
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isRV_Loaded = false;
        GameObject.FindGameObjectWithTag("NailStore")?.GetComponent<Store>().DisableRvBtn();
        if (isLog)
            print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);

        //check for internet and call again for ad request
        if (!isHideAds && isInternetAvailable())
        {
            RequestRewardBasedVideo();
        }
    }

    //Admob Paid Video event
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleRewardBasedVideoStarted event received");
        isRV_Loaded = false;
        GameObject.FindGameObjectWithTag("NailStore")?.GetComponent<Store>().DisableRvBtn();
    }

    //Admob Paid Video event 
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleRewardBasedVideoClosed event received");
        RequestRewardBasedVideo();
    }

    //Admob Paid Video event
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;

        // The SDK's reward amount is only logged; the reward follows 0.3 seconds after the video was
        // watched. isRewarding is set right after the Invoke is scheduled, so it is already true
        // when giveRewardToUser runs.
        if (isLog)
            print("Ad HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " Test Coins" + type);
        Invoke("giveRewardToUser", 0.3f);
        GameManager.Instance.isRewarding = true;
    }

    //Admob Paid Video event
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        if (isLog)
            print("HandleRewardBasedVideoLeftApplication event received");
        LogEvent("RewardedAdClicked");
    }

    void DisableRewarding()
    {
        GameManager.Instance.isRewarding = false;
    }

    //for check internet and call requests again
    void CheckInternet()
    {
        if (isInternetAvailable())
        {
            RequestInterstitial();
            // The rewarded video is re-requested only when none is loaded, so a ready video is not
            // replaced.
            if (!isRV_Loaded)
                RequestRewardBasedVideo();
        }
    }

    //creating ad request object - regular admob function
    AdRequest createAdRequest()
    {
        if (isTestAds)
        {
            return new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("YOUR_TEST_DEVICE_ID_1")
                .AddTestDevice("YOUR_TEST_DEVICE_ID_2")
                .AddTestDevice("YOUR_TEST_DEVICE_ID_3")
                .Build();
        }
        else
        {
            // Outside test mode, only the simulator is registered as a test device, so real
            // devices get live ads.
            return new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).Build();
        }
    }

    //for getting show rate us frequency for game data
    public int getRateUsFrequency()
    {
        // This reads the remote value, falling back to 4 when the setting is absent or not
        // fetched.
        int showRateUs = RemoteSettings.GetInt("ShowRateUsAfterTimes", 4);
        return showRateUs;
    }

    //page link for showplus more to all games
    public string ShowMoreFun()
    {
        // An account value not listed below returns an empty link.
        string pagelink = string.Empty;

        if (gameAccount == GameAccount.SYNELIO)
        {
            pagelink = "market://search?q=oxoapps&c=apps";
        }
        else if (gameAccount == GameAccount.NORBEVIO)
        {
            pagelink = "market://search?q=NorbeVio&c=apps";
        }
        else if (gameAccount == GameAccount.SYNELIO3D)
        {
            pagelink = "market://search?q=SYNELIO+3D+Studio+-+Free+Action+and+Simulator+Games&c=apps";
        }
        else if (gameAccount == GameAccount.CYTAREN)
        {
            pagelink = "market://search?q=Sample+Learning+Studio&c=apps";
        }

        LogEvent("MoreFunBtnPressed");
        return pagelink;
    }

    //for rate us page link
    public string ShowRateUs()
    {
        string pagelink = string.Empty;
        //if you have bundleIdentifier and follow standard
        pagelink = "market://details?id=" + bundleIdentifier;

        LogEvent("RateUsBtnPressed");
        return pagelink;
    }

    void OnInitComplete()
    {
        string logMessage = string.Format(
            "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            FB.IsLoggedIn,
            FB.IsInitialized);
        LogView.AddLog(logMessage);

        if (AccessToken.CurrentAccessToken != null)
        {
            LogView.AddLog(AccessToken.CurrentAccessToken.ToString());
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        LogView.AddLog("Is game shown: " + isGameShown);
    }


    public void ShareOnFacebook()
    {

        string url = "https://play.google.com/store/apps/details?id=com.cytaren.nailhit.challenge.arcadegame.endlessgame";

        string content = "You can't BEAT level 10. Download Now ";
        // When logged out, the share waits for a login. HandleResult calls back here after a
        // successful login, so the share happens in one tap.
        if (FB.IsLoggedIn)
            FB.ShareLink(new Uri(url), "Download Now ", content, new Uri(url), null);
        else
        {
            CallFBLogin();
        }
    }

    #region login
    private void CallFBLogin()
    {
        List<string> perms = new List<string>();
        perms.Add("public_profile");

        perms.Add("email");
        perms.Add("user_friends"); 
        FB.LogInWithReadPermissions(perms, HandleResult);
	}
	
    protected void HandleResult(IResult result)
    {
        LogView.AddLog(result.ToString());
        // After a failed or cancelled login, nothing is shared and no retry follows, which avoids
        // a login loop.
        if (FB.IsLoggedIn)
        {
            ShareOnFacebook();
        }
    }
    #endregion
}
