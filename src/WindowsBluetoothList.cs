/*
 * Finds the COM ports of nearby Bluetooth devices whose name contains "MCU" and writes them to the
 * console and to bluetoothlist.txt. GetDeviceNames discovers devices, keeps the matching names and
 * addresses, then scans Windows Plug and Play entities for ones with a COM port in their name and
 * a known address in their device ID.
 */
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System;
using System.Collections;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;

namespace WindowsBluetoothList
{
    class WindowsBluetoothList
    {
        static void Main(string[] args)
        {
            string[] buf = GetDeviceNames();
            // GetDeviceNames returns null when no port matched, so in that case no output file is
            // created or overwritten.
            if (buf != null)
            {
                using (StreamWriter outputFile = new StreamWriter("bluetoothlist.txt"))
                {
                    foreach (var line in buf)
                    {
                        Console.WriteLine(line);
                        outputFile.WriteLine(line);
                    }
                }
            }
        }
        public static string[] GetDeviceNames()
        {
            BluetoothDeviceInfo[] bdi;
            using (BluetoothClient client = new BluetoothClient())
            {
                // Asks for up to 32 devices.
                bdi = client.DiscoverDevices(32, true, false, false);
            }

            Regex mcuComp = new Regex("MCU");
            ArrayList da = new ArrayList();
            ArrayList dn = new ArrayList();
            for (int i = 0; i < bdi.Length; i++)
            {
                if (mcuComp.IsMatch(bdi[i].DeviceName))
                {
                    da.Add(bdi[i].DeviceAddress.ToString());
                    dn.Add(bdi[i].DeviceName);
                }
            }

            string[] addresses = (string[])da.ToArray(typeof(string));
            Regex[] addressComp = new Regex[addresses.Length];
            for (int i = 0; i < addresses.Length; i++)
            {
                // Each address becomes a pattern that matches if its text appears anywhere in a
                // DeviceID.
                addressComp[i] = new Regex(addresses[i]);
            }
            ArrayList mcuNames = new ArrayList();
            // Matches COM plus one to three digits, the first nonzero, so "Serial link (COM12)"
            // yields "COM12".
            Regex isCOM = new Regex("(COM[1-9][0-9]?[0-9]?)");

            ManagementClass mc = new ManagementClass("Win32_PnPEntity");
            foreach (ManagementObject mo in mc.GetInstances())
            {
                var Name = mo.GetPropertyValue("Name");
                var DeviceID = mo.GetPropertyValue("DeviceID");
                if (Name != null)
                {
                    string sName = Name.ToString();
                    string sDeviceID = DeviceID.ToString();
                    if (isCOM.IsMatch(sName))
                    {
                        for (int i = 0; i < addressComp.Length; i++)
                        {
                            // One entity can add several lines if more than one address matches
                            // it.
                            if (addressComp[i].IsMatch(sDeviceID))
                            {
                                string COM = isCOM.Match(sName).Value;
                                mcuNames.Add(COM + ":" + dn[i].ToString());
                            }
                        }
                    }
                }
            }

            // No match gives null, not an empty array.
            if (mcuNames.Count > 0)
            {
                string[] buf = new string[mcuNames.Count];
                int i = 0;
                foreach (var temp in mcuNames)
                {
                    buf[i++] = temp.ToString();

                }
                return buf;
            }
            else
            {
                return null;
            }
        }
    }
}
