/*
 * Runs the game's Google Mobile Ads placements: a bottom banner, a centered medium-rectangle
 * banner, an interstitial and a rewarded video, plus a no-ads switch kept in PlayerPrefs.
 * Initialize restores saved state, and InitAdMob then creates and loads every placement. IsUseAD
 * gates the banner and interstitial Show calls, so those show nothing before InitAdMob or after
 * ActivateNoAds. Each placement loads hidden and appears only on request, and used interstitials
 * and middle banners are destroyed and rebuilt so a fresh ad loads. Audio is muted before
 * full-screen ads and restored from OptionManager's sound setting when they close.
 */
using GoogleMobileAds.Api;

namespace PelbeLor
{
    public class DRABEROAdManager : PelbeLor.Library.Unity.TMonoSingleton<DRABEROAdManager>
    {
        /// <summary>
        /// PlayerPrefs key holding the last gated interstitial time as a Unix timestamp, so the gap
        /// between ads survives restarts.
        /// </summary>
        string m_lastAdMobInterstisialTimeKey = "LastAdmobInterstisialTimeAd";
        /// <summary>
        /// Minimum gap between gated interstitials: ShowAdMobInterstisial needs strictly more than
        /// 45 seconds since the last one.
        /// </summary>
        int m_admobInterstitialSeconds = 45;

        /// <summary>
        /// Set only by InitAdMob; while false, the banner Show calls and both interstitial Show
        /// calls return early.
        /// </summary>
        bool m_isUseAdMob;
        public bool IsUseAD
        {
            get
            {
                return m_isUseAdMob && !m_isNoads;
            }
        }
        bool m_isNoads;
        public bool IsNoads
        {
            get
            {
                return m_isNoads;
            }
        }
        public override void Initialize()
        {
            // Later runs read the stored time back. On the first run the time is back-dated by 45
            // seconds and saved, so the time check does not block the first eligible interstitial.
            if (UnityEngine.PlayerPrefs.HasKey(m_lastAdMobInterstisialTimeKey))
            {
                m_lastAdMobInterstisialTime = PelbeLor.Library.Utility.ConvertFromUnixTimestamp(UnityEngine.PlayerPrefs.GetInt(m_lastAdMobInterstisialTimeKey));
            }
            else
            {
                m_lastAdMobInterstisialTime = System.DateTime.UtcNow.AddSeconds(-m_admobInterstitialSeconds);
                UnityEngine.PlayerPrefs.SetInt(m_lastAdMobInterstisialTimeKey, PelbeLor.Library.Utility.ConvertToUnixTimestamp(m_lastAdMobInterstisialTime));
            }

            // Runs last, so a no-ads state saved in an earlier session is applied at startup.
            CheckNoAds();
        }
        public void CheckNoAds()
        {
            // Only the key's presence counts; its stored value is never read.
            if (UnityEngine.PlayerPrefs.HasKey("m_isNoAdsKey"))
            {
                ActivateNoAds();
            }
        }
        public void ActivateNoAds()
        {
            m_isNoads = true;
            // Persisted so that CheckNoAds reapplies this state on the next launch.
            UnityEngine.PlayerPrefs.SetInt("m_isNoAdsKey", 1);

            // 스테이지 해제
            UnityEngine.PlayerPrefs.SetInt("stageLock2", 1);
            UnityEngine.PlayerPrefs.SetInt("stageLock3", 1);
            UnityEngine.PlayerPrefs.SetInt("stageLock4", 1);

            // HideAdMobBanner still leaves the banner up while the clear, fail, exit or pause
            // screen is active.
            HideAdMobBanner();
        }
        public void DeActiveNoAds()
        {
            // Only clears the flag and the key: the unlocked stages stay unlocked, and a hidden
            // banner is not shown again.
            m_isNoads = false;
            UnityEngine.PlayerPrefs.DeleteKey("m_isNoAdsKey");
        }
        /// <summary>
        /// Must run before any placement is used. HideAdMobMiddleBanner and ShowRewardVideo use
        /// their ad objects without checking that they exist.
        /// </summary>
        public void InitAdMob()
        {
            admobAppID = "YOUR_ADMOB_APP_ID";
            admobBottomBannerUnitId = "YOUR_ADMOB_BOTTOM_BANNER_UNIT_ID";
            admobInterUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
            admobMiddleBannerUnitId = "YOUR_ADMOB_MIDDLE_BANNER_UNIT_ID";
            admobRewardVideoUnitId = "YOUR_ADMOB_REWARD_VIDEO_UNIT_ID";

            // The SDK is initialized before any view is created or loaded.
            MobileAds.Initialize(admobAppID);
            m_isUseAdMob = true;

            InitAdmobBottomBanner();
            InitAdmobInterstitialAd();
            InitAdmobMiddleBannerView();
            InitRewardVideo();
        }

        string admobAppID;
        string admobBottomBannerUnitId;
        string admobInterUnitId;
        string admobMiddleBannerUnitId;
        string admobRewardVideoUnitId;

        BannerView admobBottomBannerView;
        BannerView admobMiddleBannerView;
        InterstitialAd admobInterstitialView;
        RewardBasedVideoAd admobRewardVideo;

        #region BottomBanner

        public void InitAdmobBottomBanner()
        {
            admobBottomBannerView = new BannerView(admobBottomBannerUnitId, AdSize.Banner, AdPosition.Bottom);

            var request =
                new AdRequest.Builder()
                    .AddTestDevice("YOUR_TEST_DEVICE_ID")
                    .Build();

            // The banner is hidden as soon as it loads, so it only appears through
            // ShowAdMobBanner.
            admobBottomBannerView.OnAdLoaded += AdmobBottomBannerView_OnAdLoaded;
            admobBottomBannerView.LoadAd(request);
        }

        bool isBottomBannerShow = false;
        /// <summary>
        /// Hides the freshly loaded banner under the same screen check as HideAdMobBanner, so it
        /// can stay visible if a result screen or popup is already open.
        /// </summary>
        private void AdmobBottomBannerView_OnAdLoaded(object sender, System.EventArgs e)
        {
            HideAdMobBanner();
        }

        public void ShowAdMobBanner()
        {
            if (IsUseAD == false)
            {
                return;
            }

            admobBottomBannerView.Show();
        }
        /// <summary>
        /// Hiding is allowed when there is no UIManager. Otherwise it is refused while the clear,
        /// fail, exit or pause screen is active, so the banner stays visible under those screens.
        /// </summary>
        private bool IsBottomBannerHideEnable()
        {
            if (UIManager.Instance == null)
            {
                return true;
            }
            else
            {
                return (!UIManager.Instance.UIClear.IsActive() &&
                        !UIManager.Instance.UIFail.IsActive() && 
                        !UIManager.Instance.UIExit.IsActive() &&
                        !UIManager.Instance.UIPause.IsActive());
            }
        }

        public void HideAdMobBanner()
        {
            if (admobBottomBannerView != null && IsBottomBannerHideEnable())
            {
                admobBottomBannerView.Hide();
            }
        }
        #endregion

        #region MiddleBanner

        public void InitAdmobMiddleBannerView()
        {
            // A medium rectangle at screen center, rebuilt after each close or hide.
            admobMiddleBannerView = new BannerView(admobMiddleBannerUnitId, AdSize.MediumRectangle, AdPosition.Center);

            admobMiddleBannerView.OnAdLoaded += OnAdMobMiddleBannerLoaded;
            admobMiddleBannerView.OnAdClosed += OnAdmobMiddleBannerClosed;

            var request =
                new AdRequest.Builder()
                    .AddTestDevice("YOUR_TEST_DEVICE_ID")
                    .Build();

            admobMiddleBannerView.LoadAd(request);
        }

        bool m_isMiddleAdLoaded = false;

        /// <summary>
        /// Marks the ad as ready and keeps it hidden until ShowAdMobMiddleBanner asks for it.
        /// </summary>
        public void OnAdMobMiddleBannerLoaded(object sender, System.EventArgs args)
        {
            m_isMiddleAdLoaded = true;
            admobMiddleBannerView.Hide();
        }
        /// <summary>
        /// The closed view is destroyed, and a new one is built and loaded. The flag stays false
        /// until that load completes.
        /// </summary>
        public void OnAdmobMiddleBannerClosed(object sender, System.EventArgs args)
        {
            m_isMiddleAdLoaded = false;

            UnityEngine.MonoBehaviour.print("OnAdmobMiddleBannerClosed event received.");
            admobMiddleBannerView.Destroy();
            admobMiddleBannerView = null;

            InitAdmobMiddleBannerView();
        }

        public void ShowAdMobMiddleBanner()
        {
            if (IsUseAD == false)
            {
                return;
            }
            
            // The banner shows only when ads are on, an ad has loaded and the exit screen is open;
            // otherwise this call does nothing.
            if (!m_isMiddleAdLoaded)
            {
                return;
            }

            if (true != UIManager.Instance.UIExit.IsActive())
            {
                return;
            }

            admobMiddleBannerView.Show();
        }

        /// <summary>
        /// Requires InitAdMob to have run. The view is destroyed, and InitAdmobMiddleBannerView
        /// replaces it straight away with a new loading one.
        /// </summary>
        public void HideAdMobMiddleBanner()
        {
            admobMiddleBannerView.Hide();
            m_isMiddleAdLoaded = false;

            UnityEngine.MonoBehaviour.print("OnAdmobMiddleBannerClosed event received.");
            admobMiddleBannerView.Destroy();

            InitAdmobMiddleBannerView();

        }
        #endregion

        #region Interstitial Ad
        void InitAdmobInterstitialAd()
        {
            // A new InterstitialAd is built on each init because a shown interstitial cannot be
            // shown again. The handlers are attached before the load so the loaded flag gets set.
            admobInterstitialView = new InterstitialAd(admobInterUnitId);

            admobInterstitialView.OnAdLoaded += OnAdMobInterstitialLoaded;
            admobInterstitialView.OnAdClosed += OnAdmobIntertitialClosed;

            LoadAdMobInterstitial();
        }

        // interstitial 광고 닫힘
        public void OnAdmobIntertitialClosed(object sender, System.EventArgs args)
        {
            m_isInterstitalLoaded = false;
            // Clearing isAdWait lets the clear and fail screen buttons respond again.
            GameManager.Instance.isAdWait = false;
            
            UnityEngine.MonoBehaviour.print("OnAdmobIntertitialClosed event received.");
            // The used ad is destroyed and replaced with a fresh one that starts loading.
            admobInterstitialView.Destroy();
            InitAdmobInterstitialAd();

            // 음소거 해제
            UnityEngine.AudioListener.volume = (OptionManager.Instance.SoundEnable) ? 1 : 0;
        }

        bool m_isInterstitalLoaded;

        public void OnAdMobInterstitialLoaded(object sender, System.EventArgs args)
        {
            // Only the close handler sets this back to false.
            m_isInterstitalLoaded = true;  
        }

        public void LoadAdMobInterstitial()
        {
            var request =
                new AdRequest.Builder()
                    .AddTestDevice("YOUR_TEST_DEVICE_ID")
                    .Build();

            admobInterstitialView.LoadAd(request);
        }
        /// <summary>
        /// Shows at once, skipping the stage, count and time checks. Nothing is shown while ads are
        /// off or no interstitial is loaded; else audio stays muted until the close handler runs.
        /// </summary>
        public void ShowAdmobIntertitialNow()
        {
            // Unlike ShowAdMobInterstisial, this leaves isAdWait, the saved time and the request
            // counter unchanged.
            if (IsUseAD == false || !m_isInterstitalLoaded)
            {
                return;
            }

            // 음소거
            UnityEngine.AudioListener.volume = 0;

            admobInterstitialView.Show();
        }

        // 인터스티셜 광고 보여짐.
        public void ShowAdMobInterstisial()
        {
            if (IsUseAD == false)
            {
                return;
            }

            // When nothing is loaded, a load is started and the request is not counted.
            if (!m_isInterstitalLoaded)
            {
                LoadAdMobInterstitial();
                return;
            }

            // Players whose last cleared stage is below 5 never get a gated interstitial, and
            // their requests are not counted.
            if (UserManager.Instance.LastClearStage() < 5)
            {
                return;
            }

            // The counter must reach 3. The first two calls return below, and the third passes
            // because 3 > 3 is false.
            ++m_admobInterstitialRequestCount;

            if (ADMOB_INTERSTITAL_REQUEST_TERM > m_admobInterstitialRequestCount)
            {
                return;
            }
            // More than 45 seconds must then have passed; at exactly 45.0 seconds the call
            // returns. A request blocked here stays counted, so the first call after the gap can
            // show an ad at once.
            if (m_admobInterstitialSeconds >= (System.DateTime.UtcNow - m_lastAdMobInterstisialTime).TotalSeconds)
            {
                return;
            }

            // isAdWait makes the result screens ignore clicks until the close handler clears it.
            // The time is saved and the counter reset to start the next gap.
            GameManager.Instance.isAdWait = true;
            m_lastAdMobInterstisialTime = System.DateTime.UtcNow;
            UnityEngine.PlayerPrefs.SetInt(m_lastAdMobInterstisialTimeKey, PelbeLor.Library.Utility.ConvertToUnixTimestamp(m_lastAdMobInterstisialTime));
            m_admobInterstitialRequestCount = 0;

            // 음소거
            UnityEngine.AudioListener.volume = 0;
            
            admobInterstitialView.Show();
        }

        System.DateTime m_lastAdMobInterstisialTime;
        const int ADMOB_INTERSTITAL_REQUEST_TERM = 3;
        int m_admobInterstitialRequestCount = 0;
        
        #endregion

        #region RewardVideo

        /// <summary>
        /// These track the two end events of a rewarded video, which can arrive in either order;
        /// whichever event comes second delivers the reward.
        /// </summary>
        bool isClose = false;
        bool isReward = false;

        public void InitRewardVideo()
        {
            isClose = false;
            isReward = false;

            // RewardBasedVideoAd is one shared instance, so it is never rebuilt; LoadRewardVideo
            // loads the next video into it.
            admobRewardVideo = RewardBasedVideoAd.Instance;

            admobRewardVideo.OnAdStarted += AdmobRewardVideo_OnAdStarted;
            admobRewardVideo.OnAdRewarded += AdmobRewardVideo_OnAdRewarded;
            admobRewardVideo.OnAdClosed += AdmobRewardVideo_OnAdClosed;
            admobRewardVideo.OnAdFailedToLoad += AdmobRewardVideo_OnAdFailedToLoad;
            admobRewardVideo.OnAdLoaded += AdmobRewardVideo_OnAdLoaded;

            LoadRewardVideo();
        }
        private void AdmobRewardVideo_OnAdLoaded(object sender, System.EventArgs e)
        {
            UnityEngine.Debug.Log("AdmobRewardVideo_OnAdLoaded - " + e.ToString());
        }

        public void LoadRewardVideo()
        {
            var request =
                new AdRequest.Builder()
                    .AddTestDevice("YOUR_TEST_DEVICE_ID")
                    .Build();

            admobRewardVideo.LoadAd(request, admobRewardVideoUnitId);
        }
        private void AdmobRewardVideo_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            UnityEngine.Debug.Log("AdmobRewardVideo_OnAdFailedToLoad - " + e.Message);
        }
        private void AdmobRewardVideo_OnAdStarted(object sender, System.EventArgs e)
        {
            UnityEngine.Debug.Log("AdmobRewardVideo_OnAdStarted");
            UnityEngine.Debug.Log(admobRewardVideo.MediationAdapterClassName());
        }
        private void AdmobRewardVideo_OnAdClosed(object sender, System.EventArgs e)
        {
            UnityEngine.Debug.Log("AdmobRewardVideo_OnAdClosed");
            // Reward before close: the callback gets true here and the next video loads. Close
            // without reward: isClose is set so that a late reward event still pays out, and a new
            // video starts loading.
            if (isReward)
            {
                if (rewardAction != null)
                {
                    rewardAction(isReward);
                    isReward = false;

                    LoadRewardVideo();
                }
            }
            else
            {
                isClose = true;

                LoadRewardVideo();
            }

            // 음소거 해제
            UnityEngine.AudioListener.volume = (OptionManager.Instance.SoundEnable) ? 1 : 0;
        }
        private void AdmobRewardVideo_OnAdRewarded(object sender, Reward e)
        {
            UnityEngine.Debug.Log("AdmobRewardVideo_OnAdRewarded");

            // Close before reward: isClose is already set, so the callback runs here and the flags
            // reset. Otherwise the close handler delivers the reward later.
            isReward = true;

            if (isClose)
            {
                if (rewardAction != null)
                {
                    rewardAction(isReward);
                    isReward = false;
                }

                isClose = false;

                LoadRewardVideo();
            }
        }

        /// <summary>
        /// Called only with true, and only once a reward is earned; a video closed without a reward
        /// never calls it.
        /// </summary>
        System.Action<bool> rewardAction;

        public void ShowRewardVideo(System.Action<bool> action)
        {
            // The flags are reset first so that state left over from an earlier video cannot pay
            // out for this one.
            isReward = false;
            isClose = false;

            if (admobRewardVideo.IsLoaded())
            {
                // 음소거
                UnityEngine.AudioListener.volume = 0;

                rewardAction = action;
                admobRewardVideo.Show();
            }
            else
            {
                // With no video loaded, the player sees a message, the action is not stored and a
                // load is started.
                UIManager.Instance.Message("AD Not Ready");
                LoadRewardVideo();
            }
        }
        #endregion

        /// <summary>
        /// Always false, so SystemManager passes every back press on to its own callbacks.
        /// </summary>
        public bool OnBackPressed()
        {
            return false;
        }
    }
}
