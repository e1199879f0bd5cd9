using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Welrevex;

namespace PowerEvalXpress.Tests;

/// <summary>
/// A bridge board answering Bridge's binary frames, with one I2C chip behind it that keeps the bytes
/// written to each register and returns them on read. Replies are raised from inside Write.
/// </summary>
public sealed class FakeBridgeDevice : IUSBAdapter
{
    public event USBAdapterDataReceivedEventHandler DataReceived;
    public bool IsOpen { get; private set; } = true;
    public List<byte[]> Sent { get; } = new List<byte[]>();
    public Dictionary<byte, byte[]> Registers { get; } = new Dictionary<byte, byte[]>();
    public byte ChipAddress { get; set; } = 0x68;
    /// <summary>Status byte of every reply; 0 is success.</summary>
    public byte Status { get; set; }
    /// <summary>When set, no reply is ever sent.</summary>
    public bool Silent { get; set; }
    public string PlatformInfo { get; set; } = "Bridge\n1.1.7";
    /// <summary>Bits of a word a write sets; the chip keeps the others 0 (reserved bits).</summary>
    public ushort WritableBits { get; set; } = 0xFFFF;

    /// <summary>Puts a new fake behind bridge, as Bridge.Open would with a real adapter.</summary>
    public static FakeBridgeDevice AttachTo(Bridge bridge)
    {
        var device = new FakeBridgeDevice();
        typeof(Bridge).GetField("_adapter", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bridge, device);
        MethodInfo received = typeof(Bridge).GetMethod("PortDataReceived", BindingFlags.NonPublic | BindingFlags.Instance);
        device.DataReceived += (USBAdapterDataReceivedEventHandler)Delegate.CreateDelegate(typeof(USBAdapterDataReceivedEventHandler), bridge, received);
        return device;
    }

    public void Open(string device) => IsOpen = true;

    public void Close() => IsOpen = false;

    public void Write(byte[] buffer, int offset, int count)
    {
        byte[] frame = buffer.Skip(offset).Take(count).ToArray();
        Sent.Add(frame);
        if (Silent)
            return;
        byte command = frame[1];
        byte status = Status;
        byte[] payload = Array.Empty<byte>();
        switch (command)
        {
            case 2: // GetPlatformInfo
                payload = Encoding.UTF8.GetBytes(PlatformInfo);
                break;
            case 33: // I2CRead [len, 33, no, addr, n, (reg)]
                if (frame[3] != ChipAddress)
                    status = status == 0 ? (byte)1 : status; // no ACK
                else
                    payload = Read(frame[0] == 5 ? frame[5] : (byte)0, frame[4]);
                break;
            case 34: // I2CWrite [len, 34, no, addr, reg, data...]
                if (frame[3] != ChipAddress)
                    status = status == 0 ? (byte)1 : status;
                else
                    Registers[frame[4]] = frame.Skip(5).Select((b, i) => (byte)(b & WritableBits >> 8 * i)).ToArray();
                break;
        }
        byte[] reply = new byte[] { (byte)(payload.Length + 2), status, command }.Concat(payload).ToArray();
        DataReceived?.Invoke(reply);
    }

    /// <summary>The register as a little-endian word, 0 if never written.</summary>
    public ushort Word(byte register) =>
        Registers.TryGetValue(register, out byte[] data) ? (ushort)(data[0] | data[1] << 8) : (ushort)0;

    private byte[] Read(byte register, byte length)
    {
        byte[] data = new byte[length];
        if (Registers.TryGetValue(register, out byte[] stored))
            Array.Copy(stored, data, Math.Min(length, stored.Length));
        return data;
    }
}
