/*
 * Runs the receiving side of the connection on its own background thread, so every report through
 * ResultCallBack and NetStartConnect comes from that thread, not from the one that called Connect.
 * Packets go into MessageCenter's queue under a lock on the queue itself, and whatever dequeues
 * them must take the same lock. After a successful connect, CONNECTED is reported, then CLOSED
 * once the stream ends; a failed connect reports only CONNECT_FAILED.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Core;

namespace Game
{
    /// <summary>
    /// The connection to the game server. Connect works on a background thread: it reports the
    /// connection's state through ResultCallBack, and puts each packet into MessageCenter's queue,
    /// whose Update hands it to Lua. A packet is a 4-byte big-endian length of the whole packet, a
    /// 4-byte big-endian protocol id, then the body.
    /// </summary>
    public class SocketManager : MonoSingleton<SocketManager>
    {
        public const int CONNECTED = 1;
        public const int CONNECT_FAILED = 2;
        public const int CLOSED = 3;
        public const int PACKET_HEAD_LEN = 8;

        public Action<int, string> ResultCallBack;
        public Action NetStartConnect;

        public void Connect(string host, int port)
        {
            // The queue is fetched here, on the calling thread, so MessageCenter is created there
            // and not on the receiving thread.
            Queue<sEvent_NetMessageData> queue = Singleton<MessageCenter>.Instance()._netMessageDataQueue;
            Thread thread = new Thread(() => Receive(host, port, queue));
            // A background thread does not keep the process alive after Main returns.
            thread.IsBackground = true;
            thread.Start();
        }

        private void Receive(string host, int port, Queue<sEvent_NetMessageData> queue)
        {
            Action startConnect = NetStartConnect;
            if (startConnect != null)
            {
                startConnect();
            }
            using (TcpClient client = new TcpClient())
            {
                try
                {
                    client.Connect(host, port);
                }
                catch (SocketException e)
                {
                    Report(CONNECT_FAILED, "connect failed: " + e.Message);
                    return;
                }
                Report(CONNECTED, "connected");
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte[] head = new byte[PACKET_HEAD_LEN];
                    while (true)
                    {
                        // If the server closes mid-packet, ReadExactly throws
                        // EndOfStreamException, an IOException, which ends the loop below.
                        stream.ReadExactly(head, 0, PACKET_HEAD_LEN);
                        int packetLen = BinaryPrimitives.ReadInt32BigEndian(head);
                        // The length counts the 8 head bytes, so a value below 8 cannot be a
                        // packet and ends the connection; a 5-byte body such as hello gives 13.
                        if (packetLen < PACKET_HEAD_LEN)
                        {
                            break;
                        }
                        byte[] packet = new byte[packetLen];
                        // The head stays in the packet, so Lua gets head and body with a head
                        // length of 8.
                        head.CopyTo(packet, 0);
                        stream.ReadExactly(packet, PACKET_HEAD_LEN, packetLen - PACKET_HEAD_LEN);
                        sEvent_NetMessageData message = new sEvent_NetMessageData();
                        message._protocalID = BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(4));
                        message._packetLen = packetLen;
                        message._packetHeadLen = PACKET_HEAD_LEN;
                        message._eventData = packet;
                        lock (queue)
                        {
                            queue.Enqueue(message);
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
            Report(CLOSED, "closed by the server");
        }

        private void Report(int code, string msg)
        {
            Action<int, string> callBack = ResultCallBack;
            if (callBack != null)
            {
                callBack(code, msg);
            }
        }
    }
}
