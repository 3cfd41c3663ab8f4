// Stand-in for 32feet.NET and the Bluetooth radio behind it: the radio's paired devices are read
// from paired.txt in the working folder, one a line: the address, one space, the name.
using System;
using System.IO;
using System.Linq;

namespace InTheHand.Net.Bluetooth
{
    public class BluetoothAddress
    {
        private readonly string hex;
        public BluetoothAddress(string text) { hex = text.Replace(":", "").ToUpperInvariant(); }
        public override string ToString() { return hex; }
    }
}

namespace InTheHand.Net.Sockets
{
    using InTheHand.Net.Bluetooth;

    public class BluetoothDeviceInfo
    {
        public BluetoothAddress DeviceAddress { get; set; }
        public string DeviceName { get; set; }
    }

    public class BluetoothClient : IDisposable
    {
        public void Dispose() { }

        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices, bool authenticated, bool remembered, bool unknown)
        {
            if (!authenticated) return new BluetoothDeviceInfo[0];
            return File.ReadAllLines("paired.txt").Take(maxDevices)
                .Select(l => l.Split(new[] { ' ' }, 2))
                .Select(p => new BluetoothDeviceInfo { DeviceAddress = new BluetoothAddress(p[0]), DeviceName = p[1] })
                .ToArray();
        }
    }
}
