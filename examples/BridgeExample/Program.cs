/*
 * Uses the bridge in the order it needs: find devices, open the first, register the I2C interface
 * before reading through it, and close at the end. Exit code 1 means no device or a failed open; a
 * failed read still exits 0 after printing its status.
 */
using System;
using System.Globalization;
using Welrevex;

// Lists the bridges, opens the first, prints its platform info and reads one I2C register.
// Arguments (hex): interface address register, e.g. "0 68 14"; defaults 0 68 00.
byte ArgOrDefault(int index, byte fallback) =>
    args.Length > index ? byte.Parse(args[index], NumberStyles.HexNumber) : fallback;

// Arguments are parsed as hex without a 0x prefix, so "68" gives 0x68. A bad or too-large value
// throws before any device is opened.
byte interfaceNo = ArgOrDefault(0, 0x00);
byte address = ArgOrDefault(1, 0x68);
byte register = ArgOrDefault(2, 0x00);

var bridge = new Bridge();
string[] devices = bridge.GetAvailableDevices();
if (devices.Length == 0)
{
    Console.WriteLine("No bridge found.");
    return 1;
}
Console.WriteLine("Bridges: " + string.Join(", ", devices));

Bridge.ResponseStatus status = bridge.Open(devices[0]);
Console.WriteLine($"Open {devices[0]}: {status}");
if (status != Bridge.ResponseStatus.SuccessfulResponse)
    return 1;

Console.WriteLine("Platform: " + bridge.GetPlatformInfo().Info);
bridge.AddInterface(Bridge.InterfaceType.I2C, interfaceNo);
Bridge.I2CResponse read = bridge.I2CRead(interfaceNo, address, 2, register);
Console.WriteLine(read.Status == Bridge.ResponseStatus.SuccessfulResponse
    ? $"I2C {address:X2} register {register:X2}: {BitConverter.ToString(read.Data)}"
    : $"I2C {address:X2} register {register:X2}: {read.Status}");
bridge.Close();
return 0;
