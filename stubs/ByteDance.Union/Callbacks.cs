// Stands in for the ad SDK: the callbacks that the SDK calls, with the methods that the game's
// ad managers write.
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public interface ABUInterstitialAdCallback
    {
        void OnError(int code, string message);
        void OnInterstitialAdLoad(object ad);
    }

    public interface ABUInterstitialAdInteractionCallback
    {
        void OnAdClicked();
        void OnAdShow();
        void OnAdDismiss();
        void OnWaterfallRitFillFail(string fillFailMessageInfo);
        void OnAdShowFailed(int errcode, string errorMsg);
    }

    public interface ABUFeedAdListener
    {
        void OnError(int code, string message);
        void OnFeedAdLoad(AndroidJavaObject list, List<ABUNativeAd> nativeAds);
        void OnWaterfallRitFillFail(string fillFailMessageInfo);
    }

    public interface ABUNativeAdInteractionCallback
    {
        void OnAdClicked(int index);
        void OnAdShow(int index);
        void OnAdDismiss(int index);
        void OnRenderFail(string message, int code);
        void OnRenderSuccess(float width, float height);
    }

    public interface ABURewardVideoAdCallback
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(object ad);
        void OnRewardVideoAdCached();
    }

    public interface ABURewardAdInteractionCallback
    {
        void OnViewRenderFail(int code, string message);
        void OnRewardVerifyFail();
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError(int errCode, string errMsg);
        void OnRewardVerify(bool rewardVerify);
        void OnSkippedVideo();
        void OnWaterfallRitFillFail(string fillFailMessageInfo);
        void OnAdShowFailed(int errCode, string errMsg);
    }
}
