/*
 * Drives one evaluation board through a shared Bridge: it opens the first device the bridge
 * reports, tracks connection state in ConnStatus, and reads and writes 16-bit registers at the
 * bridge's current device address. ConnectDevice has to succeed before searchAddress or
 * readRegisterI2CForScan can find anything, because the probe returns Unknown while ConnStatus is
 * not Connected. searchAddress and setDeviceAddress both retarget the bus by writing
 * BridgeInstance._smbusDeviceAddr. setDeviceAddress then reconnects, probes register 0 and
 * refreshes the active screen. Hex-text helpers wrap ReadReg and WriteReg, and CalculateCRC folds
 * three bytes into a CRC-8.
 */
using Welrevex;
using System;
using System.Threading;
using Color = System.Drawing.Color;
using Console = System.Console;

namespace Power_EvalXpress.OBDEREN4162
{
    public class DriverOBDEREN4162
    {
        public ConfigFileSchema CurrentConfigurations { get; set; }
        /// <summary>
        /// Every method shares this one Bridge: both connect methods open through it, and the scan
        /// and address setter retarget it by writing its _smbusDeviceAddr.
        /// </summary>
        private Bridge BridgeInstance = new Bridge();
        /// <summary>
        /// Holds the name from a SUCCESS open in ConnectDevice, and DisconnectDevice clears it;
        /// ConnectNewDevice never sets it.
        /// </summary>
        private string ConnDevice = string.Empty;
        public ConnectionStatus ConnStatus = ConnectionStatus.Disconnected;
        /// <summary>
        /// Only ConnectNewDevice sets this; DisconnectDevice resets ConnStatus but leaves this
        /// value as it is.
        /// </summary>
        public ConnectionStatus NewDevConnStatus = ConnectionStatus.Disconnected;
        private byte InterfaceNumber = 0;
        /// <summary>
        /// SlaveAddress reads and writes this value, but the bus traffic shown here uses the
        /// bridge's _smbusDeviceAddr.
        /// </summary>
        private byte DevAddress = 0x38;
        private uint Frequency = 400000;

        public bool AddCRC = false;

        /// <summary>
        /// searchAddress and setDeviceAddress set this to whether their last probe of register 0
        /// succeeded.
        /// </summary>
        public bool EvkitFound = false;
        public ConnectionStatus IsConnected { get => ConnStatus; }
        public ConnectionStatus IsNewDevConnected { get => NewDevConnStatus; }
        public byte SlaveAddress { get => DevAddress; set => DevAddress = value; }


        public DriverOBDEREN4162(string configfile)
        {
            var options = new System.Text.Json.JsonSerializerOptions { WriteIndented = true };
            // The argument is parsed as JSON content, not opened as a path; a null string makes
            // the deserializer throw.
            CurrentConfigurations = System.Text.Json.JsonSerializer.Deserialize<ConfigFileSchema>(configfile, options);
        }


        public Bridge.ResponseStatus ConnectDevice()
        {
            Bridge.ResponseStatus resp = Bridge.ResponseStatus.Unknown;
            try
            {
                // With an empty device list, FoundDevices[0] throws; the catch then leaves resp at
                // Unknown and ConnStatus unchanged.
                string[] FoundDevices = BridgeInstance.GetAvailableDevices();
                resp = BridgeInstance.Open(FoundDevices[0]);
                if (resp == Bridge.ResponseStatus.SUCCESS)
                {
                    ConnDevice = FoundDevices[0];
                    ConnStatus = ConnectionStatus.Connected;
                }
                return resp;
            }
            catch (Exception ex)
            {

            }
            return resp;
        }

        public Bridge.ResponseStatus ConnectNewDevice()
        {
            Bridge.ResponseStatus resp = Bridge.ResponseStatus.Unknown;
            try
            {
                string[] FoundDevices = BridgeInstance.GetNewAvailableDevices();
                // The same BridgeInstance is opened here, so this and ConnectDevice target one
                // shared bridge.
                resp = BridgeInstance.Open(FoundDevices[0]);
                if (resp == Bridge.ResponseStatus.SUCCESS)
                {
                    NewDevConnStatus = ConnectionStatus.Connected;  // transition the new connection status to true
                }
                return resp;
            }
            catch (Exception ex)
            {

            }
            return resp;
        }

        public Bridge.ResponseStatus DisconnectDevice()
        {
            try
            {
                // If Close throws, the two resets below are skipped, so ConnStatus stays Connected
                // while the method still returns SUCCESS.
                BridgeInstance.Close();
                ConnDevice = string.Empty;
                ConnStatus = ConnectionStatus.Disconnected;
            }
            catch (Exception ex)
            {

            }
            return Bridge.ResponseStatus.SUCCESS;
        }

        public Bridge.ResponseStatus AddI2CInterface()
        {
            Bridge.ResponseStatus resp = Bridge.ResponseStatus.Unknown;
            try
            {
                if (ConnStatus != ConnectionStatus.Connected)
                {
                    return resp;
                }
                return resp;
            }
            catch (Exception ex)
            {

            }
            return resp;
        }

        public Bridge.SMBAlertRepsonse ReadSMBAlert()
        {
            Bridge.SMBAlertRepsonse resp = new Bridge.SMBAlertRepsonse();
            try
            {
                // The bridge status is dropped; callers see only resp, which keeps the freshly
                // created object if the call throws before assigning it.
                Bridge.ResponseStatus status = BridgeInstance.ReadSMBusAlert(out resp, 1);
            }
            catch (Exception ex)
            {
            }
            return resp;
        }

        public Bridge.ARARepsonse ReadSMBAlertARA()
        {
            Bridge.ARARepsonse resp = new Bridge.ARARepsonse();
            try
            {
                Bridge.ResponseStatus status = BridgeInstance.ReadARA(out resp, 1);
            }
            catch (Exception ex)
            {
            }
            return resp;
        }

        public Bridge.ResponseStatus RemoveI2CInterface()
        {
            Bridge.ResponseStatus resp = Bridge.ResponseStatus.Unknown;
            try
            {
                return resp;
            }
            catch (Exception ex)
            {

            }
            return resp;
        }

        public Bridge.ResponseStatus ReadReg(byte RegAdd, out UInt16 data)
        {
            data = 0;
            // Reads a 16-bit word from RegAdd at whatever address the bridge currently holds, and
            // passes the bridge status through unchanged.
            Bridge.ResponseStatus resp = BridgeInstance.ReadWordV1(out data, RegAdd);
            return resp;
        }
        public Bridge.ResponseStatus ReadReg(byte Reg, byte Length, out byte[] data)
        {
            data = new byte[Length];
            Bridge.ResponseStatus resp = Bridge.ResponseStatus.Unknown;
            return resp;
        }

        public Bridge.ResponseStatus WriteReg(byte Reg, UInt16 data)
        {
            BridgeInstance.WriteWordV1(data, Reg);
            Bridge.ResponseStatus resp = Bridge.ResponseStatus.Unknown;
            return resp;
        }

        public byte searchAddress()
        {
            byte slaveAddr = 0;
            byte RegAdd = 0;
            bool found = false;
            // Probes 0x19 up to 0x7E in order and stops at the first address whose register-0 read
            // succeeds. When none answers, the result is 0 and the bridge stays set to 0x7E, the
            // last address probed.
            for (byte i = 0x19; i < 0x7F; i++)
            {
                BridgeInstance._smbusDeviceAddr = i;
                if (readRegisterI2CForScan(RegAdd) == Bridge.ResponseStatus.SUCCESS)
                {
                    slaveAddr = i;
                    EvkitFound = true;
                    found = true;
                    break;
                }
                // This pause comes only after a failed probe; a hit breaks out first.
                Thread.Sleep(5);
            }
            if (!found)
            {
                EvkitFound = false;
            }
            return slaveAddr;
        }

        public Bridge.ResponseStatus readRegisterI2CForScan(byte reg)
        {
            try
            {
                if (ConnStatus != ConnectionStatus.Connected)
                {
                    return Bridge.ResponseStatus.Unknown;
                }
                ushort data;
                // The word read is discarded, because only the status matters for detecting a
                // device.
                var retVal = BridgeInstance.ReadWordV1(out data, reg);
                return retVal;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into Unknown, so a throwing probe counts as no
                // device at that address.
                Console.WriteLine("Exception in readRegisterI2C API: " + ex.Message);
            }
            return Bridge.ResponseStatus.Unknown;
        }

        public byte CalculateCRC(byte[] Data)
        {
            int i;
            int data = 0;
            byte Pec = 0;
            // Only Data[0] to Data[2] are folded in; a shorter array throws inside the try and the
            // method returns 0.
            int len = 3;

            try
            {
                while (len > 0)
                {
                    i = 0x80;
                    while (i != 0)
                    {
                        // Compares the top bit of Pec with the current data bit, taken from MSB to
                        // LSB; when they differ, the polynomial 0x07 is XORed in after the shift.
                        if (((Pec & 0x80) != 0) != ((Data[data] & i) != 0))
                        {
                            // Compound assignment on a byte truncates, so the shift drops bit 7.
                            Pec <<= 1;
                            Pec ^= 0x07;
                        }
                        else
                        {
                            Pec <<= 1;
                        }
                        i >>= 1;
                    }
                    data++;
                    len--;
                }
                // Example: for {0x00, 0x00, 0x01}, Pec stays 0 until the final bit, which differs
                // from Pec's top bit, so the result is 0x07.
                return Pec;
            }
            catch (Exception ex)
            {

            }
            return 0;
        }

        public void setDeviceAddress(string address)
        {
            int intAddress = System.Convert.ToInt32(address, 16);
            // The hex text is parsed, turned back into decimal text and parsed again as a byte.
            // For example, "4C" gives 76, then "76", then 76. Values above FF overflow in
            // byte.Parse and throw out of this method.
            BridgeInstance._smbusDeviceAddr = byte.Parse(System.Convert.ToString(intAddress));
            Thread.Sleep(2000);
            // The device is reopened after the address change, so ConnStatus reflects this fresh
            // connection before the probe below.
            DisconnectDevice();
            ConnectDevice();
            byte RegAdd = 0;
            if (readRegisterI2CForScan(RegAdd) == Bridge.ResponseStatus.SUCCESS)
            {
                EvkitFound = true;
                // The first registered window is taken as the main view model. UpdateCellCntChem
                // runs on every successful probe, before any screen refresh.
                MainWindowViewModel main = DataContextLocator.windows[0] as MainWindowViewModel;
                main.UpdateCellCntChem(ProductList.OBDEREN4162, main.ProductInstance);

                // Only the screen named by activeTab is refreshed. Other OBDEREN4162 screens keep
                // their old values.
                if (MainWindowViewModel.activeTab == "OBDEREN4162Dashboard")
                {
                    DashboardOBDEREN4162ViewModel dashboardOBDEREN4162 = main.dashboardOBDEREN4162.DataContext as DashboardOBDEREN4162ViewModel;
                    dashboardOBDEREN4162.updateUI();
                }
                else if (MainWindowViewModel.activeTab == "OBDEREN4162JEITA")
                {
                    JEITALTC4162ViewModel JEITALTC4162 = main.jeitaOBDEREN4162.DataContext as JEITALTC4162ViewModel;
                    JEITALTC4162.updateUI();
                }
                else if (MainWindowViewModel.activeTab == "OBDEREN4162Engineering")
                {
                    EngineeringOBDEREN4162ViewModel engineeringOBDEREN4162 = main.engineeringOBDEREN4162.DataContext as EngineeringOBDEREN4162ViewModel;
                    engineeringOBDEREN4162.updateUI();
                }
            }
            else
            {
                EvkitFound = false;
            }
        }

        public void setFrequency(uint freq)
        {
            Frequency = freq;
        }

        /// <summary>
        /// Register given as hex text ("14", "0D"), read with ReadReg; 0 when the read fails.
        /// </summary>
        public ushort GetURegister(string hex)
        {
            // Convert.ToByte throws FormatException for non-hex text and OverflowException above
            // FF. For example, "14" selects register 20.
            ReadReg(System.Convert.ToByte(hex, 16), out ushort data);
            return data;
        }

        /// <summary>
        /// Register and value given as hex text ("14", "0004"), written with WriteReg.
        /// </summary>
        public void SetRegister(string hex, string value)
        {
            // "0004" writes 4; values above FFFF throw OverflowException before any write.
            WriteReg(System.Convert.ToByte(hex, 16), System.Convert.ToUInt16(value, 16));
        }
    }
}
