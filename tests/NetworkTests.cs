/*
 * Tests the network path end to end. A stub GameServer sends packets, SocketManager connects to
 * it, and MessageCenter.Update delivers queued events on the test thread. Two Lua globals
 * installed by the constructor, AnnounceConnectState and ListenToNetMessage, record connect states
 * and packets as strings. RunFramesUntil keeps calling Update until a Lua assertion over those
 * records passes.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Core;
using GameServerStub;
using LuaInterface;
using Xunit;

namespace Game.Tests
{
    public class NetworkTests
    {
        private readonly MessageCenter center;

        public NetworkTests()
        {
            // Releasing first gives each test a fresh MessageCenter, which then needs Startup
            // before any Update.
            Singleton<MessageCenter>.Release();
            center = Singleton<MessageCenter>.Instance();
            center.Startup();
            // ListenToNetMessage records the total length, the header length, the big-endian
            // 4-byte integer at byte 5 (the protocol id), and the payload that follows the header.
            LuaTest.Run(@"
                states, packets = {}, {}
                function AnnounceConnectState(code, msg) states[#states + 1] = code .. ' ' .. msg end
                function ListenToNetMessage(len, headLen, buffer)
                    packets[#packets + 1] = len .. ' ' .. headLen .. ' ' .. string.unpack('>i4', buffer, 5) .. ' ' .. buffer:sub(headLen + 1)
                end
            ");
        }

        // Runs frames until the Lua condition holds.
        private void RunFramesUntil(string condition)
        {
            for (int frame = 0; ; frame++)
            {
                center.Update(0.02f);
                try
                {
                    LuaTest.Run("assert(" + condition + ")");
                    return;
                }
                catch (LuaException) when (frame < 500)
                {
                    Thread.Sleep(10);
                }
            }
        }

        [Fact]
        public void PacketsAndConnectStatesReachLua()
        {
            GameServer server = new GameServer();
            int handled = 0;
            // The handler is registered twice for 1001, so handled ends at 2002 only if both
            // registrations run. The removed observer would set it to -1000.
            Callback_NetMessage_Handle handler = data => handled += data._protocalID;
            Callback_NetMessage_Handle removed = data => handled = -1000;
            center.addObsever(1001, handler);
            center.addObsever(1001, handler);
            center.addObsever(2002, removed);
            center.removeObserver(2002, removed);

            SocketManager.Instance.Connect("127.0.0.1", server.Port);
            RunFramesUntil("#states == 1");
            for (int frame = 0; frame < 5; frame++)
            {
                center.Update(0.02f);
            }
            server.Send(1001, Encoding.UTF8.GetBytes("hello"));
            server.Send(2002, new byte[0]);
            server.Close();
            RunFramesUntil("#states == 2 and #packets == 2");

            // Length 13 is the 8-byte header plus the 5 bytes of "hello", and the empty packet has
            // length 8. State code 1 is the connect, and code 3 is the server closing the
            // connection.
            LuaTest.Run(@"
                assert(states[1] == '1 connected' and states[2] == '3 closed by the server', table.concat(states, ', '))
                assert(packets[1] == '13 8 1001 hello' and packets[2] == '8 8 2002 ', table.concat(packets, ', '))
            ");
            Assert.Equal(2002, handled);
        }

        [Fact]
        public void AFailedConnectIsReported()
        {
            // Binding to port 0 gets a free port and stopping frees it again, so nothing is
            // listening there and the connect must fail with state code 2.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            SocketManager.Instance.Connect("127.0.0.1", port);

            RunFramesUntil("#states == 1 and states[1]:find('^2 connect failed')");
        }

        [Fact]
        public void ReStartupDropsTheQueuedPackets()
        {
            // The packet is put straight into the queue. ReStartup is expected to drop it, so the
            // next Update passes nothing to Lua.
            center._netMessageDataQueue.Enqueue(new sEvent_NetMessageData { _protocalID = 1, _packetLen = 8, _packetHeadLen = 8, _eventData = new byte[8] });

            center.ReStartup();
            center.Update(0.02f);

            LuaTest.Run("assert(#packets == 0)");
        }
    }
}
