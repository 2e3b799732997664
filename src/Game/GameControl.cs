using System;
using Core;
using LuaInterface;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game
{
    /// <summary>
    /// The component that Unity starts: it starts the network relay and the game's Lua side, runs
    /// the relay each frame, and serves Lua through Game_GameControlWrap.
    /// </summary>
    public class GameControl : MonoSingleton<GameControl>
    {
        public static bool hasUncompress = false;
        public static bool IsGameFirstEntry = true;
        public static Action EditorApplicationQuitHandler;
        public string layerMaskName;

        public Transform SceneRoot { get; private set; }
        public Transform UiRoot { get; private set; }
        public Transform UiShareRoot { get; private set; }

        private class RaycastSlot
        {
            public LuaFunction func;
            public string name;
            public LuaFunction callBack;
        }

        private readonly RaycastSlot[] m_raycastSlots = new RaycastSlot[3];

        protected override void Awake()
        {
            base.Awake();
            SceneRoot = CreateRoot("SceneRoot");
            UiRoot = CreateRoot("UiRoot");
            UiShareRoot = CreateRoot("UiShareRoot");
        }

        private Transform CreateRoot(string rootName)
        {
            Transform root = new GameObject(rootName).transform;
            root.SetParent(transform);
            return root;
        }

        void Start()
        {
            StartGame();
        }

        /// <summary>
        /// Lua has no other way to reach the control, so Main gets it.
        /// </summary>
        public void StartGame()
        {
            Singleton<MessageCenter>.Instance().Startup();
            Singleton<LuaManager>.Instance().DoFile("Main.lua");
            Singleton<LuaManager>.Instance().CallFunction("Main", this);
        }

        void Update()
        {
            Singleton<MessageCenter>.Instance().Update(Time.deltaTime);
        }

        void OnDestroy()
        {
            Singleton<MessageCenter>.Instance().UnInstall();
            Singleton<MessageCenter>.Release();
        }

        public void LoadScene(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }

        public void SetGameSpeed(float speed)
        {
            Time.timeScale = speed;
        }

        /// <summary>
        /// Calls func with the x and y of worldPos in rect's local space, as seen by camera.
        /// </summary>
        public void World2UIPos(Vector3 worldPos, RectTransform rect, Camera camera, LuaFunction func)
        {
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, camera.WorldToScreenPoint(worldPos), camera, out localPoint);
            func.Call(localPoint.x, localPoint.y);
        }

        public void ApplicationQuit()
        {
            if (EditorApplicationQuitHandler != null)
            {
                EditorApplicationQuitHandler();
            }
            else
            {
                Application.Quit();
            }
        }

        public void SetRaycastFuncCallBack0(LuaFunction func, string name, LuaFunction callBack)
        {
            SetRaycastSlot(0, func, name, callBack);
        }

        public void SetRaycastFuncCallBack1(LuaFunction func, string name, LuaFunction callBack)
        {
            SetRaycastSlot(1, func, name, callBack);
        }

        public void SetRaycastFuncCallBack2(LuaFunction func, string name, LuaFunction callBack)
        {
            SetRaycastSlot(2, func, name, callBack);
        }

        private void SetRaycastSlot(int index, LuaFunction func, string name, LuaFunction callBack)
        {
            m_raycastSlots[index] = func == null ? null : new RaycastSlot { func = func, name = name, callBack = callBack };
        }

        /// <summary>
        /// Hands the hit to each filled slot: to its func when the hit object has the slot's name,
        /// else to its callBack when that is set.
        /// </summary>
        public void RaycastFuncCallBack(RaycastHit hit)
        {
            foreach (RaycastSlot slot in m_raycastSlots)
            {
                if (slot == null)
                {
                    continue;
                }
                if (hit.transform.name == slot.name)
                {
                    slot.func.Call(hit);
                }
                else if (slot.callBack != null)
                {
                    slot.callBack.Call(hit);
                }
            }
        }
    }
}
