namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies when an overlay user prompt shows a title bar.
	/// </summary>
	public enum UserPromptOverlayTitleMode
	{
		AlwaysHide,
		AlwaysShow,
		ShowWhenNoHeader,
	}
}
