using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives;

/// <summary>
/// Represents an overflow panel.
/// </summary>
public class AvatarGroupOverflowPanel : Panel, IOrientedElement
{
	Orientation IOrientedElement.Orientation => Orientation.Horizontal;

	/// <summary>
	/// Without an AvatarGroup templated parent, the property's default value is used so layout
	/// still works.
	/// </summary>
	private double ItemLength => this.AvatarGroup?.ItemLength ?? AvatarGroup.ItemLengthProperty.GetDefaultValue(typeof(AvatarGroup));

	private double OverlapPercentage => this.AvatarGroup?.OverlapPercentage ?? AvatarGroup.OverlapPercentageProperty.GetDefaultValue(typeof(AvatarGroup));

	private AvatarGroup? AvatarGroup => this.TemplatedParent as AvatarGroup;

	/// <summary>
	/// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the <see cref="T:Avalonia.Controls.Panel"/>.
	/// </summary>
	/// <param name="availableSize">
	/// The available size that has been given by the layout system. Children should
	/// not attempt to return a desired size larger than this.
	/// </param>
	protected override Size MeasureOverride(Size availableSize)
	{
		var size = 0.0;
		var ascent = 0.0;
		var itemLength = this.ItemLength;
		var itemSize = new Size(itemLength, itemLength);
		var availableSizeExtent = this.GetSizeExtent(availableSize);

		var children = this.Children.Where((Control c) => c.IsVisible).ToArray();
		for (var index = 0; index < children.Length; index++)
		{
			var child = children[index];
			// Every child is measured at a square ItemLength size, whatever space is available.
			child.Measure(itemSize);
			var sizeChild = this.GetSizeExtent(child.DesiredSize);
			var ascentChild = this.GetSizeAscent(child.DesiredSize);
			// Each child after the first pulls back by its own extent times OverlapPercentage. For
			// example, three 32-wide items at 0.25 give 32 + 24 + 24 = 80.
			if (index > 0)
				size -= (sizeChild * this.OverlapPercentage);
			size += sizeChild;
			ascent = Math.Max(ascent, ascentChild);
		}

		return this.CreateSize(size, ascent);
	}

	/// <summary>
	/// When implemented in a derived class, positions child elements and determines a size for a <see cref="Panel"/> derived class.
	/// </summary>
	/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
	protected override Size ArrangeOverride(Size finalSize)
	{
		var sizeArrange = 0.0;
		var ascentArrange = this.GetSizeAscent(finalSize);
		var index = default(int);

		foreach (Control? child in this.Children.Where((Control c) => c.IsVisible))
		{
			// Calculate whole positioning based
			if (index == 0)
			{
				var sizeChild = this.GetSizeExtent(child.DesiredSize);
				var ascentChild = this.GetSizeAscent(child.DesiredSize);
				child.Arrange(this.CreateRect(sizeArrange, (ascentArrange - ascentChild) / 2, sizeChild, ascentChild));
				sizeArrange += sizeChild;
			}

			// Calculate overlapping positioning based
			else
			{
				var sizeChild = this.GetSizeExtent(child.DesiredSize);
				var ascentChild = this.GetSizeAscent(child.DesiredSize);
				// This has to match the subtraction in MeasureOverride exactly, or the last item
				// would be clipped or leave a gap.
				sizeArrange -= (sizeChild * this.OverlapPercentage);
				child.Arrange(this.CreateRect(sizeArrange, (ascentArrange - ascentChild) / 2, sizeChild, ascentChild));
				sizeArrange += sizeChild;
			}

			index++;
		}

		return this.CreateSize(sizeArrange, ascentArrange);
	}
}
