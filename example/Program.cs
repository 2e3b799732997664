/*
 * Plays one run of the game for up to 500 frames. Start on the control loads Main.lua, and
 * OnSpawned then gets a bullet, a bomb, a curve, a camera and a canvas rect. A raycast hit and the
 * ad managers are exercised before SocketManager connects to the local GameServer. Each frame
 * sends Update to the control and FixedUpdate to the bullet, with a trigger on frame 1 and two
 * packets and a close from the server on frame 10. The exit code is 0 only if Application.quitting
 * was raised.
 */
using System;
using System.Text;
using System.Threading;
using Core;
using Game;
using GameServerStub;
using UnityEngine;

/// <summary>
/// Does the engine's part for one run of the game, since Unity can't run here: creates the objects,
/// sends them Unity's messages frame by frame, and plays the game server with its stand-in.
/// </summary>
public static class Program
{
    public static int Main()
    {
        bool quit = false;
        // Hooked up before Start runs any Lua, so a quit asked for at any point of the run ends
        // the loop and sets the exit code.
        Application.quitting += () => quit = true;
        GameServer server = new GameServer();

        GameObject controlObject = new GameObject("GameControl");
        GameControl control = controlObject.AddComponent<GameControl>();
        // Start is sent by hand and runs Main.lua; LuaManager.CallFunction silently skips a Lua
        // function that is not defined, so OnSpawned below does nothing unless Main.lua defines
        // it.
        controlObject.SendMessage("Start");

        GameObject bulletObject = new GameObject("Bullet");
        // The body is added before BatteryBullet, whose Awake looks it up with GetComponent;
        // otherwise FixedUpdate would have no body to set.
        Rigidbody2D body = bulletObject.AddComponent<Rigidbody2D>();
        BatteryBullet bullet = bulletObject.AddComponent<BatteryBullet>();
        BombCurve bomb = new GameObject("Bomb").AddComponent<BombCurve>();
        // Two curves, so that index 1, passed to OnSpawned below, exists.
        bomb.m_cuvel.Add(new AnimationCurve());
        bomb.m_cuvel.Add(new AnimationCurve());
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        RectTransform rect = new GameObject("Canvas").AddComponent<RectTransform>();
        rect.position = new Vector3(1, 1, 0);
        Singleton<LuaManager>.Instance().CallFunction("OnSpawned", bullet, bomb, bomb.m_cuvel[1], camera, rect);

        Transform enemy = new GameObject("Enemy").transform;
        // Each raycast slot that Lua has filled gets this hit, by its func if the slot's name is
        // Enemy and else by its callBack; with no slots set, nothing happens.
        control.RaycastFuncCallBack(new RaycastHit { transform = enemy });

        ShowAds();

        // Packets read on the socket's thread wait in MessageCenter's queue until the control's
        // Update hands them to Lua.
        SocketManager.Instance.Connect("127.0.0.1", server.Port);
        for (int frame = 0; frame < 500 && !quit; frame++)
        {
            // At 0.02 s a frame, 500 frames make 10 s of game time.
            Time.deltaTime = 0.02f;
            controlObject.SendMessage("Update");
            bulletObject.SendMessage("FixedUpdate");
            if (frame == 1)
            {
                // The trigger comes after the bullet has had one FixedUpdate; its callback runs
                // only if Lua set enter and OnTriggerEnterCallBack.
                bulletObject.SendMessage("OnTriggerEnter2D", enemy.gameObject.AddComponent<Collider2D>());
            }
            if (frame == 10)
            {
                server.Send(1001, Encoding.UTF8.GetBytes("hello"));
                server.Send(2002, Encoding.UTF8.GetBytes("world"));
                server.Close();
            }
            Thread.Sleep(10);
        }
        Console.WriteLine("bullet velocity " + body.velocity + ", time scale " + Time.timeScale);
        UnityEngine.Object.Destroy(controlObject);
        Console.WriteLine(quit ? "the game quit" : "the game did not quit");
        return quit ? 0 : 1;
    }

    private static void ShowAds()
    {
        GroMoreSdkManager sdk = Singleton<GroMoreSdkManager>.Instance();
        sdk.SetUserSegment("{\"userID\":\"player-1\",\"channel\":\"store\",\"subChannel\":\"web\",\"userGroup\":\"new\",\"age\":20,\"gender\":\"Female\"}");
        sdk.SetThemeMode("Night");

        GroMoreInterstitialAdManager interstitial = Singleton<GroMoreInterstitialAdManager>.Instance();
        // Callbacks are set before each load, since in this program the ad SDK can run a load's
        // callbacks before the load call returns.
        interstitial.m_onInterstitialAdLoad = () => Print("interstitial m_onInterstitialAdLoad");
        interstitial.m_onAdShow = (ecpm, ritId, adnType) => Print("interstitial m_onAdShow", ecpm, ritId, adnType);
        interstitial.m_onAdDismiss = (ecpm, ritId, adnType) => Print("interstitial m_onAdDismiss", ecpm, ritId, adnType);
        interstitial.loadOrShowInterstitialAd("interstitial-unit", false, 600, 400, true, true, false);
        interstitial.loadOrShowInterstitialAd("interstitial-unit", true, 600, 400, true, true, false);

        GroMoreNativeManager native = Singleton<GroMoreNativeManager>.Instance();
        native.m_onFeedAdLoad = unitId => Print("native m_onFeedAdLoad", unitId);
        native.m_onRenderSuccess = (width, height) => Print("native m_onRenderSuccess", width, height);
        native.m_onAdShow = (unitId, ecpm, ritId, adnType) => Print("native m_onAdShow", unitId, ecpm, ritId, adnType);
        native.m_onAdDismiss = unitId => Print("native m_onAdDismiss", unitId);
        native.loadOrShowNative("native-unit", true, 10, 20, 300, 150, true, false, true);

        GroMoreRewardVideoManager reward = Singleton<GroMoreRewardVideoManager>.Instance();
        reward.m_onRewardVideoAdLoad = unitId => Print("reward m_onRewardVideoAdLoad", unitId);
        reward.m_onRewardVideoAdCached = unitId => Print("reward m_onRewardVideoAdCached", unitId);
        reward.m_onAdShow = (unitId, ecpm, ritId, adnType) => Print("reward m_onAdShow", unitId, ecpm, ritId, adnType);
        reward.m_onVideoComplete = unitId => Print("reward m_onVideoComplete", unitId);
        reward.m_onRewardVerify = (unitId, verified, ecpm, ritId, adnType) => Print("reward m_onRewardVerify", unitId, verified, ecpm, ritId, adnType);
        reward.m_onAdClose = unitId => Print("reward m_onAdClose", unitId);
        reward.loadOrShowVideo("reward-unit", true, "coin", 10, "player-1", "extra", true);
    }

    /// <summary>
    /// With name x and values 1 and a, this writes ad event: x(1, a).
    /// </summary>
    private static void Print(string name, params object[] values)
    {
        Console.WriteLine("ad event: " + name + "(" + string.Join(", ", values) + ")");
    }
}
