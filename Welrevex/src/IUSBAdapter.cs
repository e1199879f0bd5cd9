namespace Welrevex
{
	/// <summary>
	/// Raised with the bytes an adapter has just received, in arrival order.
	/// </summary>
	public delegate void USBAdapterDataReceivedEventHandler(byte[] data);

	/// <summary>
	/// The transport under Bridge: CDCAdapter (serial port) or HIDAdapter (HID reports).
	/// </summary>
	public interface IUSBAdapter
	{
		event USBAdapterDataReceivedEventHandler DataReceived;

		/// <summary>
		/// False on a fresh instance, true between a successful Open and Close.
		/// </summary>
		bool IsOpen { get; }

		/// <summary>
		/// Opens the named device; may throw, which Bridge.Open reports as ComPortUnavailable.
		/// </summary>
		void Open(string device);

		void Close();

		void Write(byte[] buffer, int offset, int count);
	}
}
