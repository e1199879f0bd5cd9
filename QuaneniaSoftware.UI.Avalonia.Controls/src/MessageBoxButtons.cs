using System;

namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies the buttons a message box shows; each button is its own flag, so they combine.
	/// </summary>
	[Flags]
	public enum MessageBoxButtons
	{
		OK = 1,
		Yes = 2,
		No = 4,
		Abort = 8,
		Retry = 16,
		Ignore = 32,
		Close = 64,
		Cancel = 128,
		Help = 256,
	}
}
