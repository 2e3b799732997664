/*
 * Tests, with xUnit, the ad managers' path from the game's load and show calls to their callbacks.
 * Each test sets callbacks that append a short line to events, drives the calls, and compares the
 * whole list, order included. xUnit makes a new AdManagerTests for each test, so events starts
 * empty in each, and the rewarded-video test clears it between rounds. The SDK test reads back
 * what the manager handed to ABUAdSDK and captures console output to see the debug tool call.
 */
using System.Collections.Generic;
using System.IO;
using ByteDance.Union;
using Core;
using Xunit;

namespace Game.Tests
{
    public class AdManagerTests
    {
        private readonly List<string> events = new List<string>();

        [Fact]
        public void SdkManagerSendsTheSegmentAndTheTheme()
        {
            GroMoreSdkManager sdk = Singleton<GroMoreSdkManager>.Instance();

            // A full segment as JSON: the assert expects each field on ABUAdSDK.UserInfo, with age
            // 30 as a number and "Female" as the gender enum member.
            sdk.SetUserSegment("{\"userID\":\"u1\",\"channel\":\"store\",\"subChannel\":\"web\",\"userGroup\":\"new\",\"age\":30,\"gender\":\"Female\"}");
            ABUUserInfoForSegment info = ABUAdSDK.UserInfo;
            Assert.Equal(new object[] { "u1", "store", "web", "new", 30, ABUUserInfoGender.Female },
                new object[] { info.UserID, info.Channel, info.SubChannel, info.UserGroup, info.Age, info.Gender });
            // A gender name with no enum member is expected to come out as Unknown.
            sdk.SetUserSegment("{\"userID\":\"u2\",\"gender\":\"Robot\"}");
            Assert.Equal(ABUUserInfoGender.Unknown, ABUAdSDK.UserInfo.Gender);

            sdk.SetThemeMode("Night");
            Assert.Equal(ABUAdSDKThemeStatus.Night, ABUAdSDK.ThemeStatus);
            // An unknown theme name is expected to give Normal rather than keep the earlier Night.
            sdk.SetThemeMode("Sepia");
            Assert.Equal(ABUAdSDKThemeStatus.Normal, ABUAdSDK.ThemeStatus);

            TextWriter console = System.Console.Out;
            StringWriter output = new StringWriter();
            // Console output goes to the StringWriter only around this one call, then the original
            // writer is put back before the check.
            System.Console.SetOut(output);
            sdk.LauchVisiableTestTool();
            System.Console.SetOut(console);
            Assert.Contains("ABUAdSDK: LauchVisualDebugTool", output.ToString());
        }

        [Fact]
        public void InterstitialLoadsThenShows()
        {
            Singleton<GroMoreInterstitialAdManager>.Release();
            GroMoreInterstitialAdManager ads = Singleton<GroMoreInterstitialAdManager>.Instance();
            ads.m_onInterstitialAdLoad = () => events.Add("load");
            ads.m_onAdShow = (ecpm, ritId, adnType) => events.Add("show " + ecpm + " " + ritId + " " + adnType);
            ads.m_onAdDismiss = (ecpm, ritId, adnType) => events.Add("dismiss " + ritId);
            ads.m_onError = (code, message) => events.Add("error " + code);

            // With the second argument false the call is expected only to load, leaving an ad
            // ready. With true it is expected to show that ad and leave none ready.
            ads.loadOrShowInterstitialAd("unit-i", false, 600, 400, true, true, false);
            Assert.True(ads.hasInterstitialAdReady());
            ads.loadOrShowInterstitialAd("unit-i", true, 600, 400, true, true, false);
            Assert.False(ads.hasInterstitialAdReady());
            // An empty unit id is expected to reach m_onError with code -1 and no load.
            ads.loadOrShowInterstitialAd("", false, 600, 400, true, true, false);

            Assert.Equal(new[] { "load", "show 12.50 unit-i 1", "dismiss unit-i", "error -1" }, events);
        }

        [Fact]
        public void NativeLoadsAndShowsAtThePosition()
        {
            Singleton<GroMoreNativeManager>.Release();
            GroMoreNativeManager ads = Singleton<GroMoreNativeManager>.Instance();
            ads.m_onFeedAdLoad = unitId => events.Add("load " + unitId);
            ads.m_onRenderSuccess = (width, height) => events.Add("render " + width + "x" + height);
            ads.m_onAdShow = (unitId, ecpm, ritId, adnType) => events.Add("show " + unitId + " " + ecpm + " " + ritId + " " + adnType);
            ads.m_onAdDismiss = unitId => events.Add("dismiss " + unitId);
            ads.m_onError = (unitId, code, message) => events.Add("error " + unitId + " " + code);

            ads.loadOrShowNative("unit-n", true, 10, 20, 300, 150, true, false, true);
            // LastShown is read before the failing call, so shown is the ad from the first call.
            // Later asserts expect it at X 10, Y 20, and disposed.
            ABUNativeAd shown = ABUNativeAd.LastShown;
            ads.loadOrShowNative("", true, 10, 20, 300, 150, true, false, true);

            // The double space in "error  -1" is the empty unit id between "error " and " -1". The
            // first call alone is expected to produce load, render, show and dismiss.
            Assert.Equal(new[] { "load unit-n", "render 900x450", "show unit-n 12.50 unit-n 1", "dismiss unit-n", "error  -1" }, events);
            Assert.Equal(new[] { 10, 20 }, new[] { shown.X, shown.Y });
            Assert.True(shown.Disposed);
            Assert.False(ads.hasAd);
        }

        [Fact]
        public void RewardedVideoLoadsShowsAndReportsItsState()
        {
            Singleton<GroMoreRewardVideoManager>.Release();
            GroMoreRewardVideoManager ads = Singleton<GroMoreRewardVideoManager>.Instance();
            ads.m_onAdShow = (unitId, ecpm, ritId, adnType) => events.Add("show " + unitId + " " + ecpm + " " + ritId + " " + adnType);
            ads.m_onVideoComplete = unitId => events.Add("complete");
            ads.m_onRewardVerify = (unitId, verified, ecpm, ritId, adnType) => events.Add("verify " + unitId + " " + verified);
            ads.m_onAdClose = unitId => events.Add("close");
            ads.m_onError = (unitId, code, message) => events.Add("error " + code);

            ads.loadOrShowVideo("unit-r", false, "coin", 10, "u1", "extra", true);
            Assert.True(ads.IsReady());
            // Expects isLoading before isReady, with lowercase booleans, as the JSON text must
            // match exactly.
            Assert.Equal("{\"isLoading\":false,\"isReady\":true}", ads.checkAdStatus());
            ads.loadOrShowVideo("unit-r", true, "coin", 10, "u1", "extra", true);
            Assert.False(ads.IsReady());
            Assert.Equal(new[] { "show unit-r 12.50 unit-r 1", "complete", "verify unit-r True", "close" }, events);

            events.Clear();
            // IsReady is false here, yet the same four events are expected from a show call with
            // no load before it.
            ads.loadOrShowVideo("unit-r", true, "coin", 10, "u1", "extra", true);
            Assert.Equal(new[] { "show unit-r 12.50 unit-r 1", "complete", "verify unit-r True", "close" }, events);

            events.Clear();
            // An empty unit id with load only is expected to give just the error, and no ad
            // becomes ready.
            ads.loadOrShowVideo("", false, "coin", 10, "u1", "extra", true);
            Assert.Equal(new[] { "error -1" }, events);
            Assert.False(ads.IsReady());
        }
    }
}
