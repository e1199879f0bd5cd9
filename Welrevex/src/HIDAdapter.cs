using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using HidSharp;

namespace Welrevex
{
    /// <summary>
    /// The bridge board as a USB HID device. Each input report's bytes (after the report ID) are
    /// raised through DataReceived; Write sends the bytes as output reports. Zero padding at the
    /// end of a report is harmless: Bridge drops leading bytes below 2 before a frame.
    /// </summary>
    public class HIDAdapter : IUSBAdapter
    {
        private HidStream _stream;
        private Thread _readThread;

        public event USBAdapterDataReceivedEventHandler DataReceived;

        public bool IsOpen
        {
            get
            {
                return _stream != null;
            }
        }

        /// <summary>
        /// Device paths of the HID devices with the board's vendor and product IDs, the two board
        /// generations CDCAdapter looks for.
        /// </summary>
        public string[] GetAvailableDevices()
        {
            List<string> devices = new List<string>();
            devices.AddRange(DeviceList.Local.GetHidDevices(0x2341, 0x804D).Select(d => d.DevicePath));
            devices.AddRange(DeviceList.Local.GetHidDevices(0x1272, 0x8005).Select(d => d.DevicePath));
            return devices.ToArray();
        }

        public void Open(string device)
        {
            if (_stream != null)
                return;

            HidDevice hidDevice = DeviceList.Local.GetHidDevices().FirstOrDefault(d => d.DevicePath == device);
            if (hidDevice == null)
                throw new IOException("No HID device " + device);

            HidStream stream = hidDevice.Open();
            stream.ReadTimeout = Timeout.Infinite;
            _stream = stream;
            _readThread = new Thread(() => ReadReports(stream, hidDevice.GetMaxInputReportLength()));
            _readThread.IsBackground = true;
            _readThread.Start();
        }

        public void Close()
        {
            if (_stream == null)
                return;
            // Disposing the stream ends the pending read, which ends the read thread.
            _stream.Dispose();
            _stream = null;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            int reportLength = _stream.Device.GetMaxOutputReportLength();
            // Report ID 0 in the first byte of each report, then up to reportLength - 1 data bytes.
            while (count > 0)
            {
                int chunk = Math.Min(count, reportLength - 1);
                byte[] report = new byte[reportLength];
                Array.Copy(buffer, offset, report, 1, chunk);
                _stream.Write(report);
                offset += chunk;
                count -= chunk;
            }
        }

        private void ReadReports(HidStream stream, int reportLength)
        {
            byte[] report = new byte[reportLength];
            try
            {
                while (true)
                {
                    int read = stream.Read(report, 0, report.Length);
                    if (read <= 1)
                        continue;
                    byte[] data = new byte[read - 1];
                    Array.Copy(report, 1, data, 0, data.Length);
                    // Raised on the read thread, as CDCAdapter raises on the serial port's thread.
                    DataReceived?.Invoke(data);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // Close disposed the stream, or the board was unplugged.
            }
        }
    }
}
