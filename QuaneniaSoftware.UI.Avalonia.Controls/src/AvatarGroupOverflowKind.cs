namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies what an <see cref="AvatarGroup"/> does with items that don't fit inline.
	/// </summary>
	public enum AvatarGroupOverflowKind
	{
		/// <summary>Items never overflow.</summary>
		None,
		/// <summary>Overflowed items are listed in a popup opened from the "+N" button.</summary>
		Popup,
	}
}
