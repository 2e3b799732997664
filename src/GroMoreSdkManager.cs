/*
 * Exposes three SDK-wide settings as a singleton: opening the visual debug tool, setting user
 * segment data from a JSON string, and switching the theme mode.
 */
using Core;
using Log;
using ByteDance.Union;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GroMoreSdkManager : Singleton<GroMoreSdkManager>
{
    /// <summary>
    /// LitJson maps JSON keys onto these properties by name, so the JSON field names must match
    /// them.
    /// </summary>
    public class UserSegment
    {
        public string userID { get; set; }
        public string channel { get; set; }
        public string subChannel { get; set; }
        public string userGroup { get; set; }
        public int age { get; set; }
        public string gender { get; set; }
        public List<CustomDataDictionary> customDataDictionary { get; set; }
    }
    
    public class CustomDataDictionary
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    public void LauchVisiableTestTool()
    {
        //在需要的时候调用
        ABUAdSDK.LauchVisualDebugTool();
        Log.LogDebug.Print("<Unity Log>开启可视化测试工具");
    }

    /// <summary>
    /// Gender is parsed by name with Enum.TryParse, so a null, empty or unmatched value falls back
    /// to the enum's default value. The custom data list is parsed but not sent to the SDK.
    /// </summary>
    public void SetUserSegment(string jsonData)
    {
        var segment = LitJson.JsonMapper.ToObject<UserSegment>(jsonData);
        
        Enum.TryParse(segment.gender, out ABUUserInfoGender gender);

        ABUUserInfoForSegment userInfo = new ABUUserInfoForSegment.Builder()
            .SetUserID(segment.userID)
            .SetChannel(segment.channel)
            .SetSubChannel(segment.subChannel)
            .SetUserGroup(segment.userGroup)
            .SetAge(segment.age)
            .SetGender(gender)
            .Build();
        
        var tipMessage = "userID:" + segment.userID+", channel:"+segment.channel+", age:"+segment.age;

        ABUAdSDK.SetUserInfoForSegment(userInfo);//设置用户分群
        
        LogDebug.Print("<Unity Log>setUserSegment completed.请在埋点中验证设置成功(测试验证):"+tipMessage);
    }

    /// <summary>
    /// Enum.TryParse matches member names case-sensitively and also accepts numeric strings;
    /// anything else sets the enum's default value, which is then applied and logged.
    /// </summary>
    public void SetThemeMode(string _themeStatus)
    {
        Enum.TryParse(_themeStatus, out ABUAdSDKThemeStatus themeStatus);

        ABUAdSDK.SetThemeStatusIfCan(themeStatus);
        LogDebug.Print("<Unity Log>themeStatus change to: "+themeStatus);
    }
}
