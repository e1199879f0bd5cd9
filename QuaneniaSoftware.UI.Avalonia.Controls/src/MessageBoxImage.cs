namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies the status image a message box shows.
	/// </summary>
	public enum MessageBoxImage
	{
		None,
		Information,
		Question,
		Warning,
		Error,
	}
}
