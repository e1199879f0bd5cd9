using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives;

/// <summary>
/// Represents an inline panel.
/// </summary>
public class AvatarGroupInlinePanel : Panel, IOrientedElement
{
	/// <summary>
	/// The layout always runs along the horizontal axis, and the Extent/Ascent helpers read width
	/// and height through this orientation.
	/// </summary>
	Orientation IOrientedElement.Orientation => Orientation.Horizontal;

	/// <summary>
	/// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the <see cref="T:Avalonia.Controls.Panel"/>.
	/// </summary>
	/// <param name="availableSize">
	/// The available size that has been given by the layout system. Children should
	/// not attempt to return a desired size larger than this.
	/// </param>
	protected override Size MeasureOverride(Size availableSize)
	{
		double size = 0;
		double ascent = default;

		// Hidden children take no space and are skipped in both measure and arrange.
		foreach (Control? child in this.Children.Where((Control c) => c.IsVisible))
		{
			child.Measure(availableSize);

			Size desiredSize = child.DesiredSize;
			// The extents of the children add up with no gaps, while the ascent is the largest
			// child's. For example, children 32 and 40 wide give 72.
			size += this.GetSizeExtent(desiredSize);
			ascent = Math.Max(ascent, this.GetSizeAscent(desiredSize));
		}

		return this.CreateSize(size, ascent);
	}

	/// <summary>
	/// When implemented in a derived class, positions child elements and determines a size for a <see cref="Panel"/> derived class.
	/// </summary>
	/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
	protected override Size ArrangeOverride(Size finalSize)
	{
		double sizeArrange = 0;
		double ascentArrange = this.GetSizeAscent(finalSize);
		foreach (Control? child in this.Children.Where((Control c) => c.IsVisible))
		{
			var desiredSize = child.DesiredSize;
			var sizeChild = this.GetSizeExtent(desiredSize);
			var ascentChild = this.GetSizeAscent(desiredSize);
			// Each child is centred along the ascent axis within the final ascent. For example, a
			// final ascent of 40 and a child of 32 give an offset of 4.
			child.Arrange(this.CreateRect(sizeArrange, (ascentArrange - ascentChild) / 2, sizeChild, ascentChild));
			sizeArrange += sizeChild;
		}

		return this.CreateSize(sizeArrange, ascentArrange);
	}
}
