namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies where an adornment sits along the height of the adorned element: inside it (Top,
	/// Center, Bottom) or at its outer edge (Outside*: flush inside, WithOffset: fully outside,
	/// WithShift: straddling the edge).
	/// </summary>
	public enum AdornmentVerticalAlignment
	{
		Top,
		Center,
		Bottom,
		OutsideTop,
		OutsideTopWithOffset,
		OutsideTopWithShift,
		OutsideBottom,
		OutsideBottomWithOffset,
		OutsideBottomWithShift,
	}
}
