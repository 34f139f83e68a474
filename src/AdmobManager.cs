/*
 * Keeps one ad controller alive across scenes and drives a banner, an interstitial and a rewarded
 * video through the Google Mobile Ads API. Awake claims the static Instance and requests the
 * rewarded video. It requests the banner and interstitial too, unless DataScript reports the
 * remove-ads purchase. The close and failure callbacks lead back into the request methods, so used
 * ads reload and a failed banner can be retried. Callers set currentRewardVideoMode and
 * rewardValue before ShowRewardVideo, because the reward callback reads them.
 * CheckTimeToShowFullBanner and CheckTimeToShowRewardButton throttle by comparing DateTime.UtcNow
 * with stored timestamps.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{

    /// <summary>
    /// Time of the last interstitial shown through CheckTimeToShowFullBanner. Awake sets it to now,
    /// so the first timed interstitial waits more than 30 seconds.
    /// </summary>
    DateTime lastTime;
    /// <summary>
    /// Never assigned before the first CheckTimeToShowRewardButton call, so it starts at
    /// DateTime.MinValue and that first call returns true.
    /// </summary>
    DateTime lastVideoTime;
    public static AdmobManager Instance;

    InterstitialAd interstitial;
    BannerView bannerView;
    public RewardBasedVideoAd rewardBasedVideo;

    public string bannerId =
        "YOUR_BANNER_AD_UNIT_ID";
    public string fullAdsId =
        "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public string rewardAdsId =
        "YOUR_REWARDED_AD_UNIT_ID";

    /// <summary>
    /// Together with isRequestingBanner, this stops RequestBanner from building a second BannerView
    /// while one is loading or already loaded.
    /// </summary>
    public bool hasLoadBanner = false;

    public int rewardValue = 0;
    public bool isRemoveAds = false;

    /// <summary>
    /// Compared with currentRewardVideoMode in HandleRewardBasedVideoRewarded. The default mode 0
    /// matches none of them, so a reward in that mode grants nothing.
    /// </summary>
    public int MODE_ADDCOIN = 1;
    public int MODE_TRY_CHAR = 2;
    public int MODE_DOUBLE_COIN = 3;
    public int currentRewardVideoMode = 0;

    bool isRequestingBanner = false;
    /// <summary>
    /// RewardBasedVideoAd.Instance is a single shared object, and RequestRewardBasedVideo runs
    /// again after every close. This flag keeps the handlers from being attached more than once.
    /// </summary>
    bool rewardVideoHandlerset = false;

    void Awake() // Called at the start of the game
    {
        lastTime = DateTime.UtcNow;

        // The first copy becomes the singleton and survives scene loads. Any later copy destroys
        // its own GameObject before requesting ads.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            if(!DataScript.Instance.HasBuyRemoveAds())
            {
                RequestBanner();
                RequestInterstitial();
            }
            RequestRewardBasedVideo();
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }
    }

    public void CheckTimeToShowFullBanner()
    {
        DateTime newTime = DateTime.UtcNow;
        double dt = (newTime - lastTime).TotalMilliseconds;

        // Example: a call 31 s after the last show gives dt 31000 > 30000, so the timestamp resets
        // and ShowFullBanner runs. A call at 29 s does nothing and leaves the timestamp alone.
        if (dt > 30 * 1000)
        {
            lastTime = newTime;
            ShowFullBanner();
        }
    }

    public void ShowFullBanner()
    {

        if (DataScript.Instance.HasBuyRemoveAds())
            return;

        // When the interstitial isn't ready, this call starts a fresh load and shows nothing. A
        // later call may show it.
        if (interstitial.IsLoaded())
            interstitial.Show();
        else
            RequestInterstitial();
    }

    private void RequestBanner()
    {

        if (DataScript.Instance.HasBuyRemoveAds())
            return;

        // A failed load clears isRequestingBanner in HandleOnBannerLoadFailed, so the next
        // ShowBanner can build and request a new banner.
        if (!isRequestingBanner && !hasLoadBanner)
        {
            isRequestingBanner = true;
            bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
            // ... Add Event Handlers
            bannerView.OnAdLoaded += HandleOnBannerLoaded;
            bannerView.OnAdFailedToLoad += HandleOnBannerLoadFailed;
            // ... Create empty ad request
            AdRequest request = new AdRequest.Builder().Build();
            // ... Load the banner with the request
            bannerView.LoadAd(request);
        }
    }

    /// <summary>
    /// A finished load immediately goes through ShowBanner, which still holds the banner back while
    /// the game is in the Playing state.
    /// </summary>
    public void HandleOnBannerLoaded(object sender, System.EventArgs args)
    {
        hasLoadBanner = true;
        ShowBanner();
    }

    public void HandleOnBannerLoadFailed(object sender, System.EventArgs args)
    {
        isRequestingBanner = false;
    }

    public void ShowBanner()
    {

        if (DataScript.Instance.HasBuyRemoveAds())
            return;

        if (!hasLoadBanner)
        {
            RequestBanner();
        }
        else if(GameController.Instance != null && GameController.Instance.GSM.gameState != GameState.Playing)
        {
            bannerView.Show();
        }
    }

    public void HideBanner()
    {
        if (bannerView != null)
            bannerView.Hide();
    }

    public void DestroyBanner()
    {
        if (bannerView != null)
            bannerView.Destroy();
    }

    private void RequestInterstitial()
    {
        if (DataScript.Instance.HasBuyRemoveAds())
            return;

        // A new interstitial is built for each load because each one shows only once; the old
        // one is destroyed.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(fullAdsId);
        // Closing the interstitial loads the next one through HandleOnFullAdsClose, so each show
        // is followed by a reload.
        interstitial.OnAdClosed += HandleOnFullAdsClose;
        // Create empty ad request
        AdRequest request = new AdRequest.Builder().Build();
        // Load interstitial with the request
        interstitial.LoadAd(request);
    }

    public void HandleOnFullAdsClose(object sender, System.EventArgs args)
    {
        RequestInterstitial();
    }

    public void RequestRewardBasedVideo()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        if(!rewardVideoHandlerset)
        {
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

            rewardVideoHandlerset = true;
        }

        // Load the rewarded video ad.
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request,rewardAdsId);
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
    }

    /// <summary>
    /// Grants according to the mode set before the video was shown: MODE_ADDCOIN saves rewardValue
    /// coins, and MODE_DOUBLE_COIN refreshes the coin display.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (currentRewardVideoMode == MODE_ADDCOIN)
        {

            DataScript.Instance.SaveCoin(rewardValue);
        }
        else if (currentRewardVideoMode == MODE_TRY_CHAR)
        {
          
        }
        else if (currentRewardVideoMode == MODE_DOUBLE_COIN)
        {
            UI_Coin.instance.UpdateCoin();
      
        }
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // Closing the video, rewarded or not, starts loading the next one.
        RequestRewardBasedVideo();
    }

    public void ShowRewardVideo()
    {
        // Does nothing when no video has loaded yet. HasLoadVideo lets a caller check first.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    private void OnDestroy()
    {
        // Duplicate copies destroyed in Awake never create ads, so both fields are null and they
        // return here.
        if (bannerView == null && interstitial == null)
            return;

        DestroyBanner();
        interstitial.Destroy();
    }

    public bool HasLoadVideo()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public bool CheckTimeToShowRewardButton()
    {

        DateTime newTime = DateTime.UtcNow;
        double dt = (newTime - lastVideoTime).TotalMilliseconds;

        // Example: two minutes is 120000 ms. A call 90 s after the last true result returns false,
        // and one at 121 s returns true and restarts the window.
        if (dt > 2*60 * 1000)
        {
            lastVideoTime = newTime;
            return true;
        }
        return false;
    }
}
