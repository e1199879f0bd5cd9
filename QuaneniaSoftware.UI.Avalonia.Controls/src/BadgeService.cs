using Avalonia;
using QuaneniaSoftware.UI.Avalonia.Controls.Primitives;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Styling;
using Avalonia.VisualTree;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Linq;
using System;

namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Provides methods and attached properties for the display of a badge on an <see cref="global::Avalonia.Visual"/>.
	/// </summary>
	public class BadgeService
	{

		/// <summary>
		/// Keys are weak references so that a badged element can still be collected. Because two
		/// WeakReference instances for the same element are never equal as keys, every lookup has
		/// to scan the entries and compare their targets.
		/// </summary>
		private static readonly Dictionary<WeakReference<Visual>, BadgeAdorner> badgeAdorners = new();
		/// <summary>
		/// Guards every read and write of badgeAdorners, because the dictionary is not thread safe
		/// and the scans below enumerate it.
		/// </summary>
		private static readonly object badgeAdornersLock = new();

		/// <summary>
		/// Identifies the BadgeService BadgeProperty dependency property.
		/// </summary>
		public static readonly AttachedProperty<Badge> BadgeProperty = AvaloniaProperty.RegisterAttached<Visual, Badge>("Badge", typeof(BadgeService));

		/// <summary>
		/// Identifies the BadgeService HorizontalAlignmentProperty dependency property.
		/// </summary>
		public static readonly AttachedProperty<AdornmentHorizontalAlignment> HorizontalAlignmentProperty = AvaloniaProperty.RegisterAttached<Visual, AdornmentHorizontalAlignment>("HorizontalAlignment", typeof(BadgeService), AdornmentHorizontalAlignment.Right);

		/// <summary>
		/// Identifies the BadgeService HorizontalOffsetProperty dependency property.
		/// </summary>
		public static readonly AttachedProperty<double> HorizontalOffsetProperty = AvaloniaProperty.RegisterAttached<Visual, double>("HorizontalOffset", typeof(BadgeService), 0.0);

		/// <summary>
		/// Identifies the BadgeService VerticalAlignmentProperty dependency property.
		/// </summary>
		public static readonly AttachedProperty<AdornmentVerticalAlignment> VerticalAlignmentProperty = AvaloniaProperty.RegisterAttached<Visual, AdornmentVerticalAlignment>("VerticalAlignment", typeof(BadgeService), AdornmentVerticalAlignment.Top);

		/// <summary>
		/// Identifies the BadgeService VerticalOffsetProperty dependency property.
		/// </summary>
		public static readonly AttachedProperty<double> VerticalOffsetProperty = AvaloniaProperty.RegisterAttached<Visual, double>("VerticalOffset", typeof(BadgeService), 0.0);

		/// <summary>
		/// Initializes the <see cref="BadgeService"/> class.
		/// </summary>
		static BadgeService()
		{
			// Register for property change events
			BadgeProperty.Changed.AddClassHandler<Visual>(OnBadgePropertyChanged);
			// All four position properties share one handler, so a change to any alignment or
			// offset re-places an existing adorner without rebuilding it.
			HorizontalAlignmentProperty.Changed.AddClassHandler<Visual>(OnAdornmentPositionPropertyChanged);
			HorizontalOffsetProperty.Changed.AddClassHandler<Visual>(OnAdornmentPositionPropertyChanged);
			VerticalAlignmentProperty.Changed.AddClassHandler<Visual>(OnAdornmentPositionPropertyChanged);
			VerticalOffsetProperty.Changed.AddClassHandler<Visual>(OnAdornmentPositionPropertyChanged);
		}

		/// <summary>
		/// Prevents instances of the <see cref="BadgeService"/> class from being created.
		/// </summary>
		private BadgeService()
		{
		}

		/// <summary>
		/// Occurs when the adornment position properties change.
		/// </summary>
		/// <param name="sender">The instance containing the event data.</param>
		/// <param name="e">A <see cref="AvaloniaPropertyChangedEventArgs"/> that contains the event data.</param>
		private static void OnAdornmentPositionPropertyChanged(AvaloniaObject sender, AvaloniaPropertyChangedEventArgs e)
		{
			// See if there's an adorner and update if found
			while (sender is Visual element && TryGetBadgeAdorner(element, out var badgeAdorner))
			{
				// The loop body runs at most once because of the break; it acts as an if that also
				// keeps element and badgeAdorner in scope.
				badgeAdorner.UpdatePosition();
				break;
			}
		}

		/// <summary>
		/// Occurs when the BadgeProperty changes.
		/// </summary>
		/// <param name="sender">The instance containing the event data.</param>
		/// <param name="e">A <see cref="AvaloniaPropertyChangedEventArgs"/> that contains the event data.</param>
		private static void OnBadgePropertyChanged(AvaloniaObject sender, AvaloniaPropertyChangedEventArgs e)
		{
			// Try to get the visual element
			if (sender is Visual element)
			{
				// Get the old and new badge value
				var (oldBadge, newBadge) = e.GetOldAndNewValue<Badge?>();

				// If there was a badge
				if (oldBadge != null)
				{
					// Lock and remove the adorner for the element
					lock (badgeAdornersLock)
					{
						// Find the adorner for the element
						foreach (var kvp in badgeAdorners)
						{
							// Entries whose element has already been collected fail TryGetTarget
							// and are skipped here. They stay in the dictionary, because only a
							// match is removed.
							if (kvp.Key.TryGetTarget(out var target))
							{
								// Remove the badge adorner
								if (target.Equals(element))
								{
									// Removing and then breaking right away is the only way this
									// edits the dictionary mid-enumeration without the iterator
									// throwing on its next step.
									badgeAdorners.Remove(kvp.Key);
									// The old adorner is disposed after it leaves the map, so a
									// lookup made under the lock can never return an adorner that
									// is already disposed.
									kvp.Value.Dispose();
									break;
								}
							}
						}
					}
				}

				// Check for null badge
				if (newBadge != null)
				{
					// A new WeakReference is always a new key, so the assignment below adds an
					// entry and never replaces one. Duplicates are avoided only because the old
					// badge's entry was removed above.
					var target = new WeakReference<Visual>(element);
					BadgeAdorner badgeAdorner;

					// Lock and add the adorner
					lock (badgeAdornersLock)
					{
						// Create and add the adorner
						badgeAdorner = new BadgeAdorner(newBadge, element);
						// The adorner is built inside the lock, so a concurrent position change
						// cannot find the element with no adorner registered between creation and
						// insertion.
						badgeAdorners[target] = badgeAdorner;
					}
				}
			}
		}

		/// <summary>
		/// Returns the <see cref="BadgeAdorner"/> for the specified element.
		/// </summary>
		/// <param name="element">The element to get a badge adorner for.</param>
		/// <param name="adorner">When this method returns, the <see cref="BadgeAdorner"/> for the specified element; otherwise, <see langword="null" />.</param>
		/// <returns>
		/// <see langword="true" /> if a <see cref="BadgeAdorner"/> was found for the specified element; otherwise, <see langword="false" />.
		/// </returns>
		private static bool TryGetBadgeAdorner(Visual element, [NotNullWhen(true)] out BadgeAdorner? adorner)
		{
			// Lock and search the adorners
			lock (badgeAdornersLock)
			{
				// Find the adorner for the element
				foreach (var kvp in badgeAdorners)
				{
					// Returns the first live match. The removal path keeps at most one entry per
					// element for as long as badges are set through BadgeProperty.
					if (kvp.Key.TryGetTarget(out var target))
					{
						// Return the adorner
						if (target.Equals(element))
						{
							adorner = kvp.Value;
							return true;
						}
					}
				}
			}

			// Nothing found
			adorner = null;
			return false;
		}

		/// <summary>
		/// Returns the value of the <see cref="BadgeProperty"/> attached property for the specified obj.
		/// </summary>
		/// <param name="obj">The object from which the property value is read.</param>
		/// <returns>
		/// The value of the <see cref="BadgeProperty"/> attached property for the specified obj.
		/// </returns>
		public static Badge? GetBadge(AvaloniaObject obj)
		{
			return obj.GetValue(BadgeProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="BadgeProperty"/> attached property to a given <see cref="Badge"/>.
		/// </summary>
		/// <param name="obj">The object to which the property value is written.</param>
		/// <param name="value">The value to set.</param>
		public static void SetBadge(AvaloniaObject obj, Badge? value)
		{
			if (value is not null)
			{
				// IsActive is cleared while the property is set, so the adorner is created around
				// an inactive badge and then sees the original state restored. The badge is only
				// switched off temporarily when it was active.
				var wasActive = value.IsActive;
				if (wasActive)
					value.IsActive = false;
				obj.SetValue(BadgeProperty, value);
				// This restores the caller's value even when the badge was inactive to begin with,
				// so SetBadge never changes IsActive in the end.
				value.IsActive = wasActive;
			}
			else
			{
				// Setting null removes and disposes the existing adorner through
				// OnBadgePropertyChanged, and no new adorner is created.
				obj.SetValue(BadgeProperty, value);
			}
		}

		/// <summary>
		/// Returns the value of the <see cref="HorizontalAlignmentProperty"/> attached property for the specified obj.
		/// </summary>
		/// <param name="obj">The object from which the property value is read.</param>
		/// <returns>
		/// The value of the <see cref="HorizontalAlignmentProperty"/> attached property for the specified obj.
		/// </returns>
		public static AdornmentHorizontalAlignment GetHorizontalAlignment(AvaloniaObject obj)
		{
			return obj.GetValue(HorizontalAlignmentProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="HorizontalAlignmentProperty"/> attached property to a given <see cref="AdornmentHorizontalAlignment"/>.
		/// </summary>
		/// <param name="obj">The object to which the property value is written.</param>
		/// <param name="value">The value to set.</param>
		public static void SetHorizontalAlignment(AvaloniaObject obj, AdornmentHorizontalAlignment value)
		{
			obj.SetValue(HorizontalAlignmentProperty, value);
		}

		/// <summary>
		/// Returns the value of the <see cref="HorizontalOffsetProperty"/> attached property for the specified obj.
		/// </summary>
		/// <param name="obj">The object from which the property value is read.</param>
		/// <returns>
		/// The value of the <see cref="HorizontalOffsetProperty"/> attached property for the specified obj.
		/// </returns>
		public static double GetHorizontalOffset(AvaloniaObject obj)
		{
			return obj.GetValue(HorizontalOffsetProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="HorizontalOffsetProperty"/> attached property to a given <see cref="double"/>.
		/// </summary>
		/// <param name="obj">The object to which the property value is written.</param>
		/// <param name="value">The value to set.</param>
		public static void SetHorizontalOffset(AvaloniaObject obj, double value)
		{
			obj.SetValue(HorizontalOffsetProperty, value);
		}

		/// <summary>
		/// Returns the value of the <see cref="VerticalAlignmentProperty"/> attached property for the specified obj.
		/// </summary>
		/// <param name="obj">The object from which the property value is read.</param>
		/// <returns>
		/// The value of the <see cref="VerticalAlignmentProperty"/> attached property for the specified obj.
		/// </returns>
		public static AdornmentVerticalAlignment GetVerticalAlignment(AvaloniaObject obj)
		{
			return obj.GetValue(VerticalAlignmentProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="VerticalAlignmentProperty"/> attached property to a given <see cref="AdornmentVerticalAlignment"/>.
		/// </summary>
		/// <param name="obj">The object to which the property value is written.</param>
		/// <param name="value">The value to set.</param>
		public static void SetVerticalAlignment(AvaloniaObject obj, AdornmentVerticalAlignment value)
		{
			obj.SetValue(VerticalAlignmentProperty, value);
		}

		/// <summary>
		/// Returns the value of the <see cref="VerticalOffsetProperty"/> attached property for the specified obj.
		/// </summary>
		/// <param name="obj">The object from which the property value is read.</param>
		/// <returns>
		/// The value of the <see cref="VerticalOffsetProperty"/> attached property for the specified obj.
		/// </returns>
		public static double GetVerticalOffset(AvaloniaObject obj)
		{
			return obj.GetValue(VerticalOffsetProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="VerticalOffsetProperty"/> attached property to a given <see cref="double"/>.
		/// </summary>
		/// <param name="obj">The object to which the property value is written.</param>
		/// <param name="value">The value to set.</param>
		public static void SetVerticalOffset(AvaloniaObject obj, double value)
		{
			obj.SetValue(VerticalOffsetProperty, value);
		}

	}
}
