/*
 * Wraps GroMore interstitial ads in a singleton that loads an ad, shows it, and passes SDK events
 * on to public Action fields. Initialize creates both callback objects once with the singleton,
 * and every load and show hands those same instances to the SDK. The load callback sets isReadying
 * when an ad arrives, and the interaction callback clears it on show or dismiss, so
 * hasInterstitialAdReady reports whether a loaded ad is still unshown. No callback reads needShow,
 * so an ad loaded because of a show request only appears on a later call made after the load
 * callback.
 */
using Core;
using Log;
using System;
using ByteDance.Union;
using UnityEngine;

public class GroMoreInterstitialAdManager : Singleton<GroMoreInterstitialAdManager>
{
   
    /// <summary>
    /// Shows right away only when isShow is true and an ad is ready; every other case starts a
    /// load. For example, isShow=true with isReadying=false only loads, and the caller must call
    /// again after m_onInterstitialAdLoad fires to display the ad.
    /// </summary>
    public void loadOrShowInterstitialAd(string unitId,bool isShow, int width, int height, bool expressIfCan, bool mutedIfCan, bool useExpress2IfCanForGDT)
    {
        // Recorded before branching, so a show request is remembered even when it turns into a
        // load.
        needShow = isShow;
        if (needShow)
        {
            if (hasInterstitialAdReady())
            {
                ShowInterstitalAd();
            }
            else
            {
                LoadInterstitalAd(unitId,width, height, expressIfCan, mutedIfCan, useExpress2IfCanForGDT);
            }
        }
        else
        {
			LoadInterstitalAd(unitId,width, height, expressIfCan, mutedIfCan, useExpress2IfCanForGDT);
        }
    }
    /// <summary>
    /// isLoading is set by LoadInterstitalAd and cleared by load, show and dismiss callbacks;
    /// isReadying is true only between a successful load and the next show or dismiss.
    /// </summary>
    private bool isLoading = false;
    private bool isReadying = false;
    public bool needShow = false;
    private string unitId = "";
   

    /// <summary>
    /// Each hook is called only when it is non-null, so callers may leave any of them unset.
    /// </summary>
    public System.Action m_onAdClicked = null;
    public System.Action<string, string, string> m_onAdDismiss = null;
    public System.Action<string> m_onWaterfallRitFillFail = null;
    public System.Action<int, string> m_onError = null;
    public System.Action<int, string> m_onAdShowFailed = null;
    public System.Action m_onInterstitialAdLoad = null;
    public System.Action<string, string, string> m_onAdShow = null;

    /// <summary>
    /// Java-side ad manager, fetched on the first option request and then reused.
    /// </summary>
    AndroidJavaObject mAdManager = null;
    InterstitialAdCallback m_interstitialAdCallback;
    InterstitialAdInteractionCallback m_interstitialAdInteractionCallback;
    /// <summary>
    /// Both callbacks must exist before any load or show, because those calls pass these fields to
    /// the SDK; they are built before base.Initialize runs.
    /// </summary>
    protected override bool Initialize(GroMoreInterstitialAdManager m_instance)
    {
        m_interstitialAdCallback = new InterstitialAdCallback(m_instance);
        m_interstitialAdInteractionCallback = new InterstitialAdInteractionCallback(m_instance);
        return base.Initialize(m_instance);
    }

    /// <summary>
    /// Each call fetches a new TT video option from Java and sets isLoading only after the request
    /// has been handed to the SDK.
    /// </summary>
    public void LoadInterstitalAd(string unitID, int width, int height, bool expressIfCan, bool mutedIfCan, bool useExpress2IfCanForGDT)
    {

        ABUInterstitialAd.LoadInterstitialAd(
            new ABUAdUnit.Builder()
            .SetCodeId(unitID)
            .SetImageAcceptedSize(width, height)//请求原生广告时候，请务必调用该方法，设置参数为希望返回的图片的尺寸,单位px
            .SetExpressIfCan(expressIfCan)
            .SetTTVideoOption(getFullVideoOrFeedTTVideoOption(useExpress2IfCanForGDT, mutedIfCan))
            .SetUseExpress2IfCanForGDT(useExpress2IfCanForGDT)
            .Build(), m_interstitialAdCallback);
        isLoading = true;
    }
   
   /// <summary>
   /// needShow is cleared before the SDK call, so a pending show request is consumed even if the
   /// show then fails.
   /// </summary>
   private void ShowInterstitalAd()
    {
        needShow = false;
        ABUInterstitialAd.ShowInteractionAd(m_interstitialAdInteractionCallback);
    }

    /// <summary>
    /// Logs at error level on every call, including routine readiness checks.
    /// </summary>
    public bool hasInterstitialAdReady()
    {
        Debug.LogError("<Unity Log>...hasInterstitialAdReady" + isReadying);
        return isReadying;
    }

    /// <summary>
    /// Passes the two flags to the Java getTTVideoOption method positionally, so their order here
    /// must match the Java signature.
    /// </summary>
    private AndroidJavaObject getFullVideoOrFeedTTVideoOption(bool useExpress2IfCanForGDT, bool muted)
    {
        if (mAdManager == null)
        {
            mAdManager = ABUAdSDK.GetAdManager();
        }
        return mAdManager.Call<AndroidJavaObject>("getTTVideoOption",
            useExpress2IfCanForGDT, //是否结合SDK&外部渲染，仅对广点通广告生效
            muted //控制视频是否静音 true:静音 false:有声音// 修改广告控制音频开关
            );
    }

    class InterstitialAdCallback : ABUInterstitialAdCallback
    {
        public GroMoreInterstitialAdManager example;
        public InterstitialAdCallback()
        {
        }

        public InterstitialAdCallback(GroMoreInterstitialAdManager example)
        {
            this.example = example;
        }

        /// <summary>
        /// Clears isLoading but leaves isReadying alone, so an ad loaded earlier still counts as
        /// ready after a later load fails.
        /// </summary>
        public new void OnError(int code, string message)
        {
            var msg = "OnError-- code : " + code + "--message : " + message;
            Debug.LogError("<Unity Log>..." + msg);
            example.isLoading = false;
            if (example.m_onError != null)
            {
                example.m_onError(code, message);
            }
        }

        /// <summary>
        /// The ad object is ignored; only the flags change, and the listener runs after the ad is
        /// marked ready.
        /// </summary>
        public void OnInterstitialAdLoad(object ad)
        {
            Debug.Log("<Unity Log>...OnInterstitialAdLoad");
            example.isLoading = false;
            example.isReadying = true;
            if (example.m_onInterstitialAdLoad != null)
            {
                example.m_onInterstitialAdLoad();
            }
        }

    }

    class InterstitialAdInteractionCallback : ABUInterstitialAdInteractionCallback
    {
        private GroMoreInterstitialAdManager example;

        public InterstitialAdInteractionCallback(GroMoreInterstitialAdManager example)
        {
            this.example = example;
        }

        public new void OnAdClicked()
        {
            Debug.Log("<Unity Log>...InterstitialAd click");
            if (example.m_onAdClicked != null)
            {
                example.m_onAdClicked();
            }
        }

        /// <summary>
        /// Clearing isReadying here makes the next show request start a new load. The eCPM, network
        /// rit id and platform id are read from the SDK only when a listener is set, and the
        /// platform id is passed on as a string.
        /// </summary>
        public new void OnAdShow()
        {

            Debug.Log("<Unity Log>...InterstitialAd OnAdShow");
            example.isLoading = false;
            example.isReadying = false;
            if (example.m_onAdShow != null)
            {
                var preEcpm = ABUInterstitialAd.GetPreEcpm();
                var adNetworkRitId = ABUInterstitialAd.GetAdNetworkRitId(); 
                var adnType = ABUInterstitialAd.GetAdNetworkPlaformId(); //获取best的联盟平台ID

                Debug.Log("<Unity Log>...Best InterstitialAd adnType:" + adnType + ", ecpm:"
                          + preEcpm + ",  ritID:" + adNetworkRitId);
                example.m_onAdShow(preEcpm, adNetworkRitId, adnType.ToString());//统计平台方即将需要的参数
            }
        }

        /// <summary>
        /// Same readout as OnAdShow, and the readiness flags are cleared again in case the ad is
        /// dismissed without a show event.
        /// </summary>
        public new void OnAdDismiss()
        {
            Debug.Log("<Unity Log>...InterstitialAd OnAdDismiss");
            example.isLoading = false;
            example.isReadying = false;
            if (example.m_onAdDismiss != null)
            {
                var preEcpm = ABUInterstitialAd.GetPreEcpm();
                var adNetworkRitId = ABUInterstitialAd.GetAdNetworkRitId();
                var adnType = ABUInterstitialAd.GetAdNetworkPlaformId(); //获取best的联盟平台ID

                Debug.Log("<Unity Log>...Best InterstitialAd adnType:" + adnType + ", ecpm:"
                          + preEcpm + ",  ritID:" + adNetworkRitId);

                example.m_onAdDismiss(preEcpm, adNetworkRitId, adnType.ToString());
            }

        }

        public new void OnWaterfallRitFillFail(string fillFailMessageInfo)
        {
            Debug.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
            if (example.m_onWaterfallRitFillFail != null)
            {
                example.m_onWaterfallRitFillFail(fillFailMessageInfo);
            }
            
        }

        /// <summary>
        /// Readiness is left unchanged, so hasInterstitialAdReady can still return true after a
        /// failed show.
        /// </summary>
        public new void OnAdShowFailed(int errcode, string errorMsg)
        {
            Debug.Log("<Unity Log>...OnAdShowFailed Errcode:" + errcode + ", errMsg:" + errorMsg);
            if (example.m_onAdShowFailed != null)
            {
                example.m_onAdShowFailed(errcode, errorMsg);
            }

        }
    }
}
