/*
 * Runs the WindowsBluetoothList program against fake paired-device and WMI entity files in a fresh
 * temporary folder, then checks what it wrote to bluetoothlist.txt.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// {0} is the port name and {1} the device address; doubled braces are literal braces in
    /// string.Format.
    /// </summary>
    const string Port = "Standard Serial over Bluetooth link ({0})\tBTHENUM\\{{00001101-0000-1000-8000-00805F9B34FB}}_LOCALMFG&0002\\7&2A&0&{1}_C00000000\n";

    static string Run(string paired, string entities)
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        // The stubs and the program resolve their files against the working folder.
        Directory.SetCurrentDirectory(dir);
        File.WriteAllText("paired.txt", paired);
        File.WriteAllText("Win32_PnPEntity.txt", "Name\tDeviceID\n" + entities);
        // Seeded so a run that writes nothing leaves "old\n" behind.
        File.WriteAllText("bluetoothlist.txt", "old\n");
        Assembly.Load("WindowsBluetoothList").EntryPoint.Invoke(null, new object[] { new string[0] });
        return File.ReadAllText("bluetoothlist.txt");
    }

    [Fact]
    public void ListsThePortsOfMcuDevicesInEntityOrder()
    {
        // Inputs include a colon-separated address, a non-MCU headset, a nameless entity and an
        // unpaired port; only COM12 and COM4 are expected, in entity order.
        string list = Run("00:80:3A:68:65:19 MCU One\n00803A68651A Headset\n00803A68651B MCU Two\n",
            string.Format(Port, "COM12", "00803A68651B") + string.Format(Port, "COM6", "00803A68651A")
            + "\tBTHENUM\\00803A686519_C1\n" + string.Format(Port, "COM7", "00803A686599")
            + string.Format(Port, "COM4", "00803A686519"));
        Assert.Equal(string.Format("COM12:MCU Two{0}COM4:MCU One{0}", Environment.NewLine), list);
    }

    [Fact]
    public void LeavesTheListAloneWhenNoPortMatches()
    {
        // The paired address ends in 19 but the port's ends in 1A.
        Assert.Equal("old\n", Run("00803A686519 MCU One\n", string.Format(Port, "COM4", "00803A68651A")));
    }
}
