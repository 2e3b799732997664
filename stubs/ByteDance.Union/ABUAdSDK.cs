// Stands in for the ad SDK: settings, ad units and the user segment. No ad service is behind it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public enum ABUUserInfoGender
    {
        Unknown,
        Male,
        Female
    }

    public enum ABUAdSDKThemeStatus
    {
        Normal,
        Night
    }

    public static class ABUAdSDK
    {
        public static ABUUserInfoForSegment UserInfo { get; private set; }

        public static ABUAdSDKThemeStatus ThemeStatus { get; private set; }

        public static void LauchVisualDebugTool()
        {
            Debug.Log("ABUAdSDK: LauchVisualDebugTool");
        }

        public static void SetUserInfoForSegment(ABUUserInfoForSegment userInfo)
        {
            UserInfo = userInfo;
        }

        public static void SetThemeStatusIfCan(ABUAdSDKThemeStatus themeStatus)
        {
            ThemeStatus = themeStatus;
        }

        public static AndroidJavaObject GetAdManager()
        {
            return new AndroidJavaObject(new AdManager());
        }

        private class AdManager
        {
            public AndroidJavaObject getTTVideoOption(bool useExpress2IfCanForGDT, bool muted)
            {
                return new AndroidJavaObject(new { useExpress2IfCanForGDT, muted });
            }

            public AndroidJavaObject getAdmobNativeAdOptions()
            {
                return new AndroidJavaObject(new { });
            }

            public AndroidJavaObject getRewardTTVideoOption()
            {
                return new AndroidJavaObject(new { muted = false });
            }
        }

        // The SDK delivers callbacks later, one after another; here they run from one queue, and
        // a call made inside a callback is queued behind those already due.
        private static readonly Queue<Action> callbacks = new Queue<Action>();
        private static bool delivering;

        /// <summary>
        /// Unlike the SDK, these callbacks run before the SDK call that posted them returns, unless
        /// a delivery is already under way, in which case they run after it.
        /// </summary>
        internal static void Post(params Action[] actions)
        {
            foreach (Action action in actions)
            {
                callbacks.Enqueue(action);
            }
            if (delivering)
            {
                return;
            }
            delivering = true;
            try
            {
                while (callbacks.Count > 0)
                {
                    callbacks.Dequeue()();
                }
            }
            finally
            {
                delivering = false;
            }
        }
    }

    public class ABUUserInfoForSegment
    {
        public string UserID { get; private set; }
        public string Channel { get; private set; }
        public string SubChannel { get; private set; }
        public string UserGroup { get; private set; }
        public int Age { get; private set; }
        public ABUUserInfoGender Gender { get; private set; }

        public class Builder
        {
            private readonly ABUUserInfoForSegment info = new ABUUserInfoForSegment();

            public Builder SetUserID(string userID) { info.UserID = userID; return this; }
            public Builder SetChannel(string channel) { info.Channel = channel; return this; }
            public Builder SetSubChannel(string subChannel) { info.SubChannel = subChannel; return this; }
            public Builder SetUserGroup(string userGroup) { info.UserGroup = userGroup; return this; }
            public Builder SetAge(int age) { info.Age = age; return this; }
            public Builder SetGender(ABUUserInfoGender gender) { info.Gender = gender; return this; }
            public ABUUserInfoForSegment Build() { return info; }
        }
    }

    public class ABUAdUnit
    {
        public string CodeId { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int AdCount { get; private set; } = 1;
        public bool ExpressIfCan { get; private set; }
        public bool UseExpress2IfCanForGDT { get; private set; }
        public AndroidJavaObject TTVideoOption { get; private set; }
        public AndroidJavaObject AdmobNativeAdOptions { get; private set; }
        public string RewardName { get; private set; }
        public int RewardAmount { get; private set; }
        public string UserID { get; private set; }
        public string MediaExtra { get; private set; }

        public class Builder
        {
            private readonly ABUAdUnit unit = new ABUAdUnit();

            public Builder SetCodeId(string codeId) { unit.CodeId = codeId; return this; }
            public Builder SetImageAcceptedSize(int width, int height) { unit.Width = width; unit.Height = height; return this; }
            public Builder SetAdCount(int adCount) { unit.AdCount = adCount; return this; }
            public Builder SetExpressIfCan(bool expressIfCan) { unit.ExpressIfCan = expressIfCan; return this; }
            public Builder SetUseExpress2IfCanForGDT(bool use) { unit.UseExpress2IfCanForGDT = use; return this; }
            public Builder SetTTVideoOption(AndroidJavaObject option) { unit.TTVideoOption = option; return this; }
            public Builder SetAdmobNativeAdOptions(AndroidJavaObject options) { unit.AdmobNativeAdOptions = options; return this; }
            public Builder SetRewardName(string rewardName) { unit.RewardName = rewardName; return this; }
            public Builder SetRewardAmount(int rewardAmount) { unit.RewardAmount = rewardAmount; return this; }
            public Builder SetUserID(string userID) { unit.UserID = userID; return this; }
            public Builder SetMediaExtra(string mediaExtra) { unit.MediaExtra = mediaExtra; return this; }
            public ABUAdUnit Build() { return unit; }
        }
    }
}
