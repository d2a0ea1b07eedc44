using System.Collections.Concurrent;

namespace Helper.Threading.Collections
{
    // ConcurrentQueue is lock-free; PayloadManagerOld uses it under this name.
    internal class LockFreeQueue<T> : ConcurrentQueue<T>
    {
    }
}
