using System.IO;
using Core;
using LuaInterface;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Owns the game's one Lua state, with the game classes registered, and runs its scripts from
    /// the folder Lua/ under Application.dataPath.
    /// </summary>
    public class LuaManager : Singleton<LuaManager>
    {
        private LuaState m_luaState;

        protected override bool Initialize(LuaManager m_instance)
        {
            m_luaState = new LuaState();
            Game_GameControlWrap.Register(m_luaState);
            Game_GlobalConfigWrap.Register(m_luaState);
            Game_BatteryBulletWrap.Register(m_luaState);
            Game_BombCurveWrap.Register(m_luaState);
            return base.Initialize(m_instance);
        }

        public void DoFile(string fileName)
        {
            m_luaState.DoFile(Path.Combine(Application.dataPath, "Lua", fileName));
        }

        /// <summary>
        /// Calls the Lua global function funcName, when it is defined.
        /// </summary>
        public void CallFunction(string funcName, params object[] args)
        {
            LuaFunction func = m_luaState.GetFunction(funcName);
            if (func != null)
            {
                func.Call(args);
            }
        }

        public void ListenToNetMessage(int packetLen, int headLen, LuaByteBuffer buffer)
        {
            CallFunction("ListenToNetMessage", packetLen, headLen, buffer);
        }

        public void AnnounceConnectState(int code, string msg)
        {
            CallFunction("AnnounceConnectState", code, msg);
        }
    }
}
