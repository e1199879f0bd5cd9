/*
 * Wraps one serial port as a USB adapter, finding candidate ports by matching vendor and product
 * IDs in the Windows device registry and keeping only ports the system currently lists. A caller
 * picks a name from GetAvailableDevices or GetNewAvailableDevices, passes it to Open, then writes
 * text or bytes. Incoming bytes are drained on the port's receive event and forwarded through
 * DataReceived. All members share the single SerialPort built in the constructor, so Close
 * followed by Open reuses it.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Welrevex
{
    public class CDCAdapter : IUSBAdapter
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so IsOpen and Close are valid before
        /// any Open.
        /// </summary>
        private SerialPort _comPort;

        public event USBAdapterDataReceivedEventHandler DataReceived;

        public bool IsOpen
        {
            get
            {
                return _comPort.IsOpen;
            }
        }

        public void Close()
        {
            // Closing a port that is already closed returns without calling into SerialPort.
            if (!_comPort.IsOpen)
                return;
            _comPort.Close();
        }

        public string[] GetAvailableDevices()
        {
            // A registry-reported port is kept only if GetPortNames also lists it, and a port the
            // registry reports twice appears twice in the result. Off Windows the registry scan
            // yields nothing, so the result is empty.
            string[] availablePorts = SerialPort.GetPortNames();
            List<string> portsByVid = GetPortByVPid("2341", "804D");
            List<string> foundPorts = new List<string>();

            foreach (string supportedDevice in portsByVid)
            {
                foreach (string comPort in availablePorts)
                {
                    if (supportedDevice == comPort)
                    {
                        foundPorts.Add(supportedDevice);
                        break;
                    }
                }
            }

            return foundPorts.ToArray();
        }

        public string[] GetNewAvailableDevices()
        {
            string[] availablePorts = SerialPort.GetPortNames();
            // Same intersection as GetAvailableDevices, but for a different vendor and product ID
            // pair.
            List<string> portsByVid = GetPortByVPid("1272", "8005");
            List<string> foundPorts = new List<string>();

            foreach (string supportedDevice in portsByVid)
            {
                foreach (string comPort in availablePorts)
                {
                    if (supportedDevice == comPort)
                    {
                        foundPorts.Add(supportedDevice);
                        break;
                    }
                }
            }

            return foundPorts.ToArray();
            
        }

        public void Open(string device)
        {
            // A second Open while the port is open is ignored, even with a different device name.
            if (_comPort.IsOpen)
                return;

            // Names that do not start with "COM" or "com", such as "Com3" or "/dev/ttyACM0", are
            // ignored and leave the port closed.
            if (device.StartsWith("COM") || device.StartsWith("com"))
            {
                _comPort.PortName = device;
                _comPort.BaudRate = 9600;
                _comPort.DataBits = 8;
                _comPort.StopBits = StopBits.One;
                _comPort.Handshake = Handshake.None;
                // Parsing "None" yields Parity.None, so the port runs at 9600 baud with 8 data
                // bits, no parity and one stop bit.
                _comPort.Parity = (Parity)Enum.Parse(typeof(Parity), "None");
                _comPort.RtsEnable = true;
                _comPort.DtrEnable = true;
                _comPort.DataReceived += new SerialDataReceivedEventHandler(PortDataReceived);
                _comPort.ReadTimeout = 6000;
                _comPort.Open();
            }
        }

        public void Write(string text)
        {
            // SerialPort throws if this is called before a successful Open.
            _comPort.Write(text);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            _comPort.Write(buffer, offset, count);
        }

        public CDCAdapter()
        {
            _comPort = new SerialPort();
        }

        /// <summary>
        /// Runs on the serial port's event thread, not the caller's. Reading until BytesToRead is
        /// zero means one event may carry several arrivals, and one message can be split across
        /// events.
        /// </summary>
        private void PortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            List<byte> data = new List<byte>();

            while (_comPort.BytesToRead > 0)
            {
                data.Add((byte)_comPort.ReadByte());
            }

            DataReceived?.Invoke(data.ToArray());
        }

        private List<string> GetPortByVPid(string vendorId, string productId)
        {
            // The pattern is anchored only at the start and "." matches any separator, so
            // "VID_2341&PID_804D" and "VID_2341&PID_804D&MI_00" both match, ignoring case.
            string quierey = @"^VID_" + vendorId + ".PID_" + productId;
            Regex regex = new Regex(quierey, RegexOptions.IgnoreCase);

            List<string> devices = new List<string>();

            // For now only windows is supported!
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                RegistryKey key = Registry.LocalMachine;
                RegistryKey enumKey = key.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum");
                // Walks Enum, then bus, then the matching ID key, then each instance, and reads
                // PortName from its "Device Parameters" subkey. Instances without that subkey are
                // skipped.
                foreach (string k in enumKey.GetSubKeyNames())
                {
                    RegistryKey subEnumKey = enumKey.OpenSubKey(k);
                    foreach (string l in subEnumKey.GetSubKeyNames())
                    {
                        if (regex.Match(l).Success)
                        {
                            RegistryKey deviceKey = subEnumKey.OpenSubKey(l);
                            foreach (string m in deviceKey.GetSubKeyNames())
                            {
                                RegistryKey instanceKey = deviceKey.OpenSubKey(m);
                                RegistryKey paraKey = instanceKey.OpenSubKey("Device Parameters");
                                if (paraKey == null)
                                    continue;
                                devices.Add((string)paraKey.GetValue("PortName"));
                            }
                        }
                       
                    }
                }
            }
            return devices;
        }
    }
}
