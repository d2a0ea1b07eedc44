/*
 * Keeps a byte-sized congestion window, _cwnd, that subclasses grow on acknowledgements and shrink
 * on resends.
 */
namespace Helper.Net.RUDP
{
    internal abstract class AbstractWindow
    {
        internal RUDPSocket _rudp;
        internal double _cwnd;

        internal AbstractWindow(RUDPSocket rudp)
        {
            _rudp = rudp;
            // This virtual call runs before any derived constructor body, so overrides can rely
            // only on _rudp and field initializers.
            Reset();
        }

        // Starts with two packets in flight.
        internal virtual void Reset()
        {
            _cwnd = 2 * _rudp.MTU;
        }

        internal virtual void OnSend_UpdateWindow(int payloadLength)
        {
        }

        internal abstract void OnACK_UpdateWindow(RUDPOutgoingPacket packet);

        internal abstract void OnResend_UpdateWindow();
    }
}
