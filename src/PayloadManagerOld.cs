/*
 * Keeps a pool of pinned byte arrays for each packet channel, held through weak references, so
 * buffers passed to Deallocate can be handed out again by Allocate until the garbage collector
 * reclaims them. When a channel's queue is empty, Allocate stocks it with ten new pinned arrays of
 * the requested size and returns an eleventh.
 */
using System;
using Helper.Threading.Collections;

namespace Helper.Net.RUDP
{
    internal static class PayloadManagerOld
    {
        private static LockFreeQueue<WeakReference>[] _blocks;

        static PayloadManagerOld()
        {
            _blocks = new LockFreeQueue<WeakReference>[157];
            foreach (var channel in (int[])Enum.GetValues(typeof(RUDPPacketChannel)))
                _blocks[channel] = new LockFreeQueue<WeakReference>();
        }      
        public static Byte[] Allocate(RUDPPacketChannel channel, int size)
        {
            WeakReference queueItem;
            Byte[] block = null;

            //pinning 초기화
            if (!_blocks[(int)channel].TryDequeue(out queueItem))
            {
                for (int i = 0; i < 10; ++i)
                {
                    Byte[] newBlock = GC.AllocateArray<Byte>(size, pinned: true);
                    _blocks[(int)channel].Enqueue(new WeakReference(newBlock));
                } //initialization

                //pinning
                return GC.AllocateArray<Byte>(size, pinned: true);
            }

            if (queueItem.IsAlive)
                block = (Byte[])queueItem.Target;
            // A target that has been collected is discarded, and Allocate recurses to try the next
            // entry or to restock the queue.
            if (block == null)
                return Allocate(channel, size);

            // Array.Resize makes a new array and copies the old bytes into it.
            if (block.Length != size)
                Array.Resize(ref block, size);

            return block;
        }

        public static void Deallocate(RUDPPacketChannel channel, Byte[] block)
        {
            _blocks[(int)channel].Enqueue(new WeakReference(block));
        }
    }
}
