using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Text.RegularExpressions;

// This namespace is a C# wrapper for WelrevexSDK bridge files that can be used to communicate with the Bridge Application.
namespace Welrevex
{
	/// <summary>
	/// Every command frame is [length, command, payload...], where length counts the bytes after
	/// itself. Every reply is [length, status, command, payload...], so the reply payload starts at
	/// index 3 and is length - 2 bytes long.
	/// </summary>
	public class Bridge
	{
		/// VersionNumberMajor and VersionNumberMinor are 
		//used to check the version in SerialSettings command
	    private const uint VersionNumberMajor = 1;
	    /// <summary>
	    /// Open requires the firmware's major and minor numbers to equal these exactly. A higher
	    /// firmware number asks to update the library and a lower one asks to update the firmware;
	    /// the build number is never compared.
	    /// </summary>
	    private const uint VersionNumberMinor = 1;
	    /// <summary>
	    /// Only reported by GetBuildVersion; it takes no part in the firmware compatibility check.
	    /// </summary>
	    private const string BuildVersion = "0.1.59";

	    /// <summary>
	    /// A shift of 4 matches the Pin encoding, where the port sits in the upper nibble: P3_2 =
	    /// (3 &lt;&lt; 4) + 2 = 50.
	    /// </summary>
	    private const int PortShift = 4;

		/// If the configuration port is used in Ascii mode before open command(default mode is ascii.), the host program should compare the return value with respESWITCH message with the contents of SWITCH2BINARY_MESSAGE.
	    private const string SWITCH2BINARY_MESSAGE = "!/_switchtobinary_switchtobinary_\n";

		/// m_ReceiveBuffer is used to store all incoming characters from the serial port.
	    private BlockingCollection<byte> _receiveBuffer;

	    /// <summary>
	    /// Header bytes counted by a reply's length byte (status and command). Frames whose length
	    /// byte is below this are dropped while receiving, and payload length is always the length
	    /// byte minus this; example: length byte 6 means 4 payload bytes at indexes 3 to 6.
	    /// </summary>
	    private int _minPackageLength;

	    /// <summary>
	    /// Frame width given to a Spi interface added by the pin-less AddInterface when it has no
	    /// entry yet.
	    /// </summary>
	    private byte _defaultSpiBits;

		private IUSBAdapter _adapter;

		/// <summary>
		/// Maps an SPI interface number to its frame width in bits. SpiWrite and Spi3WireWriteRead
		/// look it up to decide how many bytes each word takes, so the interface needs an entry
		/// from AddInterface or SpiFormat before those calls.
		/// </summary>
		private Dictionary<byte, byte> _spiDictionary;

		/// <summary>
		/// Static, so every Bridge instance shares this one transaction lock. It is only used
		/// through lock, which takes the object's monitor; the Mutex wait handle itself is never
		/// acquired.
		/// </summary>
		private static Mutex _transactionMutex = new Mutex();


		#region Exceptions
		/// <summary>
		/// VersionMismatchException occurs when the minor or major versions of API and the firmware are not compatible with each other.
		/// </summary>
		public class VersionMismatchException : Exception
		{
			/// <summary>
			/// Constructor for VersionMismatchException
			/// </summary>
			/// <param name="message">Error message associated with the exception</param>
            public VersionMismatchException(string message) : base(message) { }
            
			/// <summary>
			/// Constructor for VersionMismatchException which provides serialized object data about the exception
			/// </summary>
			/// <param name="info">Serialization info</param>
			/// <param name="context">Streaming context</param>
            protected VersionMismatchException(
                SerializationInfo info,
                StreamingContext context)
                : base(info, context) { }
        }
		#endregion

        /// <summary>
        /// Constructor for Bridge
        /// </summary>
		public Bridge()
		{
		    // Bytes from the adapter's DataReceived events queue here in arrival order until a
		    // receive path takes them.
		    this._receiveBuffer = new BlockingCollection<byte>();
		    this._minPackageLength = 2;
		    this._defaultSpiBits = 8;
			this._spiDictionary = new Dictionary<byte, byte>();
		}

        #region Comm Functions And Event Handlers

        /// <summary>
        /// Scans every device under HKLM\SYSTEM\CurrentControlSet\Enum for an instance key matching
        /// VID_&lt;vendorId&gt;?PID_&lt;productId&gt;, ignoring case, and collects each instance's
        /// Device Parameters\PortName. The '.' in the pattern matches any one character, such as
        /// the '&amp;' in VID_xxxx&amp;PID_yyyy, and only the start is anchored, so keys with
        /// trailing suffixes match too.
        /// </summary>
        private List<string> GetPortByVPid(string vendorId, string productId)
        {
            Regex re = new Regex(
                string.Format("^VID_{0}.PID_{1}", vendorId, productId),
                RegexOptions.IgnoreCase
            );
            List<string> retList = new List<string>();
            RegistryKey rk1 = Registry.LocalMachine;
            RegistryKey rk2 = rk1.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum");
            foreach (var item in rk2.GetSubKeyNames())
            {
                RegistryKey rk3 = rk2.OpenSubKey(item);
                foreach (var item2 in rk3.GetSubKeyNames())
                {
                    if (re.Match(item2).Success)
                    {
                        RegistryKey rk4 = rk3.OpenSubKey(item2);
                        foreach (var item3 in rk4.GetSubKeyNames())
                        {
                            RegistryKey rk5 =
                                rk4.OpenSubKey(item3).OpenSubKey("Device Parameters");
                            // RegistryKey.GetValue returns null when PortName is absent, so the
                            // list can hold null entries.
                            retList.Add((string)rk5.GetValue("PortName"));
                        }
                    }
                }
            }
            // Empty when no key matches.
            return retList;
        }

        /// <summary>
        /// Sends a message to a specified port without waiting for a response.
        /// </summary>
        /// <param name="sentMessage">Byte array that contains the message for the serial port.</param>
        /// <parameter name="sentMessageLength">Length of the sent message.</parameter>
        /// <remarks>
        /// sentMessageLength is the length of the byte array, sentMessage.
        /// For example it is two for {config, 2}, three for {config, 3, 1}.
        /// Method checks the COM port for errors and SendMessage prints this error to the console by catching the exception if any exists.
        /// If an exception happens, it returns false; otherwise it returns true.
        /// </remarks>
        private bool SendMessage(byte[] sentMessage, int sentMessageLength)
        {
            try
            {
                // Writes the first sentMessageLength bytes; every caller passes the full array
                // length.
                this._adapter.Write(sentMessage, 0, sentMessageLength);
                return true;
            }
            catch (Exception e)
            {
                // A failed write is reported only through the false return; the exception goes to
                // the console and is not rethrown.
                Console.WriteLine("{0} Exception caught.", e);
                return false;
            }
        }

		/// <summary>
		/// Appends the bytes in the order given. BlockingCollection defaults to a FIFO queue, so
		/// frames are rebuilt in wire order. A null array throws from the List constructor.
		/// </summary>
		private void PortDataReceived(byte[] data)
        {
            new List<byte>(data).ForEach(this._receiveBuffer.Add);
        }

		/// <summary>
		/// Reads one byte data from serial port within a timeout value.
		/// </summary>
		/// <param name="timeoutMs">The time value that the host waits for the bridge to send a response.</param>
		/// <returns>The byte array containing the full incoming message.</returns>
		/// <remarks>
		/// If the function does not recieve a full incoming message, it catches the exception and null is returned.
		/// The second parameter of the function is a flag that shows whether the message is ascii or binary. The default is binary.
		/// </remarks>
		private byte[] ReceiveMessage(ref uint timeoutMs, bool isBinaryMode = true)
		{
			// timeoutMs is the budget for the whole message, not for each byte. It is passed by
			// ref so the caller gets back what remains; Open relies on this to share one second
			// across two reads.
			List<byte> messageReceived = new List<byte>();
			Stopwatch timer = new Stopwatch();

			while (timeoutMs > 0)
			{
				timer.Reset();
				timer.Start();
				byte message;
				// Waits at most the remaining budget for the next byte.
				bool isHaveMessage = this._receiveBuffer.TryTake(out message, (int) timeoutMs);

				// Only the measured wait is subtracted, so bytes already queued cost nothing. Once
				// the budget reaches zero the loop ends and null is returned.
				if (timeoutMs < timer.ElapsedMilliseconds)
				{
					timeoutMs = 0;
				}
				else
				{
					timeoutMs -= (uint) timer.ElapsedMilliseconds;

					if (!isHaveMessage) continue;

					if (!isBinaryMode)
					{
						// ASCII mode: CR and LF are skipped until some text has arrived, so blank
						// lines cannot end the message.
						if (message != 13 && message != 10)
						{
							messageReceived.Add(message);
						}

						// The first CR or LF after text ends the message and is kept as its last
						// byte; example: "OK\r\n" returns the three bytes O, K, CR.
						if ((message == 13 || message == 10) && messageReceived.Count > 0)
						{
							messageReceived.Add(message);
							return messageReceived.ToArray();
						}
					}
					else
					{
						messageReceived.Add(message);
						if (messageReceived.Count > 0)
						{
							// Binary mode: the first byte is the count of bytes that follow it.
							byte packageLength = messageReceived[0];
							// A first byte of 0 or 1 cannot start a reply, so it is dropped and
							// the next byte is tried as the length; this skips stray bytes before
							// a frame.
							if (packageLength < this._minPackageLength)
							{
								messageReceived.Clear();
							}
							else if (messageReceived.Count == packageLength + 1)
							{
								// A frame is complete at length + 1 bytes; example: a length byte
								// of 5 needs 6 bytes in all.
								return messageReceived.ToArray();
							}
						}
					}
				}
			}

			// Reached only when the budget is spent; any partial frame is discarded.
			return null;
		}

		/// <summary>
		/// Turns one raw frame into a GenericResponse: Timeout with null data if no full frame
		/// arrived, otherwise the status byte from index 1 and the whole frame, header included, as
		/// Data.
		/// </summary>
		private GenericResponse ReceiveMessageBinary(ref uint timeoutMs)
		{
		    byte[] incomingData = this.ReceiveMessage(ref timeoutMs);
		    if (incomingData == null)
		    {
		        var response = new GenericResponse(ResponseStatus.Timeout, null);
		        return response;
		    }
		    // ReceiveMessage returns exactly length + 1 bytes, so this copy has the same content
		    // as incomingData.
		    int fixedLenInBytes = incomingData[0] + 1;
		    byte[] trimmed = new byte[fixedLenInBytes];
		    Array.ConstrainedCopy(incomingData, 0, trimmed, 0, fixedLenInBytes);

		    // Only checks that index 2 is some defined command code, not that it matches the
		    // command just sent.
		    bool isValidCommand = Enum.IsDefined(typeof(ProtocolCommands), (int) incomingData[2]);

		    // The status byte converts as 0 to 255, so none of the negative ResponseStatus values
		    // can come from this cast; any nonzero byte becomes an undeclared status value.
		    if (isValidCommand)
		    {
		        // NOTE: ResponseStatus is the same as MESSAGE_RESPONSE
		        var response = new GenericResponse((ResponseStatus) incomingData[1], trimmed);
		        return response;
		    }
		    else
		    {
		        // An unknown command code replaces whatever status byte the frame carried.
		        var response = new GenericResponse(ResponseStatus.FunctionIdUnidentified, trimmed);
		        return response;
		    }
		}

        /// <summary>
        /// Sends a message to a specified port and waits for a response.
        /// </summary>
        /// <param name="sentMessage">Byte array that contains the message for the serial port.</param>
        /// <param name="sentMessageLength">Length of the sent message.</param>
        /// <param name="timeoutMs">The time value that the host waits for the bridge to send a response.</param>
        /// <returns>An instance of GenericResponse</returns>
        /// <remarks>
        /// Locks based on transaction mutex.
        /// </remarks>
        private GenericResponse SendAndReceiveMessage(
            byte[] sentMessage,
            int sentMessageLength,
            uint timeoutMs = 100
        ) {
			// Check if the port is open and initialized
			if (this._adapter == null || !this._adapter.IsOpen) {
                // Checked before the lock, so an unopened bridge returns at once without waiting
                // on another transaction.
                return new GenericResponse(ResponseStatus.ComPortUnavailable, null);
            }
			// Lock the function to prevent any other function to call serial port while this one working.
			lock (_transactionMutex)
			{
			    // Clear buffer
    			while (this._receiveBuffer.TryTake(out var b, 0)) { }

                // Send message
                if (!this.SendMessage(sentMessage, sentMessageLength)) {
                    // No reply is read when the write fails.
                    return new GenericResponse(ResponseStatus.ComPortUnavailable, null);
                }

    			// Listen the incomig data on the COM port and de serialize it.
                uint ms = timeoutMs;
    			// ms is a copy, so the caller's value is left as it is; callers that pass no
    			// timeout get 100 ms in total for the reply. The drain before the send keeps late
    			// bytes of an earlier timed-out exchange from being parsed as this reply.
    			var response = this.ReceiveMessageBinary(ref ms);
    			return response;
            }
		}
        #endregion

        #region Misc Functions
        /// <summary>
        /// Returns the bridge library version
        /// </summary>
        public string GetBuildVersion()
        {
            return BuildVersion;
        }
		#endregion

		/// <summary>
		/// Checks the transaction of the module.
		/// </summary>
		/// <remarks>
		/// Waits for the mutex.
		/// </remarks>
		public void waitCurrentTransactionToFinish()
		{
			// Takes and releases the shared lock at once, so it returns after any transaction in
			// progress on any Bridge instance has finished. Another transaction can start right
			// after it returns.
			lock (_transactionMutex){}
		}

		#region Serial Settings Functions

		/// <summary>
		/// Lists available devices on the serial port.
		/// </summary>
		/// <returns>List of open devices.</returns>
		/// <remarks>
		/// This function retrieves the serial port registery key by the vendor id and product id.
		/// The return value is the list of COMM Ports that are open.
		/// </remarks>
		/// <summary>
		/// CDC ports of the newer board generation (CDCAdapter.GetNewAvailableDevices).
		/// </summary>
		public String[] GetNewAvailableDevices()
		{
		    return new CDCAdapter().GetNewAvailableDevices();
		}

		public String[] GetAvailableDevices()
		{
		    // CDC names come first, then HID names. Open tells the two kinds apart only by a COM
		    // prefix.
		    List<string> r = new List<string>();

		    var cdcAdapter = new CDCAdapter();
		    foreach (string i in cdcAdapter.GetAvailableDevices())
		    {
		        r.Add(i);
		    }

		    var hidAdapter = new HIDAdapter();
		    foreach (string i in hidAdapter.GetAvailableDevices())
            {
                r.Add(i);
            }

            return r.ToArray();
		}

		/// <summary>
		/// Picks the adapter by name, opens it, switches the firmware from ASCII to binary framing,
		/// then checks the firmware version. A null portName throws at StartsWith before any
		/// adapter is created. A VersionMismatchException leaves the adapter open.
		/// </summary>
		public ResponseStatus Open(String portName)
		{
		    // Any name starting with COM goes to the CDC adapter. The test is case-sensitive, so
		    // every other name goes to HID.
		    if (portName.StartsWith("COM"))
		    {
                this._adapter = new CDCAdapter();
            }
            else
		    {
		        this._adapter = new HIDAdapter();
            }
			if (this._adapter == null || !this._adapter.IsOpen)
			{
			    // Subscribing before Open means bytes delivered right after opening are queued,
			    // not lost.
			    this._adapter.DataReceived += PortDataReceived;
                try
                {
                    this._adapter.Open(portName);
                }
                catch
                {
                    // Any exception from Open is reported as ComPortUnavailable; the handler
                    // subscribed above stays attached.
                    return ResponseStatus.ComPortUnavailable;
                }

                if (!this._adapter.IsOpen)
				{
					return ResponseStatus.ComPortUnavailable;
				}

				// The handshake runs under the transaction lock so no other command can interleave
				// with it.
				lock (_transactionMutex)
				{
				    // Without draining, bytes left from an earlier session would be read as the
				    // switch reply.
				    byte b;
				    // Clean old bytes
				    while (this._receiveBuffer.TryTake(out b, 0)) { }

				    // we will switch to Binary mode by default
					byte[] switchToBinary = System.Text.Encoding.ASCII.GetBytes(SWITCH2BINARY_MESSAGE);
					// The switch request is plain ASCII text. A failed write skips the handshake,
					// but GetPlatformInfo below still runs.
					if (this.SendMessage(switchToBinary, switchToBinary.Length))
					{
						// Since we are asking switch to binary mode, never expect a binary return message.
						// Receive the switch confirmation message as Ascii.
						uint tOut = 1000;
						// Expects one text line within one second; tOut keeps what is left of that
						// second for the binary frame that follows.
						byte[] receivedMessage = this.ReceiveMessage(ref tOut, false);
						// The binary frame after the text line is read and discarded. If no text
						// line arrives, that read is skipped.
						if (receivedMessage != null)
						{
							// Receive overmind's response to SerialSettings command.
							// This response is designed to be Binary as all other responses
							this.ReceiveMessageBinary(ref tOut);
						}
					}
				}
			}

			// Runs even if the handshake failed or timed out; its status is what Open returns.
			var serialSettingsResponse = GetPlatformInfo();
			// Versions are compared only on success. A successful reply with no payload or
			// unparsable text gives version 0.0.0, which fails the major check below and asks for
			// a firmware update.
			if (serialSettingsResponse.Status == ResponseStatus.SuccessfulResponse)
			{
				// Example: firmware 2.0 against library 1.1 throws here. Firmware 1.1 with any
				// build number passes all four checks.
				if (serialSettingsResponse.Info.VersionNumberMajor > VersionNumberMajor)
				{
					throw new VersionMismatchException("Major version mismatch, update the dll!");
				}
				else if (serialSettingsResponse.Info.VersionNumberMajor < VersionNumberMajor)
				{
					throw new VersionMismatchException("Major version mismatch, update the device firmware!");
				}
				else if (serialSettingsResponse.Info.VersionNumberMinor > VersionNumberMinor)
				{
					throw new VersionMismatchException("Minor version mismatch, update the dll!");
				}
				else if (serialSettingsResponse.Info.VersionNumberMinor < VersionNumberMinor)
				{
					throw new VersionMismatchException("Minor version mismatch, update the device firmware!");
				}
			}

			return serialSettingsResponse.Status;
		}

		/// <summary>
		/// Lists COM ports and opens communication. This command has to be the first command given to the programmer otherwise none of the functions will work as expected.
		/// </summary>
		/// <param name="portName">Port name of the evaluation kit is the port name in device manager or Linux/OSx.</param>
		/// <returns>
		/// SUCCESSFUL_RESPONSE: Device information contains name and version of device.
		/// COM_PORT_UNAVAILABLE: Multiple returns, one for a failure to open port and another for failure to negotiate with port.
		/// TIMEOUT: An error while communicating with the port.
		/// </returns>
		public ResponseStatus SerialSettings(String portName)
		{
			// Delegates entirely to Open, including its version exceptions.
			return this.Open(portName);
		}

		#endregion

		#region Interface Command Functions

		/// <summary>
		/// Adds an interface to the bridge. If the interface already exist, changes the pin map.
		/// </summary>
		/// <param name="interfaceType">The type of the interface being added.</param>
		/// <param name="interfaceNo">The number of the interface being added.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success or INTERFACE_IN_USE for bad pin assignment.</returns>
		public ResponseStatus AddInterface(InterfaceType interfaceType, byte interfaceNo)
		{
			byte fwInterfaceType = (byte) interfaceType;

			// The length byte 3 counts command, type and number.
			byte[] commandAddInterface = { 3, (byte) ProtocolCommands.AddInterface, fwInterfaceType, interfaceNo };
			GenericResponse response = this.SendAndReceiveMessage(commandAddInterface, commandAddInterface.Length);

			// Only Spi gets a width entry here, using _defaultSpiBits. An existing entry is kept,
			// so a width set by SpiFormat survives re-adding; ThreeWireSpi gets no entry from this
			// overload.
			if (response.Status == ResponseStatus.SuccessfulResponse && interfaceType == InterfaceType.Spi && !this._spiDictionary.ContainsKey(interfaceNo))
			{
				this._spiDictionary.Add(interfaceNo, this._defaultSpiBits);
			}

			return response.Status;
		}

		/// <summary>
		/// Adds an interface to the bridge.
		/// </summary>
		/// <param name="interfaceType">The type of the interface being added.</param>
		/// <param name="interfaceNo">The interface number being added.</param>
		/// <param name="pinMap">The desired pinMap for the interface. See remarks below.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		/// <remarks>
		/// The pin map according to the interface is a sequence of pins given within a fixed order. For example, let's say we wanted to map SPI
		/// Peripheral to UPort with this SPI Peripheral's SCLK to Pin0-2, MOSI to Pin1-2, MISO to Pin2-2 and SS to Pin3-2. In this case we will
		/// call AddInterface(INTERFACE_SPI, interface_no, P0_2, P1_2, P2_2, P3_2).
		/// </remarks>
		public ResponseStatus AddInterface(InterfaceType interfaceType, byte interfaceNo, params Pin[] pinMap)
		{
			byte fwInterfaceType = (byte) interfaceType;
			// Length counts command, type, number and one byte per pin. Example: four pins give a
			// length byte of 7 in an 8-byte frame. More than 252 pins wrap this byte.
			byte packageLength = (byte) (pinMap.Length + 3);
			byte[] commandAddInterface = new byte[pinMap.Length + 4];

			commandAddInterface[0] = packageLength;
			commandAddInterface[1] = (byte) ProtocolCommands.AddInterface;
			commandAddInterface[2] = fwInterfaceType;
			commandAddInterface[3] = interfaceNo;

			for (var i = 0; i < pinMap.Length; i++)
			{
				// Each Pin goes out as one byte; every Pin value is at most 255.
				commandAddInterface[i + 4] = (byte) pinMap[i];
			}

			GenericResponse response = this.SendAndReceiveMessage(commandAddInterface, commandAddInterface.Length);

			if (response.Status == ResponseStatus.SuccessfulResponse)
			{
				// This overload records both Spi and ThreeWireSpi with a width of 8, again keeping
				// an existing entry.
				if ((interfaceType == InterfaceType.Spi || interfaceType == InterfaceType.ThreeWireSpi)
				    && !this._spiDictionary.ContainsKey(interfaceNo))
				{
					this._spiDictionary.Add(interfaceNo, 8);
				}
			}
			return response.Status;
		}

		/// <summary>
		/// Represents all interfaces on the bridge.
		/// </summary>
		public struct Interface
		{
			/// <summary>
			/// Constructor for the Interface type.
			/// </summary>
			/// <param name="type">Type of the interface.</param>
			/// <param name="no">Number of the interface.</param>
			/// <param name="pinMap">Pin mapping of the interface.</param>
			public Interface(InterfaceType type, int no, Pin[] pinMap)
			{
				this.Type = type;
				this.No = no;
				this.PinMap = pinMap;
			}

			#region Members
			/// <summary>
			/// Type of the interface.
			/// </summary>
			public InterfaceType Type;
			/// <summary>
			/// Number of the interface.
			/// </summary>
			public int No;
			/// <summary>
			/// Port and pin mapping. See interface definition for specifics.
			/// </summary>
			public Pin[] PinMap;
			#endregion
		}

		/// <summary>
		/// Provides the current pin mapping for each of the interfaces.
		/// </summary>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success, COM_PORT_UNAVAILABLE for bad port.</returns>
		public PlatformInfoResponse GetPlatformInfo()
		{
			byte[] commandGetPlatformInfo = { 1, (byte) ProtocolCommands.GetPlatformInfo };

			var response = this.SendAndReceiveMessage(commandGetPlatformInfo, commandGetPlatformInfo.Length);

			PlatformInfo info;

			if (response.Status != ResponseStatus.SuccessfulResponse)
			{
				var s = "";
				// Statuses not listed, such as ComPortUnavailable or Overflow, leave the name
				// empty.
				switch (response.Status)
				{
					case ResponseStatus.FunctionIdUnidentified:
						s = "FunctionIDUnidentified";
						break;
					case ResponseStatus.NullResponse:
						s = "NullResponse";
						break;
					case ResponseStatus.Timeout:
						s = "Timeout";
						break;
					case ResponseStatus.FunctionIdUnmatched:
						s = "FunctionIDUnmatched";
						break;
				}
				// The numeric status fills all three version fields; example: Timeout shows as
				// "Timeout -2.-2.-2" through ToString.
				info = new PlatformInfo(s, (int)response.Status, (int)response.Status, (int)response.Status);
			}
			else if (response.Data[0] > this._minPackageLength)
			{
				byte[] incomingData = response.Data;
				// The payload is length - 2 bytes from index 3; example: a length byte of 14 gives
				// 12 payload bytes at indexes 3 to 14.
				byte[] trimmed = new byte[response.Data[0] - this._minPackageLength];
				Array.ConstrainedCopy(incomingData, 3, trimmed, 0, (response.Data[0] - this._minPackageLength));

				try
				{
                    // The payload is read as UTF-8 text: name, newline, then major.minor.build.
                    // Example: "Board\n1.1.7" gives Name "Board" and 1, 1, 7. Lines after the
                    // second are ignored.
                    string[] dataString = Encoding.UTF8.GetString(trimmed, 0, trimmed.Length).Split('\n');
                    string[] versionNumbers = dataString[1].Split('.');
                    info = new PlatformInfo(
                        dataString[0],
                        int.Parse(versionNumbers[0]),
                        int.Parse(versionNumbers[1]),
                        int.Parse(versionNumbers[2])
                    );
				}
				catch
				{
                    // A missing line, a missing version part or a non-numeric part lands here.
                    // With a successful status this gives 0.0.0, which Open rejects as a major
                    // mismatch.
                    info = new PlatformInfo("", (int)response.Status, (int)response.Status, (int)response.Status);
                }
			}
			else
			{
				// A successful reply with no payload also gives 0.0.0.
				info = new PlatformInfo("", (int)response.Status, (int)response.Status, (int)response.Status);
			}

			return new PlatformInfoResponse(response.Status, info);
		}

        /// <summary>
        /// Provides the unique device ID of the microcontroller
		/// </summary>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success, COM_PORT_UNAVAILABLE for bad port, ID Returned as a byte array, one per subsequent index of the array.</returns>
        public UniqueIDResponse GetUniqueID()
        {
            byte[] commandGetUniqueID = { 1, (byte) ProtocolCommands.GetUniqueID };

            GenericResponse response = this.SendAndReceiveMessage(commandGetUniqueID, commandGetUniqueID.Length);
            byte[] uniqueIdString = new Byte[16];
            if (response.Status == ResponseStatus.SuccessfulResponse)
            {
                // Takes 16 bytes from index 3. The reply must carry at least 16 payload bytes
                // (length byte 18 or more), or Array.Copy throws ArgumentException.
                Array.Copy(response.Data, 3, uniqueIdString, 0, 16);
            }
            else
            {
                // ID is null for any status other than success.
                uniqueIdString = null;
            }

            return new UniqueIDResponse(response.Status, uniqueIdString);
        }

        /// <summary>
        /// Switches Binary mode communication to Ascii mode communication.
		/// </summary>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public ResponseStatus SwitchToAsciiMode()
        {
            byte[] commandSwitchToAsciiMode = { 1, (byte) ProtocolCommands.SwitchToAsciiMode };

			return this.SendAndReceiveMessage(commandSwitchToAsciiMode, commandSwitchToAsciiMode.Length).Status;
        }

        /// <summary>
        /// Removes the given interface.
        /// </summary>
        /// <param name="interfaceType">Type of the interface that will be removed.</param>
        /// <param name="interfaceNo">Number of the interface that will be removed.</param>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public ResponseStatus RemoveInterface(InterfaceType interfaceType, byte interfaceNo)
        {
            byte fwInterfaceType = (byte) interfaceType;

			byte[] commandRemoveInterface = { 3, (byte) ProtocolCommands.RemoveInterface, fwInterfaceType, interfaceNo };
            GenericResponse response = this.SendAndReceiveMessage(commandRemoveInterface, commandRemoveInterface.Length);

            // Only a Spi entry leaves the width map here; a ThreeWireSpi entry stays until
            // RemoveAllInterfaces succeeds.
            if (response.Status == ResponseStatus.SuccessfulResponse && interfaceType == InterfaceType.Spi)
            {
                this._spiDictionary.Remove(interfaceNo);
            }
			return response.Status;
		}

        /// <summary>
        /// Removes all the interfaces.
        /// </summary>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public ResponseStatus RemoveAllInterfaces()
        {
			byte[] commandRemoveAllInterfaces = { 1, (byte) ProtocolCommands.RemoveAllInterfaces };
            GenericResponse response = this.SendAndReceiveMessage(commandRemoveAllInterfaces, commandRemoveAllInterfaces.Length);

            if (response.Status == ResponseStatus.SuccessfulResponse)
            {
                // The width map is cleared only when the device confirms, so it stays in step with
                // the board.
                this._spiDictionary.Clear();
            }

            return response.Status;
		}

        /// <summary>
        /// Identifies the current interfaces and their properties.
        /// </summary>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public ListInterfaceResponse ListInterfaces()
        {
			byte[] commandListInterfaces = { 1, (byte) ProtocolCommands.ListInterfaces };

			var response = this.SendAndReceiveMessage(commandListInterfaces, commandListInterfaces.Length);

			Interface[] interfaces = null;
            // Data is null on timeout or port failure, and Interfaces then stays null.
            if (response.Data != null)
            {
                var resultLen = response.Data[0];
                // A length byte of exactly 2 gives an empty array rather than null.
                if (response.Status == ResponseStatus.SuccessfulResponse && resultLen >= this._minPackageLength)
                {
                    // Each record is 11 bytes, and integer division drops a trailing partial
                    // record. Example: a length byte of 24 gives (24 - 2) / 11 = 2 records, at
                    // indexes 3 and 14.
                    interfaces = new Interface[(response.Data[0] - this._minPackageLength) / 11];
                    // Starts at index 3, the first payload byte. The first byte of each record is
                    // not read.
                    int index = this._minPackageLength + 1;
                    for (var i = 0; i < interfaces.Length; i++)
                    {
                        // Record layout: +1 type, +2 number, +3 to +10 eight Pin bytes.
                        var interfaceType = (InterfaceType) response.Data[index + 1];
                        var interfaceNo =
                            response.Data[index + 2];
                        Pin[] pinMap = new Pin[8];
                        for (var j = 0; j < 8; j++)
                        {
                            pinMap[j] = (Pin) response.Data[index + 3 + j];
                        }
                        interfaces[i] = new Interface(interfaceType, interfaceNo, pinMap);
                        index += 11;
                    }
                }
            }

            return new ListInterfaceResponse(response.Status, interfaces);
		}

        /// <summary>
        /// Saves the interfaces as default interfaces.
        /// </summary>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public ResponseStatus SaveConfiguration()
        {
			byte[] commandSaveConfiguration = { 1, (byte)ProtocolCommands.SaveConfiguration };

			return this.SendAndReceiveMessage(commandSaveConfiguration, commandSaveConfiguration.Length).Status;
		}

        /// <summary>
        /// Removes all the interfaces to default.
        /// </summary>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public ResponseStatus RemoveConfiguration()
        {
			byte[] commandRemoveConfiguration = { 1, (byte) ProtocolCommands.RemoveConfiguration };

			return this.SendAndReceiveMessage(commandRemoveConfiguration, commandRemoveConfiguration.Length).Status;
        }

		#endregion

		#region SPI Functions
		/// <summary>
		/// Configures the mode of the selecteinterface.
		/// </summary>
		/// <param name="interfaceNo">Number of the SPI interface.</param>
		/// <param name="bits">Number of bits in each frame.</param>
		/// <param name="spiMode">A combination of cpol and cpha.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		/// <remarks>
		///	Mode 0 where cpol = 0 and cpha = 0 is the first mode and called as SPI_MODE_0.
		///	Mode 1 where cpol = 0 and cpha = 1 is the second mode and called as SPI_MODE_1.
		///	Mode 2 where cpol = 1 and cpha = 0 is the third mode and called as SPI_MODE_2.
		///	Mode 3 where cpol = 1 and cpha = 1 is the fourth mode and called as SPI_MODE_3.
		/// </remarks>
		public ResponseStatus SpiFormat(byte interfaceNo, byte bits, byte spiMode)
		{
			// The length byte 4 counts command, interface, bits and mode.
			byte[] commandFormat = { 4, (byte) ProtocolCommands.SpiFormat, interfaceNo, bits, spiMode };

			var response = this.SendAndReceiveMessage(commandFormat, commandFormat.Length);

			if (response.Status == ResponseStatus.SuccessfulResponse)
			{
				// Only a confirmed format updates the width. The indexer also creates a missing
				// entry, so SpiFormat alone is enough before SpiWrite.
				this._spiDictionary[interfaceNo] = bits;
			}
			return response.Status;
		}

		/// <summary>
		/// Configures the SPI frequency. SPI interface has to be added first.
		/// </summary>
		/// <param name="interfaceNo">Number of the SPI interface.</param>
		/// <param name="frequencyHz">Frequency of the SPI interface.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		/// <remarks>
		/// The valid frequency range is [93Hz, 12MHz]. Digits(Decimal Data Type) above the range is not allowed.
		/// </remarks>
		public ResponseStatus SpiFrequency(byte interfaceNo, uint frequencyHz)
		{
			// Sent as four little-endian bytes on any host; example: 1000000 Hz is 0x000F4240,
			// sent as 40 42 0F 00.
			var frequencyBytes = BitConverter.GetBytes(frequencyHz);
			if (!BitConverter.IsLittleEndian)
				Array.Reverse(frequencyBytes);

		    byte[] commandFrequency =
		    {
		        6, (byte) ProtocolCommands.SpiFrequency, interfaceNo, frequencyBytes[0], frequencyBytes[1],
		        frequencyBytes[2], frequencyBytes[3]
		    };

		    var response = this.SendAndReceiveMessage(commandFrequency, commandFrequency.Length);
			return response.Status;
		}

		/// <summary>
		/// Sends data through the SPI interface.
		/// </summary>
		/// <param name="interfaceNo">Number of the SPI interface.</param>
		/// <param name="value">Data array that will be sent to SPI slave.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public SpiResponse SpiWrite(byte interfaceNo, uint[] value)
		{
			int j = 0;
			// Throws KeyNotFoundException if the interface has no width entry from AddInterface or
			// SpiFormat.
			var bits = this._spiDictionary[interfaceNo];
			byte[] byteVal;

			if(bits > 16)
			{
				// Widths above 16 bits send each word as four little-endian bytes.
				byteVal = new byte[value.Length * 4];
				for (var i = 0; i < value.Length; i++)
				{
					byte[] buff = BitConverter.GetBytes(value[i]);
					if (!BitConverter.IsLittleEndian)
						Array.Reverse(buff);
					byteVal[j++] = buff[0];
					byteVal[j++] = buff[1];
					byteVal[j++] = buff[2];
					byteVal[j++] = buff[3];
				}
			}
			else if(bits > 8 && bits <= 16)
			{
				// Widths from 9 to 16 bits send the low two bytes of each word, and higher bits
				// are dropped; example: 0x12345 at 12 bits goes out as 45 23.
				byteVal = new byte[value.Length * 2];
				for (var i = 0; i < value.Length; i++)
				{
					byte[] buff = BitConverter.GetBytes(value[i]);
					if (!BitConverter.IsLittleEndian)
						Array.Reverse(buff);
					byteVal[j++] = buff[0];
					byteVal[j++] = buff[1];
				}
			}
			else
			{
				// Widths of 8 or less, including 0, send only the low byte of each word.
				byteVal = new byte[value.Length];
				for (var i = 0; i < value.Length; i++)
				{
					byte[] buff = BitConverter.GetBytes(value[i]);
					if (!BitConverter.IsLittleEndian)
						Array.Reverse(buff);
					byteVal[j++] = buff[0];
				}
			}

            // Length counts command, interface and payload, and a payload above 253 bytes wraps
            // it. Example: three 16-bit words give 6 payload bytes and a length byte of 8.
            var len = (byte)(byteVal.Length + 2);
		    byte[] commandSend = {len, (byte) ProtocolCommands.SpiWrite, interfaceNo};

            byte[] combined = new byte[byteVal.Length + commandSend.Length];
            commandSend.CopyTo(combined, 0);
            byteVal.CopyTo(combined, commandSend.Length);

			uint[] retVal = null;
			var response = this.SendAndReceiveMessage(combined, combined.Length);
			// Reply words are unpacked with the same width used to send.
			if (response.Status == ResponseStatus.SuccessfulResponse && response.Data[0] > this._minPackageLength)
			{
				int retValInd = 0;
				// Number of reply payload bytes, which start at index 3.
				int responseLength = response.Data[0] - this._minPackageLength;

				if(bits > 16)
				{
					retVal = new uint[responseLength / 4];
					for (var i = 0; i < responseLength; i += 4)
					{
						// Each word is rebuilt from four consecutive payload bytes with
						// BitConverter.ToUInt32.
						byte[] buff = { response.Data[i + 3], response.Data[i + 4], response.Data[i + 5], response.Data[i + 6] };
						retVal[retValInd] = BitConverter.ToUInt32(buff, 0);
						retValInd++;
					}
				}
				else if(bits > 8 && bits <= 16)
				{
					retVal = new uint[responseLength / 2];
					for (var i = 0; i < responseLength; i += 2)
					{
						// The upper two bytes are zero, so each value is at most 0xFFFF.
						byte[] buff = { response.Data[i + 3], response.Data[i + 4], 0, 0 };
						retVal[retValInd] = BitConverter.ToUInt32(buff, 0);
						retValInd++;
					}
				}
				else
				{
					retVal = new uint[responseLength];
					for (var i = 0; i < responseLength; i++)
					{
						// One byte per word.
						retVal[retValInd] = response.Data[i + 3];
						retValInd++;
					}
				}
			}
            return new SpiResponse(response.Status, retVal);
		}

		/// <summary>
		/// Sends and then receives data through the SPI interface.
		/// </summary>
		/// <param name="interfaceNo">Number of the SPI interface.</param>
		/// <param name="readLength">Number of bytes to read.</param>
		/// <param name="deassertSS">Instruct the device to deassert SS at the end.</param>
		/// <param name="value">Data array that will be sent to SPI slave.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public SpiResponse Spi3WireWriteRead(byte interfaceNo, byte readLength, byte deassertSS, uint[] value)
		{
			int j = 0;
			// Packs and unpacks words exactly as SpiWrite, with Spi3WireWriteRead as the command
			// byte.
			var bits = this._spiDictionary[interfaceNo];
			byte[] byteVal;

			if(bits > 16)
			{
				byteVal = new byte[value.Length * 4];
				for (var i = 0; i < value.Length; i++)
				{
					byte[] buff = BitConverter.GetBytes(value[i]);
					if (!BitConverter.IsLittleEndian)
						Array.Reverse(buff);
					byteVal[j++] = buff[0];
					byteVal[j++] = buff[1];
					byteVal[j++] = buff[2];
					byteVal[j++] = buff[3];
				}
			}
			else if(bits > 8 && bits <= 16)
			{
				byteVal = new byte[value.Length * 2];
				for (var i = 0; i < value.Length; i++)
				{
					byte[] buff = BitConverter.GetBytes(value[i]);
					if (!BitConverter.IsLittleEndian)
						Array.Reverse(buff);
					byteVal[j++] = buff[0];
					byteVal[j++] = buff[1];
				}
			}
			else
			{
				byteVal = new byte[value.Length];
				for (var i = 0; i < value.Length; i++)
				{
					byte[] buff = BitConverter.GetBytes(value[i]);
					if (!BitConverter.IsLittleEndian)
						Array.Reverse(buff);
					byteVal[j++] = buff[0];
				}
			}

			var len = (byte)(byteVal.Length + 2);
		    byte[] commandSend = { len, (byte)ProtocolCommands.Spi3WireWriteRead, interfaceNo };

		    byte[] combined = new byte[byteVal.Length + commandSend.Length];
		    commandSend.CopyTo(combined, 0);
		    byteVal.CopyTo(combined, commandSend.Length);

			uint[] retVal = null;
            var response = this.SendAndReceiveMessage(combined, combined.Length);
			if (response.Status == ResponseStatus.SuccessfulResponse && response.Data[0] > this._minPackageLength)
			{
				int retValInd = 0;
				var responseLength = response.Data[0] - this._minPackageLength;

				if (bits > 16)
				{
					retVal = new uint[responseLength / 4];
					for (var i = 0; i < responseLength; i += 4)
					{
						byte[] buff =
						{response.Data[i + 3], response.Data[i + 4], response.Data[i + 5], response.Data[i + 6]};
						retVal[retValInd] = BitConverter.ToUInt32(buff, 0);
						retValInd++;
					}
				}
				else if (bits > 8 && bits <= 16)
				{
					retVal = new uint[responseLength / 2];
					for (var i = 0; i < responseLength; i += 2)
					{
						byte[] buff = {response.Data[i + 3], response.Data[i + 4], 0, 0};
						retVal[retValInd] = BitConverter.ToUInt32(buff, 0);
						retValInd++;
					}
				}
				else
				{
					retVal = new uint[responseLength];
					for (var i = 0; i < responseLength; i++)
					{
						retVal[retValInd] = response.Data[i + 3];
						retValInd++;
					}
				}
			}
			return new SpiResponse(response.Status, retVal);
		}
		#endregion

		#region I2C Functions
		/// <summary>
		/// Configures the I2C bus frequency.
		/// </summary>
		/// <param name="interfaceNo">Number of the I2C interface.</param>
		/// <param name="frequencyHz">Frequency of the I2C bus.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		/// <remarks>
		/// Master code (e.g. 0x08) is given along with the frequency in order to enable the slaves to response.
		/// Slaves are not allowed to answer to the master code.
		/// </remarks>
		public ResponseStatus I2CFrequency(byte interfaceNo, uint frequencyHz)
		{
			// Same four-byte little-endian layout as SpiFrequency; example: 400000 Hz is
			// 0x00061A80, sent as 80 1A 06 00.
			var frequencys = BitConverter.GetBytes(frequencyHz);
			if (!BitConverter.IsLittleEndian)
				Array.Reverse(frequencys);

			var frequency = frequencys;

		    byte[] commandFrequency =
		    {
		        6, (byte) ProtocolCommands.I2CFrequency, interfaceNo, frequency[0], frequency[1], frequency[2],
		        frequency[3]
		    };

			return this.SendAndReceiveMessage(commandFrequency, commandFrequency.Length).Status;
		}

		/// <summary>
		/// Reads data from I2C Slave. I2C interface has to be added first.
		/// </summary>
		/// <param name="interfaceNo">Number of I2C interface.</param>
		/// <param name="address">Address of the slave.</param>
		/// <param name="len">Length of the data.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		/// <remarks>
		/// Read address is used to set the start position of the data that will be read from slave.
		/// Read length is used to set how much data will be read from slave.
		/// </remarks>
		public I2CResponse I2CRead(byte interfaceNo, byte address, byte len)
		{
		    // Length 4 marks the form without a register; the other overload sends length 5 with
		    // the register address last.
		    byte[] commandRead = {4, (byte) ProtocolCommands.I2CRead, interfaceNo, address, len};
            byte[] getreadbuffer = null;
			var response = this.SendAndReceiveMessage(commandRead, commandRead.Length);
			if (response.Status == ResponseStatus.SuccessfulResponse && response.Data[0] > this._minPackageLength)
			{
				// The array holds length - 2 payload bytes; Data stays null on failure or an empty
				// payload.
				getreadbuffer = new byte[response.Data[0] - (this._minPackageLength)];
				for (var i = 0; i < getreadbuffer.Length; i++)
				{
					getreadbuffer[i] = response.Data[i + 3];
				}
			}
            return new I2CResponse(response.Status, getreadbuffer);
		}

		/// <summary>
		/// Reads data starting from a specified register address from I2C Slave. I2C interface has to be added first.
		/// </summary>
		/// <param name="interfaceNo">Number of I2C interface.</param>
		/// <param name="address">Address of the slave.</param>
		/// <param name="len">Length of the data.</param>
		/// <param name="registerAddress">The register address to read into.</param>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public I2CResponse I2CRead(byte interfaceNo, byte address, byte len, byte registerAddress)
		{
			// The register address goes last, so the length byte is 5.
			byte[] commandRead = { 5, (byte) ProtocolCommands.I2CRead, interfaceNo, address, len, registerAddress };
		    byte[] getreadbuffer = null;
			var response = this.SendAndReceiveMessage(commandRead, commandRead.Length);
			if (response.Status == ResponseStatus.SuccessfulResponse && response.Data[0] > this._minPackageLength)
			{
				getreadbuffer = new byte[response.Data[0] - (this._minPackageLength)];
				for (var i = 0; i < getreadbuffer.Length; i++)
				{
					getreadbuffer[i] = response.Data[i + 3];
				}
			}
            return new I2CResponse(response.Status, getreadbuffer);
		}

        /// <summary>
        /// Sends data to I2C Slave. I2C interface has to be added first.
        /// </summary>
        /// <param name="interfaceNo">I2C Interface number.</param>
        /// <param name="address">Slave address.</param>
        /// <param name="data">Array of data that will be sent to slave.</param>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        /// <remarks>Some slaves need a repeated start condition to be added after a write operation. The I2cWrite() method adds this condition by default. If you do not want the repeated start, please use the I2cWriteByte() instead.</remarks>
        public ResponseStatus I2CWrite(byte interfaceNo, byte address, byte[] data)
		{
		    // Length counts command, interface, address and data. An empty data array still sends
		    // a 4-byte frame; more than 252 data bytes wrap this byte.
		    var len = (byte) (data.Length + 3);
		    byte[] commandSend = {len, (byte) ProtocolCommands.I2CWrite, interfaceNo, address};
		    byte[] combined = new byte[data.Length + commandSend.Length];
		    commandSend.CopyTo(combined, 0);
		    data.CopyTo(combined, commandSend.Length);

		    return this.SendAndReceiveMessage(combined, combined.Length).Status;
		}

		/// <summary>
		/// Sends data to I2C Slave. When multiple write requests issued to same slave in short time spans, this function is used instead of I2cWrite(). I2C interface has to be added first.
		/// </summary>
		/// <param name="interfaceNo">I2C interface number.</param>
		/// <param name="address">Slave address.</param>
		/// <param name="data">Array of data that will be sent to slave.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		/// <remarks>
		/// The i2c_write_repeated function sends the repeated start byte before the start byte. It is preferred when sending write commands in
		/// quick succession to the i2c bus. Hence Overmind, quickly sends repeated start byte, slave id and then the data.
		/// </remarks>
		public ResponseStatus I2CWriteRepeated(byte interfaceNo, byte address, byte[] data)
		{
		    // Same layout as I2CWrite; only the command byte differs.
		    var len = (byte) (data.Length + 3);
		    byte[] commandSend = {len, (byte) ProtocolCommands.I2CWriteRepeated, interfaceNo, address};
		    byte[] combined = new byte[data.Length + commandSend.Length];
		    commandSend.CopyTo(combined, 0);
		    data.CopyTo(combined, commandSend.Length);

			return this.SendAndReceiveMessage(combined, combined.Length).Status;
		}

		/// <summary>
		/// Sends the start bit to I2C Slave. I2C interface has to be added first.
		/// </summary>
		/// <param name="interfaceNo">I2C Interface number.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		/// <remarks>
		/// The start byte is used to signal the beginning of the transfer.
		/// </remarks>
		public ResponseStatus I2CStart(byte interfaceNo)
		{
			byte[] commandStart = { 2, (byte) ProtocolCommands.I2CStart, interfaceNo };
			return this.SendAndReceiveMessage(commandStart, commandStart.Length).Status;
		}

		/// <summary>
		/// Sends the stop bit to I2C Slave. I2C interface has to be added first.
		/// </summary>
		/// <param name="interfaceNo">I2C Interface number.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		/// <remarks>
		/// Stop bit is used to terminate the transfer on I2C bus.
		/// </remarks>
		public ResponseStatus I2CStop(byte interfaceNo)
		{
		    byte[] commandStop = {2, (byte) ProtocolCommands.I2CStop, interfaceNo};

			return this.SendAndReceiveMessage(commandStop, commandStop.Length).Status;
		}

		/// <summary>
		/// Reads data from I2C Slave. I2C interface has to be added first.
		/// </summary>
		/// <param name="interfaceNo">I2C Interface number.</param>
		/// <param name="length">Length of the incoming data.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public I2CResponse I2CReadByte(byte interfaceNo, byte length)
		{
		    byte[] commandReadByte = {3, (byte) ProtocolCommands.I2CReadByte, interfaceNo, length};

		    byte[] getreadbyte = null;
		    var response = this.SendAndReceiveMessage(commandReadByte, commandReadByte.Length);
		    if (response.Status == ResponseStatus.SuccessfulResponse && response.Data[0] > this._minPackageLength)
		    {
		        // The array holds length - 2 payload bytes; Data stays null on failure or an empty
		        // payload.
		        getreadbyte = new byte[response.Data[0] - this._minPackageLength];
		        for (int i = 0; i < getreadbyte.Length; i++)
		        {
		            getreadbyte[i] = response.Data[i + 3];
		        }
		    }

            return new I2CResponse(response.Status, getreadbyte);
		}

		/// <summary>
		/// Sends data directly to I2C bus without slave address and start bit. I2C interface has to be added first.
		/// </summary>
		/// <param name="interfaceNo">I2C Interface number.</param>
		/// <param name="data">Array of data(without slave id) to send to the slave.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus I2CWriteByte(byte interfaceNo, byte[] data)
		{
		    // No address byte here, so the length is data + 2.
		    var len = (byte) (data.Length + 2);
		    byte[] commandSend = {len, (byte) ProtocolCommands.I2CWriteByte, interfaceNo};
		    byte[] combined = new byte[data.Length + commandSend.Length];
		    commandSend.CopyTo(combined, 0);
		    data.CopyTo(combined, commandSend.Length);

			return this.SendAndReceiveMessage(combined, combined.Length).Status;
		}

		/// <summary>
		/// SMBus target address used by ReadWordV1 and WriteWordV1 (I2C interface 0).
		/// </summary>
		public byte _smbusDeviceAddr;

		/// <summary>
		/// SMBus Read Word: the two bytes of register reg at _smbusDeviceAddr, low byte first.
		/// </summary>
		public ResponseStatus ReadWordV1(out ushort data, byte reg)
		{
			I2CResponse response = this.I2CRead(0, this._smbusDeviceAddr, 2, reg);
			data = 0;
			if (response.Status == ResponseStatus.SuccessfulResponse && response.Data != null && response.Data.Length >= 2)
			{
				data = (ushort)(response.Data[0] | response.Data[1] << 8);
			}
			return response.Status;
		}

		/// <summary>
		/// SMBus Write Word: register reg, then the low and high byte of data.
		/// </summary>
		public ResponseStatus WriteWordV1(ushort data, byte reg)
		{
			return this.I2CWrite(0, this._smbusDeviceAddr, new byte[] { reg, (byte)data, (byte)(data >> 8) });
		}

		/// <summary>
		/// SMBALERT line state: the GPIO interface's pin, active low.
		/// </summary>
		public ResponseStatus ReadSMBusAlert(out SMBAlertRepsonse response, int gpioInterfaceNo)
		{
			GpioResponse gpio = this.GpioRead((byte)gpioInterfaceNo);
			response = new SMBAlertRepsonse { Status = gpio.Status, Alert = gpio.Status == ResponseStatus.SuccessfulResponse && (gpio.Data & 1) == 0 };
			return gpio.Status;
		}

		/// <summary>
		/// Reads the SMBus Alert Response Address (0x0C): the alerting device answers with its
		/// address in the upper seven bits of the first byte.
		/// </summary>
		public ResponseStatus ReadARA(out ARARepsonse response, int length)
		{
			I2CResponse read = this.I2CRead(0, 0x0C, (byte)length);
			response = new ARARepsonse { Status = read.Status };
			if (read.Status == ResponseStatus.SuccessfulResponse && read.Data != null && read.Data.Length > 0)
			{
				response.Address = (byte)(read.Data[0] >> 1);
			}
			return read.Status;
		}

		/// <summary>
		/// Result of ReadSMBusAlert.
		/// </summary>
		public class SMBAlertRepsonse
		{
			public ResponseStatus Status;
			public bool Alert;
		}

		/// <summary>
		/// Result of ReadARA: the 7-bit address of the alerting device.
		/// </summary>
		public class ARARepsonse
		{
			public ResponseStatus Status;
			public byte Address;
		}
		#endregion

		#region UART Func
		/// <summary>
		/// Configures the transmit properties of the UART.
		/// </summary>
		/// <param name="interfaceNo">UART Interface number.</param>
		/// <param name="bits">Number of bits transmitted per frame.</param>
		/// <param name="parity">Whether the UART has parity or not.</param>
		/// <param name="stopBits">Number of stop bits after each frame.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus UartFormat(byte interfaceNo, byte bits, Parity parity, byte stopBits)
		{
			// Parity goes as its enum index, None 0 through Forced0 4.
			byte[] commandFormat =
			{
				5,
				(byte)ProtocolCommands.UartFormat,
				interfaceNo,
				bits,
				(byte)parity,
				stopBits
			};

			return this.SendAndReceiveMessage(commandFormat, commandFormat.Length).Status;
		}

        /// <summary>
        /// Reads a specified length of data from UART.
        /// </summary>
        /// <param name="interfaceNo">UART Interface number.</param>
        /// <param name="len">Length of the incoming data.</param>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public UartResponse UartRead(byte interfaceNo, byte len)
		{
		    byte[] commandReadUart = { 3, (byte)ProtocolCommands.UartRead, interfaceNo, len };
            byte[] getuartreadbyte = null;
			var response = this.SendAndReceiveMessage(commandReadUart, commandReadUart.Length);
			if (response.Status == ResponseStatus.SuccessfulResponse && response.Data[0] > this._minPackageLength)
			{
				// The array holds length - 2 payload bytes; Data stays null on failure or an empty
				// payload.
				getuartreadbyte = new byte[response.Data[0] - (this._minPackageLength)];
				for (var i = 0; i < getuartreadbyte.Length; i++)
				{
					getuartreadbyte[i] = response.Data[i + 3];
				}
			}

		    return new UartResponse(response.Status, getuartreadbyte);
		}

		/// <summary>
		/// Sets the baud rate of the UART.
		/// </summary>
		/// <param name="interfaceNo">UART Interface number.</param>
		/// <param name="baudRate">Number of bits per second.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		/// <remarks>
		/// The acceptable baudRate value is in the range of 0-30 M bauds.
		/// </remarks>
		public ResponseStatus UartBaud(byte interfaceNo, uint baudRate)
		{
			// Four little-endian bytes; example: 115200 is 0x0001C200, sent as 00 C2 01 00.
			var retVal = BitConverter.GetBytes(baudRate);
			if (!BitConverter.IsLittleEndian)
				Array.Reverse(retVal);

		    byte[] commandBaudRate =
		    {
		        6, (byte) ProtocolCommands.UartBaud, interfaceNo, retVal[0], retVal[1], retVal[2], retVal[3]
		    };

			return this.SendAndReceiveMessage(commandBaudRate, commandBaudRate.Length).Status;
		}

        /// <summary>
        /// Sends data to the UART.
        /// </summary>
        /// <param name="interfaceNo">UART Interface number.</param>
        /// <param name="data">Array of data to be sent.</param>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public ResponseStatus UartWrite(byte interfaceNo, byte[] data)
		{
		    // Length counts command, interface and data; more than 253 data bytes wrap it.
		    byte len = (byte) (data.Length + 2);
		    byte[] commandSend = {len, (byte) ProtocolCommands.UartWrite, interfaceNo};

		    byte[] combined = new byte[data.Length + commandSend.Length];
		    commandSend.CopyTo(combined, 0);
		    data.CopyTo(combined, commandSend.Length);

			return this.SendAndReceiveMessage(combined, combined.Length).Status;
		}

		/// <summary>
		/// Reads data from UART and waits until the data coming.
		/// </summary>
		/// <param name="interfaceNo">UART Interface number.</param>
		/// <param name="rcvLen">Data length onf incoming message.</param>
		/// <param name="timeoutMs">The time value that the host waits for the bridge to send a response.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public UartResponse UartReadWait(byte interfaceNo, byte rcvLen, uint timeoutMs = 1000)
		{
		    // Sends start, gathers data frames until rcvLen bytes arrive or the budget runs out,
		    // then sends stop and waits for its reply, all under one lock.
		    byte[] commandReadWaitStart = { 3, (byte)ProtocolCommands.UartStartRead, interfaceNo, rcvLen };
			// Check if the port is open or not.
			if (this._adapter == null || !this._adapter.IsOpen)
			{
				// Checked outside the lock, so an unopened bridge returns at once.
				return new UartResponse(ResponseStatus.ComPortUnavailable, null);
			}

			// The transaction is locked with help of mutex transaction to avoid any further action from the serial port while sending data to it.
			lock (_transactionMutex)
			{
				// The drain keeps replies left from an earlier transaction from being counted as
				// UART data.
				byte r;
			    // Clean old bytes
                while (this._receiveBuffer.TryTake(out r, 0)) { }

			    // This part sends the read_wait_start command to the Permanent Firmware to start receiving data from slave device.
			    if (!this.SendMessage(commandReadWaitStart, commandReadWaitStart.Length))
				{
					return new UartResponse(ResponseStatus.ComPortUnavailable, null);
				}

				// One budget covers all data frames together, and ms counts down across the loop.
				var ms = timeoutMs;
				// This part reads the data and tries to get whole data wrapped with below while loop. After collecting the whole data, waits for a timeoutMs time for the incoming data from UART.
				byte[] getuartreadbyte = new byte[rcvLen];
				uint recIndex = 0;
				// rcvLen 0 skips the loop, and the call then returns success with an empty array
				// if stop succeeds.
				while (ms > 0 && recIndex < rcvLen)
				{
					var response = this.ReceiveMessageBinary(ref ms);
					// Frames with another status or no payload are skipped but still use up
					// budget.
					if (response.Status == ResponseStatus.SuccessfulResponse && response.Data[0] > this._minPackageLength)
					{
						var remain = rcvLen - recIndex;
						// Copies no more than is still wanted, and extra bytes of the last frame
						// are dropped. Example: rcvLen 10 with three frames of 4 payload bytes
						// copies 4, 4 and 2.
						var copyLen = remain > (uint)(response.Data.Length - 3) ? (uint)(response.Data.Length - 3) : remain;
						Array.Copy(response.Data, 3, getuartreadbyte, recIndex, copyLen);
						recIndex += (uint)copyLen;
					}
				}

			    // This part sends the read_wait_stop command to the Permanent Firmware.
			    byte[] commandReadWaitStop = { 2, (byte)ProtocolCommands.UartStopRead, interfaceNo };
				// Stop is sent whether or not all the data arrived.
				if (!this.SendMessage(commandReadWaitStop, commandReadWaitStop.Length))
				{
					return new UartResponse(ResponseStatus.ComPortUnavailable, null);
				}

				// Listen the incomig data. Pc time is used to compare the incoming time to send two different commands.
				ms = timeoutMs;
				// The stop reply gets a fresh full budget. The first frame to arrive is taken as
				// that reply, whatever its command byte.
				GenericResponse stopResponse = this.ReceiveMessageBinary(ref ms);
				if (stopResponse.Status != ResponseStatus.SuccessfulResponse)
				{
					// A failed stop discards any data gathered.
					return new UartResponse(stopResponse.Status, null);
				}

				if (recIndex == rcvLen)
				{
					return new UartResponse(ResponseStatus.SuccessfulResponse, getuartreadbyte);
				}

				// A partial read returns Timeout with the bytes received so far; none at all gives
				// null.
				if (recIndex > 0)
				{
					byte[] getBytes = new byte[recIndex];
                    Array.Copy(getuartreadbyte, 0, getBytes, 0, recIndex);
					return new UartResponse(ResponseStatus.Timeout, getBytes);
				}

				return new UartResponse(ResponseStatus.Timeout, null);
			}
		}
		#endregion

		#region GPIO Functions

		/// <summary>
		/// Reads from GPIO and returns the pin states.
		/// </summary>
		/// <param name="interfaceNo">Number of the GPIO interface.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public GpioResponse GpioRead(byte interfaceNo)
		{
			byte command = (byte) ProtocolCommands.GpioRead;
			byte length = 2;

		    byte[] commandRead = { length, command, interfaceNo };

			// Dummy variable that will be returned in case of a read failure, mainly to satisfy compiler.
			byte returnVal = 0;
			var response = this.SendAndReceiveMessage(commandRead, commandRead.Length);
			if (response.Status == ResponseStatus.SuccessfulResponse &&
				(response.Data[0] > this._minPackageLength))
			{
				// Pin states come as one byte at index 3. On failure Data is 0, which is also a
				// valid state, so check Status.
				returnVal = response.Data[3];
			}
			return new GpioResponse(response.Status, returnVal);
		}

		/// <summary>
		/// Writes the data that will be written to GPIO. The specified bit mask will be overwritten while the unspecified will remain the same.
		/// </summary>
		/// <param name="interfaceNo">Number of the GPIO interface.</param>
		/// <param name="data">Register that contains the GPIO level data.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus GpioWrite(byte interfaceNo, byte data)
		{
		    byte[] commandWrite = {3, (byte) ProtocolCommands.GpioWrite, interfaceNo, data};

			return this.SendAndReceiveMessage(commandWrite, commandWrite.Length).Status;
		}

		/// <summary>
		/// Changes the pinMode for GPIO pin.
		/// </summary>
		/// <param name="interfaceNo">Number of the GPIO interface.</param>
		/// <param name="mode">Pin mode(pull-up-pull-down, open drain or no pull resistor).</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus GpioSetMode(byte interfaceNo, PinMode mode)
		{
            // Mode goes as its enum value; PullDefault shares PullUp's value 0.
            byte[] commandModeSelect =
		    {
		        3, (byte) ProtocolCommands.GpioSetMode, interfaceNo, (byte) mode
		    };

			return this.SendAndReceiveMessage(commandModeSelect, commandModeSelect.Length).Status;
		}

		#endregion

        #region PWM Functions

        /// <summary>
        /// Sets the duty cycle for PWM interface.
        /// </summary>
        /// <param name="interfaceNo">Number of the PWM interface.</param>
        /// <param name="dutyCycle">PWM duty cycle(between 0 and 1).</param>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public ResponseStatus PwmWrite(byte interfaceNo, Single dutyCycle)
		{
			// The duty cycle goes as a four-byte IEEE 754 single, little-endian; example: 0.5 is
			// 0x3F000000, sent as 00 00 00 3F.
			var ret = BitConverter.GetBytes(dutyCycle);
			if(!BitConverter.IsLittleEndian)
			Array.Reverse(ret);

		    byte[] commandWrite =
		    {
		        6, (byte) ProtocolCommands.PwmWrite, interfaceNo, ret[0], ret[1], ret[2], ret[3]
		    };

			return this.SendAndReceiveMessage(commandWrite, commandWrite.Length).Status;
		}

		/// <summary>
		/// Reads the duty cycle for PWM interface.
		/// </summary>
		/// <param name="interfaceNo">Number of the PWM interface.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public PwmResponse PwmRead(byte interfaceNo)
		{
		    byte[] commandRead = {2, (byte) ProtocolCommands.PwmRead, interfaceNo};

		    var response = this.SendAndReceiveMessage(commandRead, commandRead.Length);
			// -1 marks a failed read, outside the 0 to 1 duty range.
			Single getpwmread = -1;
			if (response.Status == ResponseStatus.SuccessfulResponse && response.Data[0] > this._minPackageLength)
			{
				// The float comes from indexes 3 to 6; big-endian hosts reverse it to undo the
				// little-endian wire order.
				var ret = new byte[] {response.Data[3], response.Data[4], response.Data[5], response.Data[6]};
				if (!BitConverter.IsLittleEndian)
					Array.Reverse(ret);

				getpwmread = BitConverter.ToSingle(ret, 0);
			}
            return new PwmResponse(response.Status, getpwmread);
		}

		/// <summary>
		/// Sets the PWM period of the given PWM interface.
		/// </summary>
		/// <param name="interfaceNo">Number of the PWM interface.</param>
		/// <param name="periodUs">PWM period(us).</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus PwmPeriod(byte interfaceNo, int periodUs)
		{
			// Signed microseconds as four little-endian bytes; a negative value goes out in two's
			// complement, for example -1 as FF FF FF FF.
			var ret = BitConverter.GetBytes(periodUs);
			if (!BitConverter.IsLittleEndian)
				Array.Reverse(ret);

		    byte[] commandPeriod =
		    {
		        6, (byte) ProtocolCommands.PwmPeriod, interfaceNo, ret[0], ret[1], ret[2], ret[3]
		    };

			return this.SendAndReceiveMessage(commandPeriod, commandPeriod.Length).Status;
		}

		/// <summary>
		/// Sets the PWM pulse width of the given PWM interface.
		/// </summary>
		/// <param name="interfaceNo">Number of the PWM interface.</param>
		/// <param name="pulseWidth">PWM pulse width(us).</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus PwmPulseWidth(byte interfaceNo, int pulseWidth)
		{
			// Same signed four-byte layout as PwmPeriod.
			var ret = BitConverter.GetBytes(pulseWidth);
			if (!BitConverter.IsLittleEndian)
				Array.Reverse(ret);

		    byte[] commandPulseWidth =
		    {
		        6, (byte) ProtocolCommands.PwmPulseWidth, interfaceNo, ret[0], ret[1], ret[2], ret[3]
		    };

			return this.SendAndReceiveMessage(commandPulseWidth, commandPulseWidth.Length).Status;
		}
		#endregion

        #region ADC Functions
        /// <summary>
        /// Reads ADC.
        /// </summary>
        /// <param name="interfaceNo">Number of the ADC interface.</param>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public AdcResponse AdcRead(byte interfaceNo)
		{
		    byte[] commandRead = {2, (byte) ProtocolCommands.AdcRead, interfaceNo};
			// 0 is returned on failure as well as for a real zero reading, so check Status.
			ushort dataRead = 0;

			var response = this.SendAndReceiveMessage(commandRead, commandRead.Length);
			if (response.Status == ResponseStatus.SuccessfulResponse && response.Data[0] > this._minPackageLength)
			{
				// Little-endian 16-bit value; example: bytes 34 12 at indexes 3 and 4 give 0x1234.
				dataRead = (ushort) ((response.Data[4] << 8) + response.Data[3]);
			}
            return new AdcResponse(response.Status, dataRead);
		}
		#endregion

        #region OneWire Functions

        /// <summary>
        /// Initializes the 1-Wire. Configures the pin resistors
        /// </summary>
        /// <param name="interfaceNo">Number of the related 1-Wire interface.</param>
        /// <param name="internal_pull_up_mode">Internal pull up mode (0 : none, 1: pull up, 2: pull-down).</param>
        /// <param name="external_pull_up_mode">External pul up mode(0: 6.8k, 1: 3.3k).</param>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
        public ResponseStatus OneWireSetup(byte interfaceNo, byte internal_pull_up_mode, byte external_pull_up_mode)
		{
		    // The length byte 4 counts command, interface and both pull-up modes.
		    byte[] commandSetup =
		    {
		        4, (byte) ProtocolCommands.OneWireSetup, interfaceNo, internal_pull_up_mode, external_pull_up_mode
		    };

			return this.SendAndReceiveMessage(commandSetup, commandSetup.Length).Status;
		}

		/// <summary>
		/// Reads the 64-bit unique id of a single present slave connected to the bus.
		/// </summary>
		/// <param name="interfaceNo">Number of the related 1-Wire interface.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public OneWireResponse OneWireReadRom(byte interfaceNo)
		{
		    byte[] commandReadRom = {2, (byte) ProtocolCommands.OneWireReadRom, interfaceNo};

		    var response = this.SendAndReceiveMessage(commandReadRom, commandReadRom.Length);
		    // Data is the whole reply frame with its three header bytes, so the ROM id starts at
		    // index 3. It is null on timeout.
		    return new OneWireResponse(response.Status, response.Data);
		}

		/// <summary>
		/// Addresses a specific slave involved in the operation.
		/// </summary>
		/// <param name="interfaceNo">Number of the related 1-Wire interface.</param>
		/// <param name="romId">ID of the slave device. It is a 64 bit number returning from one wire reading rom command.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public OneWireResponse OneWireMatchRom(byte interfaceNo, byte[] romId)
		{
			// Length counts command, interface and ROM bytes; an 8-byte ROM id gives a length byte
			// of 10 in an 11-byte frame.
			var len = (byte)(romId.Length + 2);
			byte[] commandSend = { len, (byte)ProtocolCommands.OneWireMatchRom, interfaceNo };
			byte[] combined = new byte[romId.Length + commandSend.Length];
			commandSend.CopyTo(combined, 0);
			romId.CopyTo(combined, commandSend.Length);

            var response = this.SendAndReceiveMessage(combined, combined.Length);
		    // Returns the raw frame, as OneWireReadRom does.
		    return new OneWireResponse(response.Status, response.Data);
		}

		/// <summary>
		/// Command for resuming communication with a slave that has accepted single bit operation.
		/// </summary>
		/// <param name="interfaceNo"></param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus OneWireResume(byte interfaceNo)
		{
            byte[] commandResume = { 2, (byte) ProtocolCommands.OneWireResume, interfaceNo };

		    return this.SendAndReceiveMessage(commandResume, commandResume.Length).Status;
		}

		/// <summary>
		/// Returns all slaves addresses on the bus.
		/// </summary>
		/// <param name="interfaceNo">Number of the related 1-Wire interface.</param>
		/// <param name="newSearch">Search for a new rom.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public OneWireResponse OneWireSearchRom(byte interfaceNo, byte newSearch)
		{
		    byte[] commandSearchRom = {3, (byte) ProtocolCommands.OneWireSearchRom, interfaceNo, newSearch};

		    var response = this.SendAndReceiveMessage(commandSearchRom, commandSearchRom.Length);
		    // Returns the raw frame; any found id starts at index 3.
		    return new OneWireResponse(response.Status, response.Data);
		}

		/// <summary>
		/// Skips the 64-bit rom operation. Broadcasts to all roms to activate them.
		/// </summary>
		/// <param name="interfaceNo">Number of the related 1-Wire interface.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus OneWireSkipRom(byte interfaceNo)
		{
            byte[] commandSkipRom = { 2, (byte) ProtocolCommands.OneWireSkipRom, interfaceNo };

		    return this.SendAndReceiveMessage(commandSkipRom, commandSkipRom.Length).Status;
		}

		/// <summary>
		/// Configures the external pull up.
		/// </summary>
		/// <param name="interfaceNo">Number of the related 1-Wire interface.</param>
		/// <param name="externalPullUpMode">External pull up mode.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus OneWireSetExtPullUp(byte interfaceNo, byte externalPullUpMode)
		{
		    byte[] commandSetup = {3, (byte) ProtocolCommands.OneWireSetExtPullup, interfaceNo, externalPullUpMode};

		    return this.SendAndReceiveMessage(commandSetup, commandSetup.Length).Status;
		}

		/// <summary>
		/// Sets the module in and out of overdrive mode for higher communication speed. It needs to be supported by the slave.
		/// </summary>
		/// <param name="interfaceNo">Number of the related 1-Wire interface.</param>
		/// <param name="overdriveMode">Overdrive mode</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus OneWireSetOverdrive(byte interfaceNo, byte overdriveMode)
		{
		    byte[] commandSetup = {3, (byte) ProtocolCommands.OneWireSetOverdrive, interfaceNo, overdriveMode};

		    return this.SendAndReceiveMessage(commandSetup, commandSetup.Length).Status;
		}

		/// <summary>
		/// Writes the data over 1-Wire bus.
		/// </summary>
		/// <param name="interfaceNo">Number of the related 1-Wire interface.</param>
		/// <param name="afterLevel">The level after the operation.</param>
		/// <param name="data">Data to be sent.</param>
		/// <returns></returns>
		public ResponseStatus OneWireWrite(byte interfaceNo, byte afterLevel, byte[] data)
		{
			// Length counts command, interface, afterLevel and data.
			var len = (byte)(data.Length + 3);
			byte[] commandSend = { len, (byte)ProtocolCommands.OneWireWrite, interfaceNo, afterLevel };
			byte[] combined = new byte[data.Length + commandSend.Length];
			commandSend.CopyTo(combined, 0);
			data.CopyTo(combined, commandSend.Length);

			return this.SendAndReceiveMessage(combined, combined.Length).Status;
		}

		/// <summary>
		/// Reads from single 1-Wire bus.
		/// </summary>
		/// <param name="interfaceNo">Number of the related 1-Wire interface.</param>
		/// <param name="readLength">Number of bytes to read from bus.</param>
		/// <param name="afterLevel">The level after the operation.</param>
		/// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success, null if timeout.</returns>
		public OneWireResponse OneWireRead(byte interfaceNo, byte readLength, byte afterLevel)
		{
		    byte[] commandRead =
		    {
		        4, (byte) ProtocolCommands.OneWireRead, interfaceNo, readLength, afterLevel
		    };

		    var response = this.SendAndReceiveMessage(commandRead, commandRead.Length);
		    // Data is the raw frame; the bytes read start at index 3.
		    return new OneWireResponse(response.Status, response.Data);
		}

        #endregion

        #region Change Vcore Voltage

        /// <summary>
        /// Changes the related pin voltage level (high or low).
        /// </summary>
        /// <param name="pin">Pin to be effected.</param>
        /// <param name="level">Voltage level.</param>
        /// <returns></returns>
        public ResponseStatus ChangeVoltageLevel(Bridge.Pin pin, VoltageLevel level)
        {
            // No interface number here: the frame names the pin directly, and VoltageLevel goes as
            // Low 0 or High 1.
            byte[] command = { 3, (byte)ProtocolCommands.ChangeVoltageLevel, (byte)pin, (byte)level };

            return this.SendAndReceiveMessage(command, command.Length).Status;
        }

        #endregion

        #region Timeout Functions

        /// <summary>
        /// Changes the timeout value for open, write and read.
        /// </summary>
        /// <param name="timeoutMs">Timeout value in ms as an unsigned int.</param>
        /// <returns>TIMEOUT for command failure, SUCCESSFUL_RESPONSE for command success.</returns>
		public ResponseStatus SetTimeout(uint timeoutMs)
        {
            // Changes a device-side setting only; the host-side 100 ms wait in
            // SendAndReceiveMessage is not affected. The length is 5 because no interface number
            // is sent.
            byte[] ret = BitConverter.GetBytes(timeoutMs);
            byte[] command = { 5, (byte)ProtocolCommands.SetTimeout, ret[0], ret[1], ret[2], ret[3] };

            return this.SendAndReceiveMessage(command, command.Length).Status;
        }
        #endregion

		/// <summary>
		/// Resets the channels.
		/// </summary>
		public void Close()
		{
			// Does nothing if never opened or already closed. The DataReceived handler stays
			// attached, and queued bytes wait until the next transaction drains them.
			if (this._adapter == null || !this._adapter.IsOpen)
			{
				return;
			}
			this._adapter.Close();
		}

		internal delegate void SerialDataReceivedEventHandlerDelegate(object sender, SerialDataReceivedEventArgs e);

		/// <summary>
		/// Represents the voltage for 
		/// </summary>
		public enum VoltageLevel
		{
			/// <summary>
			/// Low voltage level on Vcore
			/// </summary>
			Low,
			/// <summary>
			/// High voltage level on Vcore
			/// </summary>
			High
		}

		#region Enumerations and Structures
		/// <summary>
		/// Struct containing the program name and version.
		/// </summary>
		public struct PlatformInfo
		{
			/// <summary>
			/// Constructor for the PlatformInfo type.
			/// </summary>
			/// <param name="name">Name of the platform.</param>
			/// <param name="versionNumberMajor">Major version number of the platform.</param>
			/// <param name="versionNumberMinor">Minor version number of the platform.</param>
			/// <param name="versionNumberBuild">Buildnumber of the platform.</param>
			public PlatformInfo(string name, int versionNumberMajor, int versionNumberMinor, int versionNumberBuild)
			{
				this.Name = name;
				this.VersionNumberMajor = versionNumberMajor;
				this.VersionNumberMinor = versionNumberMinor;
				this.VersionNumberBuild = versionNumberBuild;
			}

			/// <summary>
			/// Returns the string given program name and version.
			/// </summary>
			/// <returns>The program name and the version of the firmware</returns>

			public override string ToString()
			{
				// Example: Name "Board" with 1, 1, 7 gives "Board 1.1.7"; a failed query shows its
				// status code three times.
				return this.Name + $" {VersionNumberMajor}.{VersionNumberMinor}.{VersionNumberBuild}";
			}

			#region Members
			/// <summary>
			/// Name of the firmware.
			/// </summary>
			public string Name;
			/// <summary>
			/// Major version of the firmware.
			/// </summary>
			public int VersionNumberMajor;
			/// <summary>
			/// Minor version of the firmware.
			/// </summary>
			public int VersionNumberMinor;
			/// <summary>
			/// Build version of the firmware.
			/// </summary>
			public int VersionNumberBuild;
			#endregion
		}

		/// <summary>
		/// Names of the interfaces available on the develop board port.
		/// </summary>
		public enum InterfaceType
		{
			/// <summary>
			/// I2C interface.
			/// </summary>
			I2C,
			/// <summary>
			/// SPI interface.
			/// </summary>
			Spi,
			/// <summary>
			/// GPIO interface.
			/// </summary>
			Gpio,
			/// <summary>
			/// UART interface.
			/// </summary>
			Uart,
			/// <summary>
			/// 1-Wire interface.
			/// </summary>
			OneWire,
			/// <summary>
			/// PWM interface.
			/// </summary>
			Pwm,
			/// <summary>
			/// ADC interface.
			/// </summary>
			Adc,
			/// <summary>
			/// Analog Output interface.
			/// </summary>
			Aout,
            /// <summary>
            /// SPI interface using 1 data bus
            /// </summary>
		    ThreeWireSpi,
		}

		/// <summary>
		/// Parity options for the UART commands.
		/// </summary>
		public enum Parity
		{
			/// <summary>
			/// No parity bit.
			/// </summary>
			None,
			/// <summary>
			/// Receive odd receive parity.
			/// </summary>
			Odd,
			/// <summary>
			/// Receive even parity,
			/// </summary>
			Even,
			/// <summary>
			/// Forced 1 parity.
			/// </summary>
			Forced1,
			/// <summary>
			/// Forced 0 parity.
			/// </summary>
			Forced0
		}

		/// <summary>
		/// Displays the places pins can be mapped to.
		/// </summary>
		public enum Pin
		{
			/// <summary>
			/// Port0 Pin0.
			/// </summary>
			P0_0 = 0,
			/// <summary>
			/// Port0 Pin1.
			/// </summary>
			P0_1 = 1,
			/// <summary>
			/// Port0 Pin2.
			/// </summary>
			P0_2 = 2,
			/// <summary>
			/// Port0 Pin3.
			/// </summary>
			P0_3 = 3,
			/// <summary>
			/// Port0 Pin4.
			/// </summary>
			P0_4 = 4,
			/// <summary>
			/// Port0 Pin5.
			/// </summary>
			P0_5 = 5,
			/// <summary>
			/// Port0 Pin6.
			/// </summary>
			P0_6 = 6,
			/// <summary>
			/// Port0 Pin7.
			/// </summary>
			P0_7 = 7,
			/// <summary>
			/// Port1 Pin0.
			/// </summary>
			P1_0 = 16,
			/// <summary>
			/// Port1 Pin1.
			/// </summary>
			P1_1 = 17,
			/// <summary>
			/// Port1 Pin2.
			/// </summary>
			P1_2 = 18,
			/// <summary>
			/// Port1 Pin3.
			/// </summary>
			P1_3 = 19,
			/// <summary>
			/// Port1 Pin4.
			/// </summary>
			P1_4 = 20,
			/// <summary>
			/// Port1 Pin5.
			/// </summary>
			P1_5 = 21,
			/// <summary>
			/// Port1 Pin6.
			/// </summary>
			P1_6 = 22,
			/// <summary>
			/// Port1 Pin7.
			/// </summary>
			P1_7 = 23,
			/// <summary>
			/// Port2 Pin0.
			/// </summary>
			P2_0 = 32,
			/// <summary>
			/// Port2 Pin1.
			/// </summary>
			P2_1 = 33,
			/// <summary>
			/// Port2 Pin2.
			/// </summary>
			P2_2 = 34,
			/// <summary>
			/// Port2 Pin3.
			/// </summary>
			P2_3 = 35,
			/// <summary>
			/// Port2 Pin4.
			/// </summary>
			P2_4 = 36,
			/// <summary>
			/// Port2 Pin5.
			/// </summary>
			P2_5 = 37,
			/// <summary>
			/// Port2 Pin6.
			/// </summary>
			P2_6 = 38,
			/// <summary>
			/// Port2 Pin7.
			/// </summary>
			P2_7 = 39,
			/// <summary>
			/// Port3 Pin0.
			/// </summary>
			P3_0 = 48,
			/// <summary>
			/// Port3 Pin1.
			/// </summary>
			P3_1 = 49,
			/// <summary>
			/// Port3 Pin2.
			/// </summary>
			P3_2 = 50,
			/// <summary>
			/// Port3 Pin3.
			/// </summary>
			P3_3 = 51,
			/// <summary>
			/// Port3 Pin4.
			/// </summary>
			P3_4 = 52,
			/// <summary>
			/// Port3 Pin5.
			/// </summary>
			P3_5 = 53,
			/// <summary>
			/// Port3 Pin6.
			/// </summary>
			P3_6 = 54,
			/// <summary>
			/// Port3 Pin7.
			/// </summary>
			P3_7 = 55,
			/// <summary>
			/// Port4 Pin0.
			/// </summary>
			P4_0 = 64,
			/// <summary>
			/// Port4 Pin1.
			/// </summary>
			P4_1 = 65,
			/// <summary>
			/// Port4 Pin2.
			/// </summary>
			P4_2 = 66,
			/// <summary>
			/// Port4 Pin3.
			/// </summary>
			P4_3 = 67,
			/// <summary>
			/// Port4 Pin4.
			/// </summary>
			P4_4 = 68,
			/// <summary>
			/// Port4 Pin5.
			/// </summary>
			P4_5 = 69,
			/// <summary>
			/// Port4 Pin6.
			/// </summary>
			P4_6 = 70,
			/// <summary>
			/// Port4 Pin7.
			/// </summary>
			P4_7 = 71,
			/// <summary>
			/// Port5 Pin0.
			/// </summary>
			P5_0 = 80,
			/// <summary>
			/// Port5 Pin1.
			/// </summary>
			P5_1 = 81,
			/// <summary>
			/// Port5 Pin2.
			/// </summary>
			P5_2 = 82,
			/// <summary>
			/// Port5 Pin3.
			/// </summary>
			P5_3 = 83,
			/// <summary>
			/// Port5 Pin4.
			/// </summary>
			P5_4 = 84,
			/// <summary>
			/// Port5 Pin5.
			/// </summary>
			P5_5 = 85,
			/// <summary>
			/// Port5 Pin6.
			/// </summary>
			P5_6 = 86,
			/// <summary>
			/// Port5 Pin7.
			/// </summary>
			P5_7 = 87,
			/// <summary>
			/// Port6 Pin0.
			/// </summary>
			P6_0 = 96,
			/// <summary>
			/// Port6 Pin1.
			/// </summary>
			P6_1 = 97,
			/// <summary>
			/// Port6 Pin2.
			/// </summary>
			P6_2 = 98,
			/// <summary>
			/// Port6 Pin3.
			/// </summary>
			P6_3 = 99,
			/// <summary>
			/// Port6 Pin4.
			/// </summary>
			P6_4 = 100,
			/// <summary>
			/// Port6 Pin5.
			/// </summary>
			P6_5 = 101,
			/// <summary>
			/// Port6 Pin6.
			/// </summary>
			P6_6 = 102,
			/// <summary>
			/// Port6 Pin7.
			/// </summary>
			P6_7 = 103,
			/// <summary>
			/// AIN0 input.
			/// </summary>
			AIN_0 = 160,
			/// <summary>
			/// AIN1 input.
			/// </summary>
			AIN_1 = 161,
			/// <summary>
			/// AIN2 input.
			/// </summary>
			AIN_2 = 162,
			/// <summary>
			/// AIN3 input.
			/// </summary>
			AIN_3 = 163,
			/// <summary>
			/// AIN4 input.
			/// </summary>
			AIN_4 = 164,
			/// <summary>
			/// AIN5 input.
			/// </summary>
			AIN_5 = 165,
			/// <summary>
			/// AIN6 input.
			/// </summary>
			AIN_6 = 166,
			/// <summary>
			/// AIN7 input.
			/// </summary>
			AIN_7 = 167,
			/// <summary>
			/// AIN8 input.
			/// </summary>
			AIN_8 = 168,
			/// <summary>
			/// AIN9 input.
			/// </summary>
			AIN_9 = 169,

			/// <summary>
			/// LED1 on board.
			/// </summary>
			LED1 = 36,
			/// <summary>
			/// LED2 on board.
			/// </summary>
			LED2 = 37,
			/// <summary>
			/// LED3 on board.
			/// </summary>
			LED3 = 38,
			/// <summary>
			/// LED Red on board.
			/// </summary>
			LED_RED = 36,
			/// <summary>
			/// LED Green on board.
			/// </summary>
			LED_GREEN = 37,
			/// <summary>
			/// LED Blue on board.
			/// </summary>
			LED_BLUE = 38,
			/// <summary>
			/// SW1 on board.
			/// </summary>
			SW1 = 39,
			/// <summary>
			/// USBTX pin.
			/// </summary>
			USBTX = 33,
			/// <summary>
			/// USBRX pin.
			/// </summary>
			USBRX = 32,

			/// <summary>
			/// Underlying microcontroller UART TX.
			/// </summary>
			STDIO_UART_TX = 33,
			/// <summary>
			/// Underlying microcontroller UART RX.
			/// </summary>
			STDIO_UART_RX = 32,

			/// <summary>
			/// I2C0 SCL.
			/// </summary>
			I2C0_SCL = 23,
			/// <summary>
			/// I2C0 SDA.
			/// </summary>
			I2C0_SDA = 22,
			/// <summary>
			/// I2C1 SCL.
			/// </summary>
			I2C1_SCL = 53,
			/// <summary>
			/// I2C1 SDA.
			/// </summary>
			I2C1_SDA = 52,

			/// <summary>
			/// UART0 RX pin.
			/// </summary>
			UART0_RX = 0,
			/// <summary>
			/// UART0 TX pin.
			/// </summary>
			UART0_TX = 1,
			/// <summary>
			/// UART0 CTS pin.
			/// </summary>
			UART0_CTS = 2,
			/// <summary>
			///    UART0 RTS pin.
			/// </summary>
			UART0_RTS = 3,
			/// <summary>
			/// UART1 RX pin.
			/// </summary>
			UART1_RX = 32,
			/// <summary>
			/// UART1 TX pin.
			/// </summary>
			UART1_TX = 33,
			/// <summary>
			/// UART2 RX pin.
			/// </summary>
			UART2_RX = 48,
			/// <summary>
			/// UART2 TX pin.
			/// </summary>
			UART2_TX = 49,
			/// <summary>
			/// UART2 CTS pin.
			/// </summary>
			UART2_CTS = 50,
			/// <summary>
			/// UART2 RTS pin.
			/// </summary>
			UART2_RTS = 51,

			/// <summary>
			/// SPI0 SCK pin.
			/// </summary>
			SPI0_SCK = 4,
			/// <summary>
			/// SPI0 MOSI pin.
			/// </summary>
			SPI0_MOSI = 5,
			/// <summary>
			/// SPI0 MISO pin.
			/// </summary>
			SPI0_MISO = 6,
			/// <summary>
			/// SPI0 SS pin.
			/// </summary>
			SPI0_SS = 7,

			/// <summary>
			/// SPI1 SCK pin.
			/// </summary>
			SPI1_SCK = 16,
			/// <summary>
			/// SPI1 MOSI pin.
			/// </summary>
			SPI1_MOSI = 17,
			/// <summary>
			/// SPI1 MISO pin.
			/// </summary>
			SPI1_MISO = 18,
			/// <summary>
			/// SPI1 SS pin.
			/// </summary>
			SPI1_SS = 19,

			/// <summary>
			/// SPI2 SCK pin.
			/// </summary>
			SPI2_SCK = 36,
			/// <summary>
			/// SPI2 MOSI pin.
			/// </summary>
			SPI2_MOSI = 37,
			/// <summary>
			/// SPI2 MISO pin.
			/// </summary>
			SPI2_MISO = 38,
			/// <summary>
			/// SPI2 SS pin.
			/// </summary>
			SPI2_SS = 39,

			/// <summary>
			/// Not connected.
			/// </summary>
			NC = 255
		}

		/// <summary>
		/// Pin modes.
		/// </summary>
		public enum PinMode
		{
			/// <summary>
			/// Pulls the pin up to VCORE.
			/// </summary>
			PullUp,
			/// <summary>
			/// Initializes in push up mode.
			/// </summary>
			PullDown,
			/// <summary>
			/// Open drain.
			/// </summary>
			OpenDrain,
			/// <summary>
			/// Pull up mode not set.
			/// </summary>
			PullNone,
			/// <summary>
			/// Open drain mode when acting as an output
			/// </summary>
		    PullDefault = PullUp
		}

		/// <summary>
		/// Pairs the response status of a command with the data retrieved (if any).
		/// </summary>
		/// <remarks>
		/// This functions as a simple container for all types of reads (as defined by our wrapper)
		/// and provides a bundled status/response return for the convenience of the user.
		/// </remarks>
		public struct ListInterfaceResponse
		{
			/// <summary>
			/// Result status of the command function call.
			/// </summary>
			public ResponseStatus Status;
			/// <summary>
			/// Listed interfaces of the command function call.
			/// </summary>
			public Interface[] Interfaces;
			/// <summary>
			/// Constructor for the list interface response.
			/// </summary>
			/// <param name="status">Result of the ListInterfaces command.</param>
			/// <param name="interfaces">Current interfaces and their properties.</param>
			public ListInterfaceResponse(ResponseStatus status, Interface[] interfaces)
			{
				this.Status = status;
				this.Interfaces = interfaces;
			}
		}

		/// <summary>
		/// Pairs the response status of a command with the data retrieved (if any).
		/// </summary>
		/// <remarks>
		/// This functions as a simple container for all types of reads (as defined by our wrapper)
		/// and provides a bundled status/response return for the convenience of the user.
		/// </remarks>
		public struct PlatformInfoResponse
		{
			/// <summary>
			/// Result status of the command function call.
			/// </summary>
			public ResponseStatus Status;
			/// <summary>
			/// Resulting data of the command function call if any; otherwise null.
			/// </summary>
			public PlatformInfo Info;
			/// <summary>
			/// Constructor for the PlatformInfoResponse type.
			/// </summary>
			/// <param name="status">Status of the call.</param>
			/// <param name="info">PlatformInfo structure to return.</param>
			public PlatformInfoResponse(ResponseStatus status, PlatformInfo info)
			{
				this.Status = status;
				this.Info = info;
			}
		}

		/// <summary>
		/// Pairs the response status of a command with the data retrieved (if any).
		/// </summary>
		/// <remarks>
		/// This functions as a simple container for all types of reads (as defined by our wrapper)
		/// and provides a bundled status/response return for the convenience of the user.
		/// </remarks>
		public struct SpiResponse
		{
			/// <summary>
			/// Result status of the command function call.
			/// </summary>
			public ResponseStatus Status;
			/// <summary>
			/// Resulting data of the command function call if any; otherwise null.
			/// </summary>
			public uint[] Data;

			/// <summary>
			/// Constructor for the spi response type.
			/// </summary>
			/// <param name="status"></param>
			/// <param name="data"></param>
			public SpiResponse(ResponseStatus status, uint[] data)
			{
				this.Status = status;
				this.Data = data;
			}
		}

		/// <summary>
		/// Pairs the response status of a command with the data retrieved (if any).
		/// </summary>
		/// <remarks>
		/// This functions as a simple container for all types of reads (as defined by our wrapper)
		/// and provides a bundled status/response return for the convenience of the user.
		/// </remarks>
		public struct I2CResponse
		{
            /// <summary>
            /// Result status of the command function call
            /// </summary>
            public ResponseStatus Status;
			/// <summary>
			/// Resulting data of the command function call if any; otherwise null.
			/// </summary>
			public byte[] Data;

			/// <summary>
			/// Constructor for the I2C response type.
			/// </summary>
			/// <param name="status">Result status of the command function call</param>
			/// <param name="data">Read data (if any) from the serial port.</param>
			public I2CResponse(ResponseStatus status, byte[] data)
            {
                this.Status = status;
                this.Data = data;
            }
		}

		/// <summary>
		/// Pairs the response status of a command with the data retrieved (if any).
		/// </summary>
		/// <remarks>
		/// This functions as a simple container for all types of reads (as defined by our wrapper)
		/// and provides a bundled status/response return for the convenience of the user.
		/// </remarks>
		public struct UartResponse
		{
			/// <summary>
			/// Result status of the command function call.
			/// </summary>
			public ResponseStatus Status;
			/// <summary>
			/// Resulting data of the command function call if any; otherwise null.
			/// </summary>
			public byte[] Data;

			/// <summary>
			/// Constructor for the UART response type.
			/// </summary>
			/// <param name="status">Result status of the command function call.</param>
			/// <param name="data">REsulting data of the command function call if any; otherwise null.</param>
			public UartResponse(ResponseStatus status, byte[] data)
			{
				this.Status = status;
				this.Data = data;
			}
		}

		/// <summary>
		/// Pairs the response status of a command with the data retrieved (if any).
		/// </summary>
		/// <remarks>
		/// This functions as a simple container for all types of reads (as defined by our wrapper)
		/// and provides a bundled status/response return for the convenience of the user.
		/// </remarks>
		public struct GpioResponse
		{
			/// <summary>
			/// Result status of the command function call.
			/// </summary>
			public ResponseStatus Status;
			/// <summary>
			/// Resulting data of the command function call if any; otherwise null.
			/// </summary>
			public byte Data;

			/// <summary>
			/// Constructor for the GPIO response type.
			/// </summary>
			/// <param name="status">Result status of the command function call.</param>
			/// <param name="data">Resulting data of the command function call if any; otherwise null.</param>
			public GpioResponse(ResponseStatus status, byte data)
			{
				this.Status = status;
				this.Data = data;
			}
		}

		/// <summary>
		/// Pairs the response status of a command with the data retrieved (if any).
		/// </summary>
		/// <remarks>
		/// This functions as a simple container for all types of reads (as defined by our wrapper)
		/// and provides a bundled status/response return for the convenience of the user.
		/// </remarks>
		public struct PwmResponse
		{
			/// <summary>
			/// Result status of the command function call.
			/// </summary>
			public ResponseStatus Status;
			/// <summary>
			/// Resulting data of the command function call if any; otherwise null.
			/// </summary>
			public Single Data;

			/// <summary>
			/// Constructor for the response.
			/// </summary>
			/// <param name="status">Status of the function call.</param>
			/// <param name="data">Resulting data of the command function call if any; otherwise null.</param>
			public PwmResponse(ResponseStatus status, Single data)
			{
				this.Status = status;
				this.Data = data;
			}
		}

		/// <summary>
		/// Pairs the response status of a command with the data retrieved (if any).
		/// </summary>
		/// <remarks>
		/// This functions as a simple container for all types of reads (as defined by our wrapper)
		/// and provides a bundled status/response return for the convenience of the user.
		/// </remarks>
		public struct AdcResponse
		{
			/// <summary>
			/// Result status of the command function call.
			/// </summary>
			public ResponseStatus Status;
			/// <summary>
			/// Resulting data of the command function call if any; otherwise null.
			/// </summary>
			public UInt16 Data;

			/// <summary>
			/// Constructor for the ADC response type.
			/// </summary>
			/// <param name="status">Result status of the command function call.</param>
			/// <param name="data">Resulting data of the command function call if any; otherwise null.</param>
			public AdcResponse(ResponseStatus status, UInt16 data)
			{
				this.Status = status;
				this.Data = data;
			}
		}

		/// <summary>
		/// Pairs the response status of a command with the data retrieved (if any).
		/// </summary>
		/// <remarks>
		/// This functions as a simple container for all types of reads (as defined by our wrapper)
		/// and provides a bundled status/response return for the convenience of the user.
		/// </remarks>
		public struct OneWireResponse
		{
			/// <summary>
			/// Result status of the command function call.
			/// </summary>
			public ResponseStatus Status;
			/// <summary>
			/// Resulting data of the command function call if any; otherwise null.
			/// </summary>
			public byte[] Data;

			/// <summary>
			/// Constructor for the OneWire response type.
			/// </summary>
			/// <param name="status">Result status of the command function call.</param>
			/// <param name="data">Resulting data of the command function call if any; otherwise null.</param>
			public OneWireResponse(ResponseStatus status, byte[] data)
			{
				this.Status = status;
				this.Data = data;
			}
		}

		/// <summary>
		/// Result of one exchange. Data is the whole reply frame including the length, status and
		/// command bytes, or null when no frame was read.
		/// </summary>
		private struct GenericResponse
		{
			public ResponseStatus Status;
			public byte[] Data;

			public GenericResponse(ResponseStatus status, byte[] data)
			{
				this.Status = status;
				this.Data = data;
			}
		}

        /// <summary>
        /// Pairs the response status of a command with the data retrieved (if any).
        /// </summary>
        /// <remarks>
        /// This functions as a simple container for all types of reads (as defined by our wrapper)
        /// and provides a bundled status/response return for the convenience of the user.
        /// </remarks>
        public struct UniqueIDResponse
        {
            /// <summary>
            /// Result status of the command function call.
            /// </summary>
            public ResponseStatus Status;

            /// <summary>
            /// Resulting data of the comamnd function call if any; otheriwse null.
            /// </summary>
            public byte[] ID;

            /// <summary>
            /// Constructor for the UniqueIDResponse type.
            /// </summary>
            /// <param name="status">Result status of the command function call.</param>
            /// <param name="id">Unique device ID.</param>
            public UniqueIDResponse(ResponseStatus status, byte[] id)
            {
                this.Status = status;
                this.ID = id;
            }
        }

		/// <summary>
		/// Instructions sets in order to communicate with protocol.
		/// </summary>
		enum ProtocolCommands
		{
			/// <summary>
			/// Each value is the command byte on the wire. Members without an explicit value take
			/// the previous one plus one, so inserting or reordering members changes codes.
			/// ReceiveMessageBinary also accepts any defined value as a valid reply code.
			/// </summary>
			AddInterface = 1,
			GetPlatformInfo,
			SwitchToAsciiMode,
			RemoveInterface,
			RemoveAllInterfaces,
			ListInterfaces,
			SaveConfiguration,
			RemoveConfiguration,
			SetTimeout,
            /// <summary>
            /// Explicit 10 equals SetTimeout + 1, so codes 1 to 10 run unbroken.
            /// </summary>
            GetUniqueID = 10,
            /// <summary>
            /// Declared here but valued 47. SpiFormat below restarts at 16, so SpiFrequency to
            /// Spi3WireWriteRead are 17 to 19.
            /// </summary>
            SwitchToAsciiModeGeneric = 47,
			SpiFormat = 16,
			SpiFrequency,
            SpiWrite,
		    Spi3WireWriteRead,
			/// <summary>
			/// I2CFrequency to I2CReadByte are 32 to 39.
			/// </summary>
			I2CFrequency = 32,
			I2CRead,
			I2CWrite,
			I2CWriteRepeated,
			I2CStart,
			I2CStop,
			I2CWriteByte,
		    I2CReadByte,
            /// <summary>
            /// UartFormat to UartStopRead are 48 to 53.
            /// </summary>
            UartFormat = 48,
			UartRead,
            UartBaud,
			UartWrite,
			UartStartRead,
			UartStopRead,
			GpioRead = 64,
			GpioWrite = 65,
			GpioSetMode = 67,
			/// <summary>
			/// Declared after GpioSetMode but valued 66; every GPIO-area value is explicit, so
			/// their order here does not matter.
			/// </summary>
			ChangeVoltageLevel = 66,
			/// <summary>
			/// PwmWrite to PwmPulseWidth are 80 to 83.
			/// </summary>
			PwmWrite = 80,
			PwmRead,
			PwmPeriod,
			PwmPulseWidth,
			AdcRead = 97,
			/// <summary>
			/// OneWireSetup to OneWireRead are 112 to 121.
			/// </summary>
			OneWireSetup = 112,
			OneWireReadRom,
			OneWireMatchRom,
			OneWireSkipRom,
			OneWireResume,
			OneWireSearchRom,
			OneWireSetExtPullup,
			OneWireSetOverdrive,
			OneWireWrite,
			OneWireRead
		}

		/// <summary>
		/// Reply messages received from Develop Board.
		/// </summary>

		public enum ResponseStatus
		{
            /// <summary>
            /// Command was processed and HOST &lt;- RESULT with it's value.
            /// </summary>
			SuccessfulResponse = 0,
            /// <summary>
            /// Not enough data was sent to parse the message.
            /// </summary>
			NullResponse = -1,
            /// <summary>
            /// Reserved but not used.
            /// </summary>
			Timeout = -2,
            /// <summary>
            /// Wrong command code found.
            /// </summary>
			FunctionIdUnidentified = -3,
            /// <summary>
            /// Decided command code and applied command code does not match.
            /// </summary>
			FunctionIdUnmatched = -4,
            /// <summary>
            /// Cannot write more data to the transmit buffer.
            /// </summary>
			Overflow = -5,
            /// <summary>
            /// Host cannot open Bridge Module.
            /// </summary>
			ComPortUnavailable = -6,
            /// <summary>
            /// Same as SuccessfulResponse.
            /// </summary>
			SUCCESS = SuccessfulResponse,
            /// <summary>
            /// No exchange took place (callers' initial value).
            /// </summary>
			Unknown = -7
		}
		#endregion
	}

}
