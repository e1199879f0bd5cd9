namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives
{
    using QuaneniaSoftware.UI.Avalonia.Controls;
    using global::Avalonia;
    using global::Avalonia.Controls;
    using global::Avalonia.Controls.Primitives;
    using global::Avalonia.Input;
    using global::Avalonia.Layout;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents a panel that arranges <see cref="Avatar"/> controls.
    /// </summary>
    /// <remarks>Applying styles to this class is not recommended. This type is a primitive control element.</remarks>
    public class AvatarGroupPanel : OverflowingItemsControlPanelBase, IOrientedElement
    {
        /// <summary>
        /// Gets the orientation of child elements.
        /// </summary>
        public Orientation Orientation => Orientation.Horizontal;

        /// <summary>
        /// Only visible containers take part in measuring, so collapsed items neither occupy inline
        /// space nor move to the overflow list.
        /// </summary>
        private IList<Control> RealizedVisibleContainers => GetRealizedContainers()?.Where(c => c.IsVisible).ToArray() ?? Array.Empty<Control>();

        /// <summary>
        /// Falls back to the property's default when the panel is not hosted by an AvatarGroup, so
        /// layout still works standalone.
        /// </summary>
        private double ItemLength => AvatarGroup?.ItemLength ?? AvatarGroup.ItemLengthProperty.GetDefaultValue(typeof(AvatarGroup));

        private int MaxInlineCount => AvatarGroup?.MaxInlineCount ?? AvatarGroup.MaxInlineCountProperty.GetDefaultValue(typeof(AvatarGroup));

        /// <summary>
        /// Capped at 1 so an item never shifts back past the start of the previous item; a value of
        /// 0.25 with a 40 pixel item pulls each later item 10 pixels left.
        /// </summary>
        private double OverlapPercentage => Math.Min(1, AvatarGroup?.OverlapPercentage ?? AvatarGroup.OverlapPercentageProperty.GetDefaultValue(typeof(AvatarGroup)));

        private AvatarGroup? AvatarGroup => ItemsControl as AvatarGroup;

        /// <summary>
        /// When overridden in a derived class, arranges content.
        /// </summary>
        /// <param name="finalSize">The size that this object should use to arrange its child elements.</param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var totalDistance = 0d;
            // Items are centred across the final breadth rather than the item length, so a taller
            // panel keeps badges vertically centred.
            var breadth = this.GetSizeAscent(finalSize);
            var totalBreadth = breadth;
            var itemLength = ItemLength;

            var firstIndex = 0;
            foreach (var child in Children.Where(x => x.IsVisible))
            {
                // The first item starts at zero; each later one is pulled back by the overlap, so
                // three 40 pixel items at 0.25 sit at 0, 30 and 60 for a total of 100.
                if (firstIndex > 0)
                    totalDistance -= itemLength * OverlapPercentage;
                child.Arrange(this.CreateRect(totalDistance, (totalBreadth - itemLength) / 2, itemLength, itemLength));
                totalDistance += itemLength;

                firstIndex++;
            }

            // The returned length is the overlapped run, matching what MeasureOverride computed
            // for the inline items.
            return this.CreateSize(totalDistance, breadth);
        }

        /// <summary>
        /// Gets the control that should receive focus for a given direction.
        /// </summary>
        /// <param name="direction">The direction.</param>
        /// <param name="from">The control from which focus is moving.</param>
        /// <param name="wrap">Whether focus should wrap when it reaches the end of the panel.</param>
        /// <returns>The control.</returns>
        protected override IInputElement? GetControl(NavigationDirection direction, IInputElement? from, bool wrap)
        {
            var itemCount = Children.Count;
            var fromControl = from as Control;

            // Without a source control only First can pick a target; every other direction needs a
            // starting index.
            if (itemCount == 0 || (fromControl == null && direction != NavigationDirection.First))
                return null;

            var vertical = Orientation == Orientation.Vertical;
            // Clamped so a stale index past the end is treated as the last item.
            var current = Math.Min(itemCount - 1, fromControl != null ? IndexFromContainer(fromControl) : -1);
            var index = current;

            switch (direction)
            {
                case NavigationDirection.First:
                    index = 0;
                    break;
                case NavigationDirection.Last:
                    index = itemCount - 1;
                    break;
                case NavigationDirection.Next:
                    ++index;
                    break;
                case NavigationDirection.Previous:
                    --index;
                    break;
                case NavigationDirection.Up:
                    if (vertical)
                    {
                        --index;
                    }

                    break;
                case NavigationDirection.Down:
                    if (vertical)
                    {
                        ++index;
                    }

                    break;
                case NavigationDirection.Left:
                    if (!vertical)
                    {
                        --index;
                    }

                    break;
                case NavigationDirection.Right:
                    if (!vertical)
                    {
                        ++index;
                    }

                    break;
                default:
                    return null;
            }

            // Directions across the orientation leave the index unchanged, so focus stays on the
            // source element.
            if (current == index)
                return from;

            // Without wrapping, an out of range index is passed on unchanged to ScrollIntoView.
            if (wrap)
            {
                if (index < 0) index = itemCount - 1;
                else if (index >= itemCount) index = 0;
            }

            return ScrollIntoView(index);
        }

        /// <summary>
        /// Measures the child elements of a <see cref="AvatarGroupPanel"/> in anticipation of arranging them during the <see cref="ArrangeOverride"/> pass.
        /// </summary>
        /// <param name="availableSize">The available size that the parent element can give to the child elements.</param>
        /// <returns>The desired size of the panel.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            var totalDistance = 0d;
            var availableLength = this.GetSizeExtent(availableSize);
            var itemLength = ItemLength;
            // The panel is square-celled, so the item length also serves as the cross-axis
            // breadth.
            var breadth = ItemLength;
            var itemSize = new Size(breadth, breadth);
            var overlapLength = breadth * OverlapPercentage;

            // Realize all existing containers
            RealizeAllContainers();

            // Get whether overflow is supported
            var isOverflowSupported = IsOverflowSupported;

            // Check whether an are containers already overflowed
            var overflowed = isOverflowSupported && (breadth > availableLength);

            // Measure each of the child content presenters
            var maxInlineCount = MaxInlineCount;
            var inlineChildIndex = 0;
            var overflowChildIndex = 0;
            var childrenList = RealizedVisibleContainers;
            for (var index = 0; index < childrenList.Count; index++)
            {
                var child = childrenList[index];
                child.Measure(itemSize);

                if (!overflowed)
                {
                    // MaxInlineCount always caps inline items, even when overflow is not
                    // supported.
                    var exceedsInlineLimit = index >= maxInlineCount;
                    // Adds the next item's overlapped length to the current run to test whether it
                    // would pass the available length.
                    var exceedsAvailableLength = (totalDistance - (index > 0 ? overlapLength : 0) + breadth) > availableLength;

                    overflowed = exceedsInlineLimit || (isOverflowSupported && exceedsAvailableLength);
                    if (isOverflowSupported & !overflowed)
                    {
                        // Check to see if there is room for the overflow affordance after the current item
                        if ((totalDistance - (index > 0 ? overlapLength : 0) + breadth - overlapLength + breadth) > availableLength && index < childrenList.Count - 1)
                        {
                            // Overflow next time, need room for the affordance and the current item
                            overflowed = true;
                        }
                    }

                    if (!overflowed)
                    {
                        MoveChildToThisPanel(inlineChildIndex++, child);
                        totalDistance += (index > 0 ? -overlapLength : 0) + breadth;
                        continue;
                    }
                }

                // Once overflowed is set it stays set, so every remaining item goes to the
                // overflow panel in order.
                MoveChildToOverflowPanel(overflowChildIndex++, child);
            }

            if (IsOverflowSupported && overflowed)
            {
                // Need more room for the overflow affordance
                if (totalDistance > 0)
                {
                    // Trims one overlap so the affordance, drawn after the inline items, overlaps
                    // the last inline badge like the others.
                    totalDistance = Math.Max(0, totalDistance - overlapLength);
                }
            }

            // Reports the overflow count to the host so it can show how many items are hidden.
            if (ItemsControl is { } itemsControl) SetOverflowedItemCount(itemsControl, overflowChildIndex);

            // Desired breadth is always one item length, regardless of available size.
            return this.CreateSize(totalDistance, itemLength);
        }
    }
}
