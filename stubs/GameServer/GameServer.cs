// Stands in for the game's server: listens on 127.0.0.1 on a port of its own, takes one client,
// sends it the packets it is given and closes. A packet is a 4-byte big-endian length of the whole
// packet, a 4-byte big-endian protocol id, then the body.
using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServerStub
{
    public class GameServer
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Task<TcpClient> client;

        public GameServer()
        {
            listener.Start();
            client = listener.AcceptTcpClientAsync();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        // Waits for the client to connect.
        public void Send(int protocolId, byte[] body)
        {
            byte[] packet = new byte[8 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(packet, packet.Length);
            BinaryPrimitives.WriteInt32BigEndian(packet.AsSpan(4), protocolId);
            body.CopyTo(packet, 8);
            client.Result.GetStream().Write(packet, 0, packet.Length);
        }

        public void Close()
        {
            client.Result.Close();
            listener.Stop();
        }
    }
}
