// Stand-in for TotalPhase.AardvarkApi, the vendor's .NET wrapper over the native library of the
// Aardvark I2C/SPI host adapter (not served here). It holds only the members the program calls
// and simulates one adapter (port 0) with one ADP1055-like SMBus target at address TargetAddress:
// the target keeps the bytes written to each command code (0xFE xx for the extended codes) and
// returns them on read, all zero until written, and ACKs only its own address. SMBALERT_MASK
// (0x1B) keeps one mask per status command, as the program writes ([0x1B, status, mask]) and
// reads it ([0x1B, 1, status] then [1, mask]).
// KEY_CODE (0xD7) holds a four-byte key, 0xFFFFFFFF at first: a block write of the key unlocks,
// any other key locks, and a key written right after the unlocking one (no transfer between)
// becomes the new key. A read returns the last block written with byte 5 set to 1 while unlocked.
// Setting the environment variable AARDVARK_NO_ADAPTER=1 makes it report no adapter.
using System;
using System.Collections.Generic;

namespace TotalPhase
{
    [Flags]
    public enum AardvarkI2cFlags
    {
        AA_I2C_NO_FLAGS = 0x00,
        AA_I2C_NO_STOP = 0x04
    }

    public enum AardvarkConfig
    {
        AA_CONFIG_SPI_I2C = 0x03
    }

    public static class AardvarkApi
    {
        /// <summary>The 7-bit I2C address of the simulated target.</summary>
        public const ushort TargetAddress = 0x4B;

        private const int SmbalertMask = 0x1B;
        private static readonly object sync = new object();
        private static readonly Dictionary<int, byte[]> written = new Dictionary<int, byte[]>();
        private static readonly Dictionary<int, byte> alertMasks = new Dictionary<int, byte>();
        private static int pointer;
        private const int KeyCode = 0xD7;
        private static byte[] key = { 0xFF, 0xFF, 0xFF, 0xFF };
        private static bool unlocked;
        private static bool keyJustMatched;
        private static int alertPointer = -1;

        /// <summary>Fills devices with the port numbers of the adapters found; returns their count.</summary>
        public static int aa_find_devices(int num_devices, ushort[] devices)
        {
            if (Environment.GetEnvironmentVariable("AARDVARK_NO_ADAPTER") == "1")
            {
                return 0;
            }
            if (num_devices > 0 && devices != null && devices.Length > 0)
            {
                devices[0] = 0;
            }
            return 1;
        }

        /// <summary>Opens the adapter on port; returns its handle (above 0), or a negative error.</summary>
        public static int aa_open(int port_number)
        {
            return port_number == 0 && Environment.GetEnvironmentVariable("AARDVARK_NO_ADAPTER") != "1" ? 1 : -1;
        }

        public static int aa_close(int aardvark)
        {
            return 1;
        }

        public static int aa_configure(int aardvark, AardvarkConfig config)
        {
            return (int)config;
        }

        public static int aa_i2c_bitrate(int aardvark, int bitrate_khz)
        {
            return bitrate_khz;
        }

        /// <summary>Writes num_bytes of data_out to slave_addr; returns the bytes written (0 on NACK).</summary>
        public static int aa_i2c_write(int aardvark, ushort slave_addr, AardvarkI2cFlags flags, ushort num_bytes, byte[] data_out)
        {
            if (slave_addr != TargetAddress || num_bytes == 0)
            {
                return 0;
            }
            lock (sync)
            {
                int start = data_out[0] == 0xFE && num_bytes >= 2 ? 2 : 1;
                int command = start == 2 ? 0xFE00 | data_out[1] : data_out[0];
                byte[] payload = new byte[num_bytes - start];
                Array.Copy(data_out, start, payload, 0, payload.Length);
                alertPointer = -1;
                bool changeKey = keyJustMatched;
                keyJustMatched = false;
                if (command == KeyCode && (flags & AardvarkI2cFlags.AA_I2C_NO_STOP) == 0 && payload.Length == 5)
                {
                    if (changeKey)
                    {
                        key = payload[1..];
                    }
                    unlocked = payload.AsSpan(1).SequenceEqual(key);
                    keyJustMatched = unlocked && !changeKey;
                }
                if (command == SmbalertMask && payload.Length == 2)
                {
                    if ((flags & AardvarkI2cFlags.AA_I2C_NO_STOP) != 0 && payload[0] == 1)
                    {
                        alertPointer = payload[1];
                    }
                    else
                    {
                        alertMasks[payload[0]] = payload[1];
                    }
                }
                else if ((flags & AardvarkI2cFlags.AA_I2C_NO_STOP) != 0)
                {
                    pointer = command;
                }
                else if (payload.Length > 0)
                {
                    written[command] = payload;
                }
                return num_bytes;
            }
        }

        /// <summary>Reads num_bytes from slave_addr into data_in; returns the bytes read (0 on NACK).</summary>
        public static int aa_i2c_read(int aardvark, ushort slave_addr, AardvarkI2cFlags flags, ushort num_bytes, byte[] data_in)
        {
            if (slave_addr != TargetAddress)
            {
                return 0;
            }
            lock (sync)
            {
                byte[] stored;
                if (alertPointer >= 0)
                {
                    alertMasks.TryGetValue(alertPointer, out byte mask);
                    stored = new byte[] { 1, mask };
                }
                else
                {
                    written.TryGetValue(pointer, out stored);
                }
                keyJustMatched = false;
                if (pointer == KeyCode && alertPointer < 0)
                {
                    byte[] reply = new byte[Math.Max(stored?.Length ?? 0, 6)];
                    stored?.CopyTo(reply, 0);
                    reply[5] = (byte)(unlocked ? 1 : 0);
                    stored = reply;
                }
                for (int i = 0; i < num_bytes; i++)
                {
                    data_in[i] = stored != null && i < stored.Length ? stored[i] : (byte)0;
                }
                return num_bytes;
            }
        }
    }
}
