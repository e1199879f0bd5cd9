using Avalonia.Controls;

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives
{
	/// <summary>
	/// An items control whose items panel moves the items that don't fit into an overflow panel.
	/// </summary>
	public interface IOverflowingItemsControl
	{
		/// <summary>Gets whether items may move to the <see cref="OverflowPanel"/>.</summary>
		bool CanOverflow { get; }

		/// <summary>Gets the panel that hosts the inline items.</summary>
		Panel ItemsHostPanel { get; }

		/// <summary>Gets the panel that hosts the overflowed items.</summary>
		Panel OverflowPanel { get; }
	}
}
