namespace Helper.Net.RUDP
{
    // PayloadManagerOld indexes its pools by these values, so each stays below 157.
    internal enum RUDPPacketChannel
    {
        Reliable,
        Unreliable,
        Ack
    }
}
