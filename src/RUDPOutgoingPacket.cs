using System;

namespace Helper.Net.RUDP
{
    // A sent packet awaiting its ack.
    internal class RUDPOutgoingPacket
    {
        internal Byte[] Payload;
        internal double CurrentCwnd;
    }
}
