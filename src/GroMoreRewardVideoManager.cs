/*
 * Loads and shows rewarded video ads through a singleton whose AdState object tracks loading and
 * readiness, and checkAdStatus exposes that state as JSON. The load listener marks the ad ready
 * only when it reports the video cached, and its load handler shows the ad at once if a show
 * request is pending. Show, close, skip, video error and load error each clear both state flags.
 * Every listener receives the unit id of the last load first, followed by any SDK data.
 */
using Core;
using Log;
using System;
using ByteDance.Union;
using UnityEngine;

public class GroMoreRewardVideoManager : Singleton<GroMoreRewardVideoManager>
{

    /// <summary>
    /// Pending show request, set by loadOrShowVideo and cleared by ShowRewardAd.
    /// </summary>
    public bool isShow;
    private AdState m_adState; // 描述rewardvideo 对象状态类
    public System.Action<string> m_onRewardVideoAdLoad = null;
    public System.Action<string> m_onSkippedVideo = null;
    public System.Action<string> m_onRewardVideoAdCached = null;
    public System.Action<string, int, string> m_onViewRenderFaild = null;
    public System.Action<string, int, string> m_onVideoError = null;
    public System.Action<string, string, string, string> m_onAdShow = null;
    public System.Action<string, int, string> m_onAdShowFailed = null;
    public System.Action<string, string> m_onWaterfallRitFillFail = null;
    public System.Action<string, bool, string, string, string> m_onRewardVerify = null;
    public System.Action<string> m_onAdVideoBarClick = null;
    public System.Action<string> m_onAdClose = null;
    public System.Action<string> m_onVideoComplete = null;
    public System.Action<string> m_onRewardVerifyFail = null;
    public System.Action<string, int, string> m_onError = null;

    RewardVideoAdListener m_rewardVideoAdListener;
    RewardAdInteractionListener m_rewardAdInteractionListener;
    AndroidJavaObject mAdManager = null;
    /// <summary>
    /// Stays empty until the first LoadRewardAd, which keeps IsReady false before any load.
    /// </summary>
    private string unitId = "";

    /// <summary>
    /// m_adState is created here; LoadRewardAd and the listeners write to it, so Initialize must
    /// run before any load.
    /// </summary>
    protected override bool Initialize(GroMoreRewardVideoManager m_instance)
    {
        m_rewardVideoAdListener = new RewardVideoAdListener(m_instance);
        m_rewardAdInteractionListener = new RewardAdInteractionListener(m_instance);
        m_adState = new AdState();
        return base.Initialize(m_instance);
    }

    /// <summary>
    /// Shows only when isShow is true and IsReady passes; otherwise it loads. For example,
    /// isShow=true before caching loads, and OnRewardVideoAdLoad then shows because isShow is still
    /// set.
    /// </summary>
    public void loadOrShowVideo(string unitId,bool isShow, string rewardName, int rewardAmount, string userID, string mediaExtra, bool expressIfCan)
    {
        this.isShow = isShow;
        if (isShow)
        {
            if (IsReady())
            {
                ShowRewardAd();
            }
            else
            {
                LoadRewardAd(unitId,rewardName, rewardAmount, userID, mediaExtra, expressIfCan);
            }
        }
        else
        {
			LoadRewardAd(unitId,rewardName, rewardAmount, userID, mediaExtra, expressIfCan);
        }
    }
    
    /// <summary>
    /// The image size is fixed at 1080 by 1920 whatever the caller wants; the reward and user
    /// fields go to the SDK unchanged.
    /// </summary>
    public void LoadRewardAd(string unitID, string rewardName, int rewardAmount, string userID, string mediaExtra, bool expressIfCan)
    {
        unitId = unitID;
        m_adState.isLoading = true;
        ABURewardVideoAd.LoadRewardVideoAd(
            new ABUAdUnit.Builder()
            .SetCodeId(unitID)
            .SetImageAcceptedSize(1080, 1920)
            .SetRewardName(rewardName)
            .SetRewardAmount(rewardAmount)
            .SetUserID(userID)
            .SetMediaExtra(mediaExtra)
            .SetExpressIfCan(expressIfCan)
            .SetTTVideoOption(getRewardVideoTTVideoOption()) //修改广告控制音频开关
            .Build(), m_rewardVideoAdListener);
    }

    /// <summary>
    /// isShow is cleared first so a later load does not show again automatically. Readiness is not
    /// checked here.
    /// </summary>
    public void ShowRewardAd()
    {

        isShow = false;
        ABURewardVideoAd.ShowRewardVideoAd(m_rewardAdInteractionListener);
    }

    /// <summary>
    /// Returns false before any load has set unitId, and otherwise the cached flag, which is true
    /// only after OnRewardVideoAdCached.
    /// </summary>
    public bool IsReady()
    {
        if (string.IsNullOrEmpty(unitId))
        {
            return false;
        }
        return m_adState.isReady;
    }
    /// <summary>
    /// JsonUtility writes the public fields of the serializable AdState, giving for example
    /// {"isLoading":true,"isReady":false} during a load.
    /// </summary>
    public string checkAdStatus()
    {
        return JsonUtility.ToJson(m_adState);
    }

    public void cleanad()
    {
    }

    /// <summary>
    /// Creates mAdManager on first use and asks Java for the reward-video TT option with no
    /// arguments.
    /// </summary>
    private AndroidJavaObject getRewardVideoTTVideoOption()
    {
        if (mAdManager == null)
        {
            mAdManager = ABUAdSDK.GetAdManager();
        }
        return mAdManager.Call<AndroidJavaObject>("getRewardTTVideoOption");
    }

    class RewardVideoAdListener : ABURewardVideoAdCallback
    {
        private GroMoreRewardVideoManager example;
        public RewardVideoAdListener(GroMoreRewardVideoManager example)
        {
            this.example = example;
        }

        /// <summary>
        /// The listener runs before the flags are cleared, so it still sees the state from before
        /// the error.
        /// </summary>
        public new void OnError(int code, string message)
        {
            var msg = "OnRewardVideoAdLoadError-- code : " + code + "--message : " + message;
            Debug.LogError("<Unity Log>..." + msg);

            if (example.m_onError != null)
            {
                example.m_onError(example.unitId, code, message);
            }

            example.m_adState.isReady = false;
            example.m_adState.isLoading = false;
        }


        /// <summary>
        /// Leaves m_adState unchanged, because readiness comes from OnRewardVideoAdCached. A
        /// pending show request is served from here.
        /// </summary>
        public void OnRewardVideoAdLoad(object ad)
        {

            Debug.Log("<Unity Log>...OnRewardVideoAdLoad");
            if (example.m_onRewardVideoAdLoad != null)
            {
                example.m_onRewardVideoAdLoad(example.unitId);
            }
            if (example.isShow)
            {
                example.ShowRewardAd();
            }
        }

        /// <summary>
        /// The only place isReady becomes true; the listener runs before the flags change.
        /// </summary>
        public new void OnRewardVideoAdCached()
        {

            Debug.Log("<Unity Log>...OnRewardVideoCached");
            if (example.m_onRewardVideoAdCached != null)
            {
                example.m_onRewardVideoAdCached(example.unitId);
            }
            example.m_adState.isReady = true;
            example.m_adState.isLoading = false;

        }
    }

    class RewardAdInteractionListener : ABURewardAdInteractionCallback
    {
        private GroMoreRewardVideoManager example;
        public RewardAdInteractionListener(GroMoreRewardVideoManager example)
        {
            this.example = example;
        }

        /// <summary>
        /// Render failure is only reported and leaves the state flags unchanged.
        /// </summary>
        public new void OnViewRenderFail(int code, string message)
        {
            var msg = "code : " + code + "--message = " + message;
            Debug.LogError("<Unity Log>..." + msg);
            if (example.m_onViewRenderFaild != null)
            {
                example.m_onViewRenderFaild(example.unitId, code, message);
            }
        }

        public new void OnRewardVerifyFail()
        {

            Debug.Log("<Unity Log>...OnRewardVerifyFail");
            if (example.m_onRewardVerifyFail != null)
            {
                example.m_onRewardVerifyFail(example.unitId);
            }
        }

        /// <summary>
        /// Both flags are cleared before the metrics are read. The log line is written whether or
        /// not a listener is set, and the platform id is passed on as a string.
        /// </summary>
        public new void OnAdShow()
        {
            Debug.Log("<Unity Log>...expressRewardAd show");
            example.m_adState.isReady = false;
            example.m_adState.isLoading = false;
            var preEcpm = ABURewardVideoAd.GetPreEcpm();
            var adNetworkRitId = ABURewardVideoAd.GetAdNetworkRitId(); 
            var adnType = ABURewardVideoAd.GetAdNetworkPlaformId(); //获取best的联盟平台ID

            Debug.Log("<Unity Log>...Best RewardVideoAd adnType:" + adnType + ", ecpm:"
                + preEcpm + ",  ritID:" + adNetworkRitId);

            if (example.m_onAdShow != null)
            {
                example.m_onAdShow(example.unitId, preEcpm, adNetworkRitId, adnType.ToString());//统计平台方即将需要的参数
            }
        }

        public new void OnAdVideoBarClick()
        {
            Debug.Log("<Unity Log>...expressRewardAd bar click");
            if (example.m_onAdVideoBarClick != null)
            {
                example.m_onAdVideoBarClick(example.unitId);
            }
        }

        /// <summary>
        /// The listener runs first, then the flags are cleared so the next show request loads a new
        /// ad.
        /// </summary>
        public new void OnAdClose()
        {
            Debug.Log("<Unity Log>...expressRewardAd close");
            if (example.m_onAdClose != null)
            {
                example.m_onAdClose(example.unitId);
            }
            example.m_adState.isReady = false;
            example.m_adState.isLoading = false;
        }

        public new void OnVideoComplete()
        {
            Debug.Log("<Unity Log>...expressRewardAd complete");
            if (example.m_onVideoComplete != null)
            {
                example.m_onVideoComplete(example.unitId);
            }
            
        }

        public new void OnVideoError(int errCode, string errMsg)
        {
            Debug.LogError(" < Unity Log > ...play error code:" + errCode + ",errMsg:" + errMsg);
            if (example.m_onVideoError != null)
            {
                example.m_onVideoError(example.unitId, errCode, errMsg);
            }
            example.m_adState.isReady = false;
            example.m_adState.isLoading = false;
        }

        /// <summary>
        /// Forwards the verify result with the same three metrics as OnAdShow, read only when a
        /// listener is set. State is unchanged.
        /// </summary>
        public new void OnRewardVerify(bool rewardVerify)
        {
            var msg = "verify:" + rewardVerify;
            Debug.Log("<Unity Log>..." + msg);
            if (example.m_onRewardVerify != null)
            {
                var preEcpm = ABURewardVideoAd.GetPreEcpm();
                var adNetworkRitId = ABURewardVideoAd.GetAdNetworkRitId(); 
                var adnType = ABURewardVideoAd.GetAdNetworkPlaformId(); //获取best的联盟平台ID
                example.m_onRewardVerify(example.unitId, rewardVerify,
                    preEcpm, adNetworkRitId, adnType.ToString());
            }

        }

        /// <summary>
        /// A skipped video ends the ad like a close, so both flags are cleared after the listener.
        /// </summary>
        public new void OnSkippedVideo()
        {
            var msg = "expressrewardAd OnSkippedVideo for Android";
            Debug.Log("<Unity Log>..." + msg);
            if (example.m_onSkippedVideo != null)
            {
                example.m_onSkippedVideo(example.unitId);
            }
            example.m_adState.isReady = false;
            example.m_adState.isLoading = false;
        }

        public new void OnWaterfallRitFillFail(string fillFailMessageInfo)
        {
            Debug.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
            if (example.m_onWaterfallRitFillFail != null)
            {
                example.m_onWaterfallRitFillFail(example.unitId, fillFailMessageInfo);
            }
        }
        
        /// <summary>
        /// Show failure is reported without changing state, so IsReady can still return true
        /// afterwards.
        /// </summary>
        public new void OnAdShowFailed(int errCode, string errMsg)
        {
            Debug.Log("<Unity Log>...OnAdShowFailed Errcode:" + errCode + ", errMsg:" + errMsg);
            if (example.m_onAdShowFailed != null)
            {
                example.m_onAdShowFailed(example.unitId, errCode, errMsg);
            }
        }
    }
}

/// <summary>
/// Marked Serializable so JsonUtility in checkAdStatus can write its two public fields.
/// </summary>
[Serializable]
public class AdState
{
    /// <summary>
    /// 广告正在加载中
    /// </summary>
    public bool isLoading;
    /// <summary>
    /// 广告已经就绪，可以显示
    /// </summary>
    public bool isReady;
}
