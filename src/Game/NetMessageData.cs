namespace Game
{
    /// <summary>
    /// One packet from the server: its protocol id, its length and head length, and its bytes,
    /// head included.
    /// </summary>
    public struct sEvent_NetMessageData
    {
        public int _protocalID;
        public int _packetLen;
        public int _packetHeadLen;
        public byte[] _eventData;
    }

    public delegate void Callback_NetMessage_Handle(sEvent_NetMessageData data);
}
