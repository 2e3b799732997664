/*
 * Loads one native ad per request, shows it at a stored screen position, and passes events on with
 * the latest unit id as the first argument. loadOrShowNative stores position and size, then either
 * shows the ad already held or issues a load. FeedAdListener keeps the first returned ad, sets
 * hasAd, and shows it if needShow is still set. NativeAdInteractionCallback clears hasAd on show
 * or render failure, and its dismiss handler calls cleanView, which disposes the ad and resets
 * every flag. Both listener objects are built once in Initialize and reused for every load.
 */
using Core;
using Log;
using System;
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;

public class GroMoreNativeManager : Singleton<GroMoreNativeManager>
{
    /// <summary>
    /// Set by the latest loadOrShowNative call. m_x and m_y place the ad in showNative, and width
    /// and height scale the requested image size.
    /// </summary>
    private int m_x;
    private int m_y;
    private int m_width;
    private int m_height;

    public bool isLoading = false;
    public bool needShow = false;
    public bool isRotate = false;
    //广告回调
    public System.Action<string> m_onFeedAdLoad = null;
    public System.Action<string, int, string> m_onError = null;
    public System.Action<string> m_onWaterfallRitFillFail = null;
    public System.Action<string, string, string, string> m_onAdShow = null;
    public System.Action<string> m_onAdClicked = null;
    public System.Action<string> m_onAdVideoStart = null;
    public System.Action<string> m_onAdVideoEnd = null;
    public System.Action<string> m_onAdVideoProgress = null;
    public System.Action<string> m_onAdDismiss = null;
    public System.Action<string, int, string> m_onRenderFail = null;
    public System.Action<float, float> m_onRenderSuccess = null;

    /// <summary>
    /// True from a successful load until the ad is shown, fails to render, hits a load error, or is
    /// cleaned up.
    /// </summary>
    public bool hasAd = false;
    private bool nativeAdExpressed = false;
    private AndroidJavaObject mNativeAd;
    private ABUNativeAd expressNativeAd;
    private ABUNativeAd nativeAd;
    /// <summary>
    /// Unit id of the most recent request, sent as the first argument to every listener. Each call
    /// overwrites it, so events from an earlier load report the newest id.
    /// </summary>
    private string unionId = "";

    protected override bool Initialize(GroMoreNativeManager m_instance)
    {
        m_feedAdListener = new FeedAdListener(m_instance);
        m_nativeAdInteractionCallback = new NativeAdInteractionCallback(m_instance);
        return base.Initialize(m_instance);
    }

    /// <summary>
    /// An ad is shown only when one is held and isshow is true; otherwise a new load starts, even
    /// when an ad is already held. For example, hasAd=false with isshow=true loads and leaves
    /// needShow set, and OnFeedAdLoad then shows the ad.
    /// </summary>
    public void loadOrShowNative(string unitId,bool isshow, int x, int y, int width, int height,
        bool expressIfCan, bool express2IfCanForGDT, bool mutedIfCan)
    {

        m_x = x;
        m_y = y;
        m_width = width;
        m_height = height;
        needShow = isshow;
        if (hasAd && needShow)
        {
            unionId = unitId;
            showNative();
        }
        else
        {
            unionId = unitId;
            isLoading = true;
            // Requests a single ad with an image three times the given size, so a 300 by 100 slot
            // asks for 900 by 300 px.
            ABUNativeAd.LoadNativeAd(
            new ABUAdUnit.Builder()
            .SetAdmobNativeAdOptions(getAdmobNativeAdOptions())
            .SetTTVideoOption(getFullVideoOrFeedTTVideoOption(express2IfCanForGDT, mutedIfCan))//广告里视频播放器的相关设置，可参考视频播放器章节，如果广告中没有视频可以忽略
            .SetCodeId(unitId)//融合平台后台生成的广告位ID //旧版本的融合平台，此参数设置的广告位ID无效
            .SetExpressIfCan(expressIfCan)//表示广告的样式,如需获取原生自渲染广告，设为false   //旧版本的融合平台，此参数无效
            .SetImageAcceptedSize(m_width * 3, m_height * 3)//请求原生广告时候，请务必调用该方法，设置参数为希望返回的图片的尺寸,单位px
            .SetAdCount(1)
            .Build(), m_feedAdListener);
        }

    }

    FeedAdListener m_feedAdListener;
    NativeAdInteractionCallback m_nativeAdInteractionCallback;
    private ABUNativeAd currentNativeAd;

    /// <summary>
    /// needShow is cleared first, so if no ad is held the show request is silently dropped. The
    /// interaction listener is attached again on every show, just before ShowNativeAd places the ad
    /// at m_x, m_y.
    /// </summary>
    private void showNative()
    {

        needShow = false;
        if (currentNativeAd != null)
        {
            currentNativeAd.SetAdInteractionListener(m_nativeAdInteractionCallback);
            currentNativeAd.ShowNativeAd(0,m_x,m_y);
        }
    }

    AndroidJavaObject mAdManager = null;
    /// <summary>
    /// Shares the lazily fetched mAdManager with getFullVideoOrFeedTTVideoOption, so whichever runs
    /// first creates it.
    /// </summary>
    private AndroidJavaObject getAdmobNativeAdOptions()
    {
        if (mAdManager == null)
        {
            mAdManager = ABUAdSDK.GetAdManager();
        }
        return mAdManager.Call<AndroidJavaObject>("getAdmobNativeAdOptions");
    }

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

    /// <summary>
    /// 原生广告资源回收，当且仅当你不想显示该广告的时候调用
    /// </summary>
    public void cleanView()
    {
        // Flags are reset before disposal; calling again with no ad held only resets the flags.
        Debug.Log("Developer cleanView native....");
        needShow = false;
        isLoading = false;
        hasAd = false;
        if (currentNativeAd != null)
        {
            currentNativeAd.Dispose();
            currentNativeAd = null;
        }
    }

    class FeedAdListener : ABUFeedAdListener
    {
        private GroMoreNativeManager example;
        public FeedAdListener(GroMoreNativeManager example)
        {
            this.example = example;
        }

        /// <summary>
        /// Reports the failure with the current unionId and drops hasAd, so the next show request
        /// loads again.
        /// </summary>
        public new void OnError(int code, string message)
        {
            var msg = "NativeAd OnError-- code : " + code + "--message : " + message;
            Debug.LogError("<Unity Log>..." + msg);
            example.hasAd = false;
            example.isLoading = false;
            if (example.m_onError != null)
            {
                example.m_onError(example.unionId, code, message);
            }

        }

        /// <summary>
        /// Only the first entry of the Java list and of nativeAds is kept. When the list is empty,
        /// no flags change, isLoading stays true and no listener fires.
        /// </summary>
        public new void OnFeedAdLoad(AndroidJavaObject list, List<ABUNativeAd> nativeAds)
        {
            string msg = "NativeAd onSuccess : ";
            Debug.LogError("<Unity Log>..." + msg);

            int length = list.Call<int>("size");
            Debug.Log("OnFeedAdLoad size " + length);
            if (length > 0)
            {
            example.mNativeAd = list.Call<AndroidJavaObject>("get", 0);
            example.currentNativeAd = nativeAds[0];
            example.hasAd = true;
            example.isLoading = false;

                if (example.m_onFeedAdLoad != null)
                {
                    example.m_onFeedAdLoad(example.unionId);
                }
                
                // The load listener has already run by this point, so it sees the ad before it is
                // displayed.
                if (example.needShow)
                {
                    example.showNative();
                }
            }
        }

        /// <summary>
        /// Forwards only the unit id; the fill-fail text appears only in the log.
        /// </summary>
        public new void OnWaterfallRitFillFail(string fillFailMessageInfo)
        {
            Debug.Log("<Unity Log>...fillFailMessageInfo:" + fillFailMessageInfo);
            if (example.m_onWaterfallRitFillFail != null)
            {
                example.m_onWaterfallRitFillFail(example.unionId);
            }
        }
    }

    class NativeAdInteractionCallback : ABUNativeAdInteractionCallback
    {
        private GroMoreNativeManager example;

        public NativeAdInteractionCallback(GroMoreNativeManager example)
        {
            this.example = example;
        }

        public new void OnAdClicked(int index)
        {
            var msg = "OnAdClicked:";
            Debug.LogError("<Unity Log>..." + msg + index);
            if (example.m_onAdClicked != null)
            {
                example.m_onAdClicked(example.unionId);
            }
        }

        /// <summary>
        /// hasAd is cleared so the next show request starts a new load. Metrics are read for index
        /// 0, the only ad kept, and only when both the ad and a listener exist.
        /// </summary>
        public new void OnAdShow(int index)
        {
            var msg = "OnAdShow:";
            Debug.LogError("<Unity Log>..." + msg + index);
            example.isLoading = false; 
            example.hasAd = false; 
            if (example.currentNativeAd != null )
            {
                if (example.m_onAdShow != null)
                {
                    var preEcpm = example.currentNativeAd.GetPreEcpm(0);
                    var adNetworkRitId = example.currentNativeAd.GetAdNetworkRitId(0); 
                    var adnType = example.currentNativeAd.GetAdNetworkPlaformId(0); //获取best的联盟平台ID
                    example.m_onAdShow(example.unionId, preEcpm, adNetworkRitId, adnType.ToString()); //统计平台方即将需要的参数
                }
            }
        }

        /// <summary>
        /// The listener runs before cleanView disposes the ad, so currentNativeAd is still set
        /// while it runs.
        /// </summary>
        public new void OnAdDismiss(int index)
        {
            var msg = "OnAdDismiss";
            Debug.LogError("<Unity Log>..." + msg);
            if (example.m_onAdDismiss != null)
            {
                example.m_onAdDismiss(example.unionId);
            }
            example.cleanView(); //原生广告模板方，需要在该回调里移除广告view,释放资源
        }

        /// <summary>
        /// The SDK passes (message, code); the listener receives (unionId, code, message).
        /// </summary>
        public new void OnRenderFail(string message, int code)
        {
            var msg = "OnRenderFail";
            Debug.LogError("<Unity Log>..." + msg);
            if (example != null)
            {
                example.isLoading = false;
                example.hasAd = false;
                if (example.m_onRenderFail != null)
                {
                    example.m_onRenderFail(example.unionId, code, message);
                }
            }
        }

        /// <summary>
        /// Passes the rendered size only, without the unit id and without changing any flags.
        /// </summary>
        public new void OnRenderSuccess(float width, float height)
        {
            var msg = "OnRenderSuccess";
            Debug.LogError("<Unity Log>..." + msg);

            if (example.m_onRenderSuccess != null)
            {
                example.m_onRenderSuccess(width, height);
            }
        }
    }
}
