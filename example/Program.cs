/*
 * Runs the same four-packet script through three window types that share one socket, printing each
 * window's size after every send, resend and ack; the third packet is resent instead of acked.
 */
using System;
using Helper.Net.RUDP;

// Plays a few packets through each window the way the socket does, printing the window after each event.
var socket = new RUDPSocket { _mtu = 1500, _bandwidth = 16000 };

Play(new Helper.Net.RUDP.UDT.CongestionWindow(socket));
Play(new Helper.Net.RUDP.Simple01.CongestionWindow01(socket));
Play(new Helper.Net.RUDP.Simple01.CongestionWindow(socket));

void Play(AbstractWindow window)
{
    // Drops the common namespace, so Helper.Net.RUDP.UDT.CongestionWindow prints as
    // UDT.CongestionWindow.
    string name = window.GetType().FullName.Replace("Helper.Net.RUDP.", "");
    Console.WriteLine("{0} start {1:0.##}", name, window._cwnd);
    for (int i = 0; i < 4; ++i)
    {
        // CurrentCwnd records the window as it was before this packet's send update.
        var packet = new RUDPOutgoingPacket
        {
            Payload = PayloadManagerOld.Allocate(RUDPPacketChannel.Reliable, 1000),
            CurrentCwnd = window._cwnd
        };
        window.OnSend_UpdateWindow(packet.Payload.Length);
        Console.WriteLine("{0} send {1:0.##}", name, window._cwnd);
        if (i == 2)
        {
            // This packet is lost and resent.
            window.OnResend_UpdateWindow();
            Console.WriteLine("{0} resend {1:0.##}", name, window._cwnd);
            // Skipping the ack also skips Deallocate, so this buffer is not handed back to the
            // Reliable pool.
            continue;
        }
        window.OnACK_UpdateWindow(packet);
        PayloadManagerOld.Deallocate(RUDPPacketChannel.Reliable, packet.Payload);
        Console.WriteLine("{0} ack {1:0.##}", name, window._cwnd);
    }
}
