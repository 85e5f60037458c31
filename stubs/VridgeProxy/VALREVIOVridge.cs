// Stand-in for the VRidge bridge to the RiftCat streaming app, which cannot be had here: each call
// prints one line on standard output instead of talking to the streaming app.
using System;

namespace VRE.Vridge.API.Client.Proxy
{
    public enum TransmitType
    {
        PC,
        Phone
    }

    public static class VALREVIOVridge
    {
        public static void ConnectVridge(TransmitType type)
        {
            Console.WriteLine("vridge: connect " + type);
        }

        public static void ChangeTransmit(TransmitType type)
        {
            Console.WriteLine("vridge: transmit " + type);
        }
    }
}
