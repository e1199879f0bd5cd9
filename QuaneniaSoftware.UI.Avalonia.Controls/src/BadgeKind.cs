namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies how a <see cref="Badge"/> is drawn.
	/// </summary>
	public enum BadgeKind
	{
		/// <summary>A dot without content, else the content.</summary>
		Default,
		Content,
		Dot,
	}
}
