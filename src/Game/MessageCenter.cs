/*
 * Brings network traffic into the game loop. Update drains a public queue under its lock and
 * passes each message first to Lua and then to any C# handlers registered for its protocol ID.
 * Startup installs callbacks on SocketManager that record connection results, and Update tells Lua
 * about a result only when it differs from the one last announced. Initialize must run before the
 * other methods, since they all use the collections it creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using LuaInterface;
using Util;

namespace Game
{
    public class MessageCenter : Singleton<MessageCenter>
    {

        private Dictionary<int, Callback_NetMessage_Handle> _netMessage_EventList;
        public Queue<sEvent_NetMessageData> _netMessageDataQueue;

        /// <summary>
        /// The latest code from the socket; Update announces it when it differs from _netExcResult,
        /// which holds the last announced code.
        /// </summary>
        private int _netNewResult;
        private int _netExcResult;
        private String _netMsg;

        protected override bool Initialize(MessageCenter m_instance)
        {
            _netMessage_EventList = new Dictionary<int, Callback_NetMessage_Handle>();
            _netMessageDataQueue = new Queue<sEvent_NetMessageData>();
            return true;
        }

        protected override void Cleanup()
        {
            _netMessage_EventList.Clear();
            lock (_netMessageDataQueue)
            {
                _netMessageDataQueue.Clear();
            }
        }

        public void Startup()
        {
            SocketManager.Instance.ResultCallBack = NetCallBack;
            SocketManager.Instance.NetStartConnect = NetStartConnect;
        }

        public void UnInstall()
        {
            SocketManager.Instance.ResultCallBack = null;
            SocketManager.Instance.NetStartConnect = null;
         }

        public void ReStartup()
        {
            _netNewResult = 0;
            _netExcResult = 0;
            lock (_netMessageDataQueue)
            {
                _netMessageDataQueue.Clear();
            }
        }

        protected void NetCallBack(int code, string msg)
        {
            // If the current code was already announced, this clears the announced value so a
            // repeat still counts as new: with both at 3, another 3 leaves 0 against 3, and Update
            // announces 3 again.
            if (_netExcResult == _netNewResult)
            {
                _netExcResult = 0;
            }
            _netNewResult = code;
            _netMsg = msg;
        }

        protected void NetStartConnect()
        {
            _netExcResult = 0;
            _netNewResult = 0;
            _netMsg = null;
            Debuger.LogWarning("NetStartConnect");
        }

        public void addObsever(int _protocalID, Callback_NetMessage_Handle _callback)
        {
            if (_netMessage_EventList.ContainsKey(_protocalID))
            {
                // Handlers for one ID form a multicast delegate, so a handler added twice runs
                // twice per message.
                _netMessage_EventList[_protocalID] += _callback;
            }
            else
            {
                _netMessage_EventList.Add(_protocalID, _callback);
            }
        }

        public void removeObserver(int _protocalID, Callback_NetMessage_Handle _callback)
        {
            if (_netMessage_EventList.ContainsKey(_protocalID))
            {
                _netMessage_EventList[_protocalID] -= _callback;
                // Removing the last handler leaves null, and the key is dropped so Update never
                // calls a null delegate.
                if (_netMessage_EventList[_protocalID] == null)
                {
                    _netMessage_EventList.Remove(_protocalID);
                }
           }
        }

        public void Update(float delta)
        {
            // Count is read outside the lock, so messages queued during dispatch are handled in
            // the same Update.
            while (_netMessageDataQueue.Count > 0)
            {
                Queue<sEvent_NetMessageData> _tempNetMessageDataQueue;
                // Handlers run on a copy, so the lock is not held while they execute.
                lock (_netMessageDataQueue)
                {
                    _tempNetMessageDataQueue = new Queue<sEvent_NetMessageData>(_netMessageDataQueue);
                    _netMessageDataQueue.Clear();
                }
                if (_tempNetMessageDataQueue != null)
                {
                    while (_tempNetMessageDataQueue.Count > 0)
                    {
                        sEvent_NetMessageData m_currentNetMessage = _tempNetMessageDataQueue.Dequeue();
                        LuaByteBuffer luaBuffer = new LuaByteBuffer(m_currentNetMessage._eventData);
                        // Lua gets every message, even one with no C# handler.
                        Singleton<LuaManager>.Instance().ListenToNetMessage(m_currentNetMessage._packetLen, m_currentNetMessage._packetHeadLen, luaBuffer);
                        Callback_NetMessage_Handle handle;
                        if (_netMessage_EventList.TryGetValue(m_currentNetMessage._protocalID, out handle))
                        {
                            handle(m_currentNetMessage);
                        }
                    }
                }
            }

            if (_netExcResult != _netNewResult)
            {
                _netExcResult = _netNewResult;
                Debuger.LogWarning("AnnounceConnectState{0}", _netExcResult);
                Singleton<LuaManager>.Instance().AnnounceConnectState(_netNewResult, _netMsg);
            }
        }

    }
}
