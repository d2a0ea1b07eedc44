/*
 * Grows the congestion window on each ACK, starting from the window recorded with the acknowledged
 * packet, and shrinks both the window and the slow-start threshold on resends.
 */
using System;

namespace Helper.Net.RUDP.Simple01
{
    //window based congestion control
    internal sealed class CongestionWindow : AbstractWindow
    {

        internal int _SlowStartThresholdSize = 32768;
        private double _lastGoodCwnd = -1;
        internal CongestionWindow(RUDPSocket rudp)
            : base(rudp)
        {
            this._rudp = rudp;
        }

        internal override void OnACK_UpdateWindow(RUDPOutgoingPacket packet)
        {
            _lastGoodCwnd = packet.CurrentCwnd;
            // At or below the threshold, growth is MTU squared over the last good window, so with
            // an MTU of 1500 and a last good window of 3000 the window becomes 3750. Above the
            // threshold, one MTU is added.
            if (_cwnd <= _SlowStartThresholdSize)
                this._cwnd = this._lastGoodCwnd + ((_rudp.MTU * _rudp.MTU) / this._lastGoodCwnd);
            else
                this._cwnd = this._lastGoodCwnd + _rudp.MTU;
        }

        internal override void OnResend_UpdateWindow()
        {
            if (_lastGoodCwnd < 0) //Slow Start || no ack recved
            {
                _cwnd *= 0.8;
            }
            else
                if(_lastGoodCwnd >= 2 * _rudp._mtu)
                {
                    // The new window is halfway between the last good and current windows: 3000
                    // and 5000 give 4000, and then a threshold of 32768 becomes 17884.
                    _cwnd = (_lastGoodCwnd + _cwnd) / 2;
                    _lastGoodCwnd = Math.Min(_lastGoodCwnd, _cwnd);

                    _SlowStartThresholdSize = (int)((_lastGoodCwnd + _SlowStartThresholdSize) / 2);
                }
        }

    }
}
