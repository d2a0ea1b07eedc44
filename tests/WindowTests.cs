/*
 * Drives the three congestion-window variants by setting _cwnd directly, sending synthetic ACKs
 * and resends, and asserting exact byte counts. Steps in a test share one window, so each expected
 * value depends on the state left by the call before.
 */
using Helper.Net.RUDP.Simple01;
using Xunit;

namespace Helper.Net.RUDP.Tests
{
    public class WindowTests
    {
        private static RUDPOutgoingPacket Packet(int payloadLength, double currentCwnd)
        {
            // CurrentCwnd carries the window at send time, and the Simple01 expectations below
            // depend on it as well as on the payload length.
            return new RUDPOutgoingPacket { Payload = new byte[payloadLength], CurrentCwnd = currentCwnd };
        }

        [Fact]
        public void UdtWindowMovesTowardBandwidthAndCutsOnResend()
        {
            var window = new UDT.CongestionWindow(new RUDPSocket { _bandwidth = 16000 });
            Assert.Equal(3000, window._cwnd);

            window._cwnd = 8000;
            window.OnACK_UpdateWindow(Packet(1000, 8000));
            // The ACK adds the full 1000-byte payload, so 8000 becomes 9000.
            Assert.Equal(9000, window._cwnd);

            window._cwnd = 8000;
            window.OnResend_UpdateWindow();
            // A resend keeps three quarters, so 8000 becomes 6000.
            Assert.Equal(6000, window._cwnd);
        }

        [Fact]
        public void Window01SlowStartThenAlphaGrowth()
        {
            var window = new CongestionWindow01(new RUDPSocket());
            window._cwnd = 0;
            // Zeroing first shows that Reset sets MIN_CWIND itself rather than keeping the current
            // value.
            window.Reset();
            Assert.Equal(CongestionWindow01.MIN_CWIND, window._cwnd);

            window.OnACK_UpdateWindow(Packet(300, 3000));
            Assert.Equal(3100, window._cwnd);

            // Shrinks by BETA and ends slow start.
            window._cwnd = 4000;
            window.OnResend_UpdateWindow();
            Assert.Equal(3500, window._cwnd);

            window._cwnd = 10000;
            window.OnACK_UpdateWindow(Packet(1000, 10000));
            // After slow start, the same kind of ACK adds only 31.25 bytes instead of its
            // 1000-byte payload.
            Assert.Equal(10031.25, window._cwnd);

            // Drops to MIN_CWIND and restarts slow start, where BETA is held at MIN_CWIND.
            window.OnResend_UpdateWindow();
            Assert.Equal(CongestionWindow01.MIN_CWIND, window._cwnd);
            window.OnACK_UpdateWindow(Packet(300, 3000));
            Assert.Equal(3100, window._cwnd);
            window.OnResend_UpdateWindow();
            Assert.Equal(CongestionWindow01.MIN_CWIND, window._cwnd);

            window._cwnd = CongestionWindow01.MAX_CWIND;
            window.OnACK_UpdateWindow(Packet(1000, window._cwnd));
            // Growth is clamped at MAX_CWIND.
            Assert.Equal(CongestionWindow01.MAX_CWIND, window._cwnd);
        }

        [Fact]
        public void Simple01WindowFollowsLastGoodWindow()
        {
            var window = new CongestionWindow(new RUDPSocket());
            window.OnResend_UpdateWindow();
            // A resend straight after construction leaves 2400, compared to six decimal places.
            Assert.Equal(2400, window._cwnd, 6);

            window.OnACK_UpdateWindow(Packet(1000, 1500));
            Assert.Equal(3000, window._cwnd);

            window._cwnd = 40000;
            window.OnACK_UpdateWindow(Packet(1000, 40000));
            // The new window is the packet's recorded window plus 1500, so 40000 gives 41500, just
            // as 1500 gave 3000.
            Assert.Equal(41500, window._cwnd);

            window.OnResend_UpdateWindow();
            // A resend averages the current and last good windows: (41500 + 40000) / 2 = 40750.
            Assert.Equal(40750, window._cwnd);
            Assert.Equal((40000 + 32768) / 2, window._SlowStartThresholdSize);

            // Under two MTUs of last good window a resend changes nothing.
            window.OnACK_UpdateWindow(Packet(1000, 2000));
            window.OnResend_UpdateWindow();
            Assert.Equal(2000 + 1500, window._cwnd);
            Assert.Equal((40000 + 32768) / 2, window._SlowStartThresholdSize);
        }
    }
}
