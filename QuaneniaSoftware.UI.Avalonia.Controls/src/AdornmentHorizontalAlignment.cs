namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies where an adornment sits across the adorned element: inside it (Left, Center,
	/// Right) or at its outer edge (Outside*: flush inside, WithOffset: fully outside, WithShift:
	/// straddling the edge).
	/// </summary>
	public enum AdornmentHorizontalAlignment
	{
		Left,
		Center,
		Right,
		OutsideLeft,
		OutsideLeftWithOffset,
		OutsideLeftWithShift,
		OutsideRight,
		OutsideRightWithOffset,
		OutsideRightWithShift,
	}
}
