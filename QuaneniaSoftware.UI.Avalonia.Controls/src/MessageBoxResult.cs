namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies which message box button a user clicks. The first values follow the WinForms
	/// numbering (6 = Yes), since results are also resolved from integers.
	/// </summary>
	public enum MessageBoxResult
	{
		None = 0,
		OK = 1,
		Cancel = 2,
		Abort = 3,
		Retry = 4,
		Ignore = 5,
		Yes = 6,
		No = 7,
		Close = 8,
		Help = 9,
	}
}
