namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies how a user prompt is shown.
	/// </summary>
	public enum UserPromptDisplayMode
	{
		/// <summary>In a modal dialog window; fails where windows can't be shown.</summary>
		Dialog,
		/// <summary>In a modal dialog window where windows can be shown, else as an overlay.</summary>
		DialogPreferred,
		/// <summary>As an overlay over the owner.</summary>
		Overlay,
	}
}
