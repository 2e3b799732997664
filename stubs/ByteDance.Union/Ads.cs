// Stands in for the ad SDK: interstitial, native and rewarded video ads that load at once and play
// through as a viewer would. No ad service is behind them; the ecpm and platform id are plain values.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ByteDance.Union
{
    internal class AdSlot
    {
        internal const int ErrorCode = -1;
        internal const string Ecpm = "12.50";
        internal const int PlatformId = 1;

        private ABUAdUnit loaded;
        private bool ready;

        internal static bool Refuse(ABUAdUnit unit, Action<int, string> onError)
        {
            if (string.IsNullOrEmpty(unit.CodeId))
            {
                ABUAdSDK.Post(() => onError(ErrorCode, "the ad unit has no code id"));
                return true;
            }
            return false;
        }

        internal void Load(ABUAdUnit unit, Action<int, string> onError, params Action[] onLoad)
        {
            if (!Refuse(unit, onError))
            {
                ABUAdSDK.Post(new Action[] { () => { loaded = unit; ready = true; } }.Concat(onLoad).ToArray());
            }
        }

        internal void Show(Action<int, string> onShowFailed, params Action[] play)
        {
            if (!ready)
            {
                ABUAdSDK.Post(() => onShowFailed(ErrorCode, "no ad is loaded"));
                return;
            }
            ready = false;
            ABUAdSDK.Post(play);
        }

        internal string GetPreEcpm() { return loaded == null ? null : Ecpm; }
        internal string GetAdNetworkRitId() { return loaded == null ? null : loaded.CodeId; }
        internal int GetAdNetworkPlaformId() { return loaded == null ? 0 : PlatformId; }
    }

    public static class ABUInterstitialAd
    {
        private static readonly AdSlot slot = new AdSlot();

        public static void LoadInterstitialAd(ABUAdUnit unit, ABUInterstitialAdCallback callback)
        {
            slot.Load(unit, callback.OnError, () => callback.OnInterstitialAdLoad(unit));
        }

        public static void ShowInteractionAd(ABUInterstitialAdInteractionCallback callback)
        {
            slot.Show(callback.OnAdShowFailed, callback.OnAdShow, callback.OnAdDismiss);
        }

        public static string GetPreEcpm() { return slot.GetPreEcpm(); }
        public static string GetAdNetworkRitId() { return slot.GetAdNetworkRitId(); }
        public static int GetAdNetworkPlaformId() { return slot.GetAdNetworkPlaformId(); }
    }

    public static class ABURewardVideoAd
    {
        private static readonly AdSlot slot = new AdSlot();

        public static void LoadRewardVideoAd(ABUAdUnit unit, ABURewardVideoAdCallback callback)
        {
            slot.Load(unit, callback.OnError, () => callback.OnRewardVideoAdLoad(unit), callback.OnRewardVideoAdCached);
        }

        public static void ShowRewardVideoAd(ABURewardAdInteractionCallback callback)
        {
            // OnRewardVerify always gets true here, and no click, skip or video error is ever
            // reported; the SDK reports these from what the viewer does.
            slot.Show(callback.OnAdShowFailed, callback.OnAdShow, callback.OnVideoComplete, () => callback.OnRewardVerify(true), callback.OnAdClose);
        }

        public static string GetPreEcpm() { return slot.GetPreEcpm(); }
        public static string GetAdNetworkRitId() { return slot.GetAdNetworkRitId(); }
        public static int GetAdNetworkPlaformId() { return slot.GetAdNetworkPlaformId(); }
    }

    public class ABUNativeAd
    {
        private readonly ABUAdUnit unit;
        private ABUNativeAdInteractionCallback listener;
        private bool usedUp;

        private ABUNativeAd(ABUAdUnit unit)
        {
            this.unit = unit;
        }

        // Where the last native ad was shown, and whether it was disposed.
        public static ABUNativeAd LastShown { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public bool Disposed { get; private set; }

        public static void LoadNativeAd(ABUAdUnit unit, ABUFeedAdListener listener)
        {
            if (!AdSlot.Refuse(unit, listener.OnError))
            {
                List<ABUNativeAd> ads = Enumerable.Range(0, unit.AdCount).Select(i => new ABUNativeAd(unit)).ToList();
                ABUAdSDK.Post(() => listener.OnFeedAdLoad(new AndroidJavaObject(new JavaList(ads)), ads));
            }
        }

        public void SetAdInteractionListener(ABUNativeAdInteractionCallback listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// Here x and y are only stored in X and Y, and nothing is drawn; the index only goes on to
        /// the callbacks.
        /// </summary>
        public void ShowNativeAd(int index, int x, int y)
        {
            ABUNativeAdInteractionCallback callback = listener;
            if (usedUp)
            {
                ABUAdSDK.Post(() => callback.OnRenderFail("no ad is loaded", AdSlot.ErrorCode));
                return;
            }
            usedUp = true;
            X = x;
            Y = y;
            LastShown = this;
            ABUAdSDK.Post(() => callback.OnRenderSuccess(unit.Width, unit.Height), () => callback.OnAdShow(index), () => callback.OnAdDismiss(index));
        }

        public void Dispose()
        {
            usedUp = true;
            Disposed = true;
        }

        /// <summary>
        /// The index is ignored in this stub, so every ad of a list reports the same values.
        /// </summary>
        public string GetPreEcpm(int index) { return AdSlot.Ecpm; }
        public string GetAdNetworkRitId(int index) { return unit.CodeId; }
        public int GetAdNetworkPlaformId(int index) { return AdSlot.PlatformId; }

        // The Java list that the SDK hands to OnFeedAdLoad.
        private class JavaList
        {
            private readonly List<ABUNativeAd> ads;

            public JavaList(List<ABUNativeAd> ads)
            {
                this.ads = ads;
            }

            public int size() { return ads.Count; }
            public AndroidJavaObject get(int index) { return new AndroidJavaObject(ads[index]); }
        }
    }
}
