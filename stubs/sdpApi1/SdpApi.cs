// Stand-in for sdpApi1, the Analog Devices SDP (System Demonstration Platform) API that the
// program reaches through md_Declarations.sdp / idConnector and md_Conversion.ADI_dongle_data.
// The real API talks to an SDP board over USB; none can be had here, so this stand-in holds only
// the members the program calls and reports no SDP board: every transfer throws, which
// ADI_dongle_data turns into its -1 failure result.
using System;

namespace sdpApi1
{
    /// <summary>One SDP board.</summary>
    public class SdpBase
    {
        /// <summary>Opens an I2C handle to the device at address on the connector.</summary>
        public void newI2c(SdpConnector connector, int bus, byte address, int bitrateKhz, int timeoutMs, out I2c handle)
        {
            handle = new I2c();
        }
    }

    /// <summary>A connector of an SDP board.</summary>
    public class SdpConnector
    {
    }

    /// <summary>An I2C handle on an SDP board; with no board every transfer fails.</summary>
    public class I2c
    {
        public bool repeatStart;

        public void readRegAddress8(byte register, int count, out byte[] data)
        {
            throw NoBoard();
        }

        public void readRegAddress16(ushort register, int count, out byte[] data)
        {
            throw NoBoard();
        }

        public void write(byte[] data)
        {
            throw NoBoard();
        }

        public void writeRead(byte[] data, int count, out byte[] result)
        {
            throw NoBoard();
        }

        private static Exception NoBoard()
        {
            return new InvalidOperationException("No SDP board is connected.");
        }
    }
}
