namespace Helper.Net.RUDP
{
    // The link figures that the windows read; the socket's caller sets them.
    internal class RUDPSocket
    {
        internal int _mtu = 1500;
        internal double _bandwidth;

        internal int MTU
        {
            get { return _mtu; }
        }
    }
}
