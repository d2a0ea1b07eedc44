using System;
using System.Runtime.CompilerServices;
using Xunit;

namespace Helper.Net.RUDP.Tests
{
    public class PayloadManagerOldTests
    {
        [Fact]
        public void ReusesBuffersPerChannelAndResizesThem()
        {
            var mine = PayloadManagerOld.Allocate(RUDPPacketChannel.Reliable, 100);
            Assert.Equal(100, mine.Length);
            mine[0] = 7;
            PayloadManagerOld.Deallocate(RUDPPacketChannel.Reliable, mine);

            // Another channel's pool never hands it out.
            for (int i = 0; i < 11; ++i)
                Assert.NotSame(mine, PayloadManagerOld.Allocate(RUDPPacketChannel.Unreliable, 100));

            // The ten buffers the empty queue was filled with come first.
            for (int i = 0; i < 10; ++i)
                Assert.NotSame(mine, PayloadManagerOld.Allocate(RUDPPacketChannel.Reliable, 100));
            Assert.Same(mine, PayloadManagerOld.Allocate(RUDPPacketChannel.Reliable, 100));

            PayloadManagerOld.Deallocate(RUDPPacketChannel.Ack, mine);
            var resized = PayloadManagerOld.Allocate(RUDPPacketChannel.Ack, 40);
            Assert.Equal(40, resized.Length);
            Assert.Equal(7, resized[0]);

            // A buffer the caller drops is held by no pin and can be collected.
            var dropped = AllocateAndDrop(RUDPPacketChannel.Unreliable, 100);
            GC.Collect();
            Assert.False(dropped.IsAlive);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference AllocateAndDrop(RUDPPacketChannel channel, int size)
        {
            return new WeakReference(PayloadManagerOld.Allocate(channel, size));
        }
    }
}
