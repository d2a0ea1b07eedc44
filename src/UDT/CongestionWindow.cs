namespace Helper.Net.RUDP.UDT
{
    /// <summary>
    /// To control the speed from local computer to remote ones.
    /// Speed based congestion control
    /// </summary>
    internal sealed class CongestionWindow : AbstractWindow
    {
        private float _averageBandwidth;

        internal CongestionWindow(RUDPSocket rudp)
            : base(rudp)
        {
            this._rudp = rudp;
        }

        internal override void Reset()
        {
            base.Reset();
        }

        internal override void OnSend_UpdateWindow(int payloadLength)
        {
        }

        internal override void OnACK_UpdateWindow(RUDPOutgoingPacket packet)
        {
            // Moves the window one eighth toward the socket's measured bandwidth, e.g. 8000 with
            // bandwidth 16000 gives 9000.
            this._cwnd = (this._cwnd * 0.875) + (_rudp._bandwidth * 0.125);
        }

        internal override void OnResend_UpdateWindow()
        {
            // Each resend cuts the window by a quarter, so 8000 becomes 6000.
            _cwnd *= 0.75;
        }
    }
}
