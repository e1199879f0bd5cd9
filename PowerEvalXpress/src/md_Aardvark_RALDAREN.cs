using System;
using System.Collections.Generic;
using isAvk = TotalPhase.AardvarkApi;

namespace Power_EvalXpress
{
    /// <summary>
    /// The adapter module: finds the devices on the I2C adapters and moves register data between
    /// them and the md_Declarations tables. A device whose adapter id (Device_Address column 1) is
    /// below 1e9 is on an Aardvark (md_Conversion.Advk_dongle_data), from 1e9 on an SDP board
    /// (md_Conversion.ADI_dongle_data). In simulation mode (no device selected) every call works on
    /// the program's own register image instead: Reg_Value, SMB_Val and EEPROM_GUI_Val.
    /// Device_Address columns: 0 Aardvark handle, 1 adapter id, 2 I2C address, 3 adapter number
    /// shown in the header.
    /// </summary>
    public class md_Aardvark_RALDAREN
    {
        private const int SdpIdBase = 1000000000;

        // Block registers of simulation mode, by device and command code.
        private static readonly Dictionary<int, byte[]> simBlocks = new Dictionary<int, byte[]>();

        /// <summary>
        /// Reads ("R") or read-modify-writes ("W") bits hiBit..loBit of command cmd on device id;
        /// "S" sends the command byte alone. cmd is a command code (0–255 or 0xFExx) or a
        /// register-table row (0–511, row 256+k being 0xFE00+k). The transfer takes the register's
        /// own size from the register list (md_Declarations.Reg column 2, low byte first); the
        /// field only picks the bits. Returns whether the transfer went through.
        /// </summary>
        public static bool I2C(int id, int cmd, string mode, int hiBit, int loBit, ref int val)
        {
            int row = Convert.ToInt32(md_Conversion.Ext_Add_Conv(cmd, "4G"));
            int code = row > 255 ? 0xFE00 + row - 256 : row;
            int bytes = Math.Max(Convert.ToInt32(md_Declarations.Reg[row, 2]), hiBit / 8 + 1);
            int mask = (int)((1L << (hiBit - loBit + 1)) - 1);
            int reg = 0;

            if (md_Declarations.Simulation_Mode)
            {
                if (mode == "R")
                {
                    val = (md_Declarations.Reg_Value[row, id] >> loBit) & mask;
                }
                else if (mode == "W")
                {
                    reg = md_Declarations.Reg_Value[row, id];
                    md_Declarations.Reg_Value[row, id] = (reg & ~(mask << loBit)) | ((val & mask) << loBit);
                }
                return true;
            }

            bool ok = true;
            byte[] data = new byte[bytes];
            if (mode == "R" || (mode == "W" && !(loBit == 0 && hiBit == bytes * 8 - 1)))
            {
                ok = Transfer("R", id, code, bytes, ref data);
                for (int i = 0; i < bytes; i++)
                {
                    reg |= data[i] << (8 * i);
                }
            }

            if (mode == "R")
            {
                val = (reg >> loBit) & mask;
                return ok;
            }

            byte[] command = CommandBytes(code);
            if (mode == "S")
            {
                return Transfer("W", id, code, command.Length, ref command);
            }

            reg = (reg & ~(mask << loBit)) | ((val & mask) << loBit);
            byte[] message = new byte[command.Length + bytes];
            command.CopyTo(message, 0);
            for (int i = 0; i < bytes; i++)
            {
                message[command.Length + i] = (byte)(reg >> (8 * i));
            }
            return Transfer("W", id, code, message.Length, ref message) && ok;
        }

        /// <summary>
        /// SMBus block transfer of command cmd. "W" sends len and the first len bytes of data; "R"
        /// reads the count byte and the block into data (allocated when null, 33 bytes) and returns
        /// the count in len.
        /// </summary>
        public static void block_read_write(int id, int cmd, string mode, ref byte[] data, ref int len)
        {
            int row = Convert.ToInt32(md_Conversion.Ext_Add_Conv(cmd, "4G"));
            int code = row > 255 ? 0xFE00 + row - 256 : row;
            if (data == null)
            {
                data = new byte[33];
            }

            if (mode == "W")
            {
                byte[] command = CommandBytes(code);
                byte[] message = new byte[command.Length + 1 + len];
                command.CopyTo(message, 0);
                message[command.Length] = (byte)len;
                Array.Copy(data, 0, message, command.Length + 1, len);
                if (md_Declarations.Simulation_Mode)
                {
                    simBlocks[id * 0x10000 + code] = message[command.Length..];
                }
                else
                {
                    Transfer("W", id, code, message.Length, ref message);
                }
            }
            else
            {
                byte[] block = new byte[data.Length];
                if (md_Declarations.Simulation_Mode)
                {
                    simBlocks.TryGetValue(id * 0x10000 + code, out byte[] stored);
                    Array.Copy(stored ?? block, block, Math.Min(block.Length, (stored ?? block).Length));
                }
                else
                {
                    Transfer("R", id, code, block.Length, ref block);
                }
                Array.Copy(block, data, Math.Min(block.Length, data.Length));
                len = data[0];
            }
        }

        /// <summary>
        /// Reads the SMBALERT_MASK byte kept for status command statusCmd (SMBus block
        /// write-read of 0x1B with the status code).
        /// </summary>
        public static bool SMBALERT_Read(int id, int statusCmd, ref int val)
        {
            if (md_Declarations.Simulation_Mode)
            {
                // The eight words of register 27 hold the mask above the status code.
                val = 0;
                for (int k = 0; k <= 7; k++)
                {
                    if ((md_Declarations.SMB_Val[k, id] & 0xFF) == statusCmd)
                    {
                        val = md_Declarations.SMB_Val[k, id] >> 8;
                    }
                }
                return true;
            }

            byte[] data = new byte[2];
            bool ok = Transfer("SMB R", id, statusCmd, 1, ref data);
            val = data[1];
            return ok;
        }

        /// <summary>
        /// EEPROM page transfer through command page (178+n holds EEPROM_GUI_Val[.., n, id]): "R"
        /// reads bytes first..last into the image, "W" writes them from it, "Re" erases them (0xFF).
        /// In simulation mode the image itself is the EEPROM.
        /// </summary>
        public static void EEPROM(int id, int page, string mode, int last, int first)
        {
            if (md_Declarations.Simulation_Mode)
            {
                return;
            }

            int count = last - first + 1;
            if (mode == "R")
            {
                byte[] data = new byte[count];
                Transfer("R", id, page, count, ref data);
                for (int i = 0; i < count; i++)
                {
                    md_Declarations.EEPROM_GUI_Val[first + i, page - 178, id] = data[i];
                }
            }
            else
            {
                byte[] message = new byte[count + 1];
                message[0] = (byte)page;
                for (int i = 0; i < count; i++)
                {
                    message[i + 1] = mode == "Re" ? (byte)0xFF : (byte)md_Declarations.EEPROM_GUI_Val[first + i, page - 178, id];
                }
                Transfer("W", id, page, message.Length, ref message);
            }
        }

        public static void Delay(int ms)
        {
            System.Threading.Thread.Sleep(ms);
        }

        /// <summary>
        /// Takes the devices found by Find_Devices into Device_Address (every found device is
        /// selected: the device tree's nodes are always checked) and reads the first one's command
        /// masks. With none, the program runs in simulation mode.
        /// </summary>
        public static void Add_Devices()
        {
            md_Declarations.Num_Dev = 0;
            for (int i = 0; i <= 63; i++)
            {
                if (md_Declarations.Device_Address_Temp[i, 1] != 0)
                {
                    for (int c = 0; c <= 3; c++)
                    {
                        md_Declarations.Device_Address[md_Declarations.Num_Dev, c] = md_Declarations.Device_Address_Temp[i, c];
                    }
                    md_Declarations.Num_Dev++;
                }
            }
            md_Declarations.Simulation_Mode = md_Declarations.Num_Dev == 0;
            md_Declarations.Selected_ID = 0;
            md_Declarations.Global_ID = 0;
            // The command-mask blocks, which the settings and HEX files hold, as the device has them.
            int length = 0;
            block_read_write(0, 0xF4, "R", ref md_Declarations.pmb_cmd_reg[0], ref length);
            block_read_write(0, 0xF5, "R", ref md_Declarations.ext_cmd_reg[0], ref length);
        }

        /// <summary>
        /// Closes the Aardvarks on which no device was found.
        /// </summary>
        public static void disconnected_unused_aardvark()
        {
            for (int n = 0; n < md_Declarations.No_of_Aardvark; n++)
            {
                bool used = false;
                for (int i = 0; i <= 63; i++)
                {
                    used |= md_Declarations.Device_Address_Temp[i, 1] == n + 1;
                }
                if (!used && md_Declarations.Ardvk_Handle_Ary[n, 0] > 0)
                {
                    isAvk.aa_close(md_Declarations.Ardvk_Handle_Ary[n, 0]);
                    md_Declarations.Ardvk_Handle_Ary[n, 0] = 0;
                }
            }
        }

        /// <summary>
        /// Opens every Aardvark and scans its I2C bus (addresses 0x08–0x77) for devices that ACK.
        /// Each found device gets a row of Device_Address_Temp: column 0 the Aardvark handle, 1 the
        /// adapter number (1-based; 0 = no device), 2 the I2C address, 3 the adapter number.
        /// </summary>
        public void Find_Devices()
        {
            Array.Clear(md_Declarations.Device_Address_Temp);
            md_Declarations.No_of_Aardvark = Math.Min(isAvk.aa_find_devices(8, md_Declarations.Aardvark_Ary), 8);
            int row = 0;
            byte[] probe = new byte[1];
            for (int n = 0; n < md_Declarations.No_of_Aardvark; n++)
            {
                int handle = isAvk.aa_open(md_Declarations.Aardvark_Ary[n]);
                md_Declarations.Ardvk_Handle_Ary[n, 0] = handle;
                if (handle <= 0)
                {
                    continue;
                }
                isAvk.aa_configure(handle, TotalPhase.AardvarkConfig.AA_CONFIG_SPI_I2C);
                isAvk.aa_i2c_bitrate(handle, 100);
                for (int address = 0x08; address <= 0x77 && row <= 63; address++)
                {
                    if (isAvk.aa_i2c_read(handle, (ushort)address, TotalPhase.AardvarkI2cFlags.AA_I2C_NO_FLAGS, 1, probe) > 0)
                    {
                        md_Declarations.Device_Address_Temp[row, 0] = handle;
                        md_Declarations.Device_Address_Temp[row, 1] = n + 1;
                        md_Declarations.Device_Address_Temp[row, 2] = address;
                        md_Declarations.Device_Address_Temp[row, 3] = n + 1;
                        row++;
                    }
                }
            }
        }

        /// <summary>
        /// Fills CRC_Val with the CRC-8 table of the SMBus packet error code (x^8 + x^2 + x + 1).
        /// </summary>
        public void Fill_CRC()
        {
            for (int i = 0; i <= 255; i++)
            {
                int crc = i;
                for (int b = 0; b < 8; b++)
                {
                    crc = (crc & 0x80) != 0 ? ((crc << 1) ^ 0x07) & 0xFF : (crc << 1) & 0xFF;
                }
                md_Declarations.CRC_Val[i] = crc;
            }
        }

        // The command as sent: one byte, or 0xFE and the low byte for the extended codes.
        private static byte[] CommandBytes(int code)
        {
            return code > 255 ? new byte[] { 0xFE, (byte)(code & 0xFF) } : new byte[] { (byte)code };
        }

        // One transfer over the device's adapter; true when it went through.
        private static bool Transfer(string mode, int id, int code, int count, ref byte[] data)
        {
            if (md_Declarations.Device_Address[id, 1] < SdpIdBase)
            {
                return md_Conversion.Advk_dongle_data(mode, id, code, md_Declarations.Device_Address[id, 2], count, ref data) > 0;
            }

            byte[] reply = data;
            bool ok = md_Conversion.ADI_dongle_data(mode, id, code, md_Declarations.Device_Address[id, 2], count, ref reply) > 0;
            if (mode != "W" && reply != null)
            {
                Array.Copy(reply, data, Math.Min(reply.Length, data.Length));
            }
            return ok;
        }
    }
}
