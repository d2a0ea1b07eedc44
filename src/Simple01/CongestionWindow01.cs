namespace Helper.Net.RUDP.Simple01
{
    internal sealed class CongestionWindow01 : AbstractWindow
    {
        public static int MIN_CWIND = 3000;    //This is an integer indicating the minimum size of the congestion window, in bytes (1 pkt = 1500 bytes).
        public static int MAX_CWIND = 1000000;
        public static double ALPHA = 0.3125; //This is a constant related with TCP Friendliness.
        public static double BETA = 0.875; //This is a constant for dealing with aggressive reaction to congestion. Default: 7/8 
        public static double GAMMA = 3; //Congestion control before slowstart is finished when inflight pkts become higher than cwin. 
        private int inflight = 0;
        private bool slowStart = true;

        internal CongestionWindow01(RUDPSocket rudp)
            : base(rudp)
        {
            this._rudp = rudp;
        }

        internal override void Reset()
        {
            base.Reset();
            _cwnd = MIN_CWIND;
            slowStart = true;
        }

        internal override void OnACK_UpdateWindow(RUDPOutgoingPacket packet)
        {
            // Undoes the bytes counted by OnSend_UpdateWindow for this packet.
            this.inflight -= packet.Payload.Length;
            // Slow start adds a third of the payload per ack; afterwards growth is payload squared
            // times ALPHA over the window, e.g. 1000 bytes at 10000 adds 31.25.
            if (slowStart)
                _cwnd += packet.Payload.Length / GAMMA;
            else
                _cwnd += (packet.Payload.Length * packet.Payload.Length * ALPHA) / this._cwnd;

            // Caps growth at MAX_CWIND bytes.
            if (_cwnd > MAX_CWIND)
                _cwnd = MAX_CWIND;     
        }

        internal override void OnSend_UpdateWindow(int payloadLength)
        {
            this.inflight += payloadLength;       //for checking the amount of inflight packets, which should be lower than cwind.
        }

        internal override void OnResend_UpdateWindow()
        {
            // A resend during slow start shrinks by BETA and ends slow start; a resend after it
            // drops to MIN_CWIND and restarts slow start.
            if(slowStart)
                this.fastRetransmission(); //compose of multiplicative decrease
            else
            {
                _cwnd = MIN_CWIND;
                slowStart = true;
            }
        }


        public void fastRetransmission()
        {
            // 4000 becomes 3500; anything that would fall below MIN_CWIND is held there.
            _cwnd *= BETA;             
            if (_cwnd < MIN_CWIND)   //not lower than the lowerbound, which has been determined by experiments.
                _cwnd = MIN_CWIND;
            if (slowStart)    //termination of slow start
                slowStart = false;
        }

    }
}
