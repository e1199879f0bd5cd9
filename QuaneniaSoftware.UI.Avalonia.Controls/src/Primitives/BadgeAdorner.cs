namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives;

using System;
using QuaneniaSoftware.UI.Avalonia.Controls;
using QuaneniaSoftware.Extensions;
using global::Avalonia;
using global::Avalonia.Controls;
using global::Avalonia.Controls.Primitives;
using global::Avalonia.Input;
using global::Avalonia.Layout;
using global::Avalonia.Threading;
using global::Avalonia.VisualTree;

/// <summary>
/// Provides an adorner that positions a <see cref="Badge"/> relative to the element being adorned.
/// </summary>
internal class BadgeAdorner : Canvas, IDisposable
{
  private readonly Visual adorned;
  private AdornerLayer? adornerLayer;
  private bool isDisposed;
  private readonly Badge badge;

  /// <summary>
  /// Initializes a new instance of the <see cref="BadgeAdorner"/> class.
  /// </summary>
  /// <param name="badge">The <see cref="Badge"/> being encapsulated by this adorner.</param>
  /// <param name="adorned">The <see cref="Visual"/> to adorn.</param>
  public BadgeAdorner(Badge badge, Visual adorned)
  {
    this.badge = badge ?? throw new ArgumentNullException(nameof(badge));
    this.adorned = adorned ?? throw new ArgumentNullException(nameof(adorned));

    // Setup
    this.badge[!InputElement.IsEnabledProperty] = this.adorned[!InputElement.IsEnabledProperty];
    AdornerLayer.SetIsClipEnabled(this, false);  // Ensure that drawing occurs outside the element being adorned
    this.Children.Add(this.badge);

    // Add adorner to adorner layer immediately if already attached
    if (this.adorned.IsAttachedToVisualTree())
    {
      // An element that is already attached will not raise AttachedToVisualTree until it is
      // detached again, so the adorner is added here.
      AddSelfToAdornerLayer();
    }

    // Watch for property and visual tree changes
    this.adorned.AttachedToVisualTree += AdornedElement_AttachedToVisualTree;
    this.adorned.DetachedFromVisualTree += AdornedElement_DetachedFromVisualTree;
    this.adorned.PropertyChanged += AdornedElement_PropertyChanged;
    this.badge.SizeChanged += Badge_SizeChanged;
  }

  /// <summary>
  /// Releases the resources associated with this object.
  /// </summary>
  public void Dispose()
  {
    // Repeated calls do nothing beyond suppressing finalization.
    if (!this.isDisposed)
    {
      this.adorned.PropertyChanged -= AdornedElement_PropertyChanged;
      this.adorned.AttachedToVisualTree -= AdornedElement_AttachedToVisualTree;
      this.adorned.DetachedFromVisualTree -= AdornedElement_DetachedFromVisualTree;
      this.badge.SizeChanged -= Badge_SizeChanged;

      // Remove adorner from adorner layer if showing
      this.Children.Clear();
      // This has an effect only if a layer was found when the adorner was added.
      RemoveSelfFromAdornerLayer();

      // Set flag
      this.isDisposed = true;
    }
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Adds this adorner to the adorner layer.
  /// </summary>
  private void AddSelfToAdornerLayer()
  {
    // Initialize adorner layer
    if (this.adornerLayer == null)
    {
      // The layer is looked up once and cached. If no layer is found, nothing is added, and the
      // lookup is retried on the next attach.
      this.adornerLayer = AdornerLayer.GetAdornerLayer(this.adorned);
    }

    if (this.adornerLayer != null)
    {
      this.adornerLayer.Children.Add(this);  // Add adorner to adorner layer
      // This lets the layer place this canvas over the adorned element, so the badge coordinates
      // below are relative to the element's top-left corner.
      this.SetValue(AdornerLayer.AdornedElementProperty, this.adorned);
      // The badge's visibility is bound to the adorned element's only once the adorner has been
      // added to a layer; the same binding is set again on every later attach.
      this.badge[!Visual.IsVisibleProperty] = this.adorned[!Visual.IsVisibleProperty];

      // Position the badge
      Dispatcher.UIThread.InvokeAsync(this.UpdatePosition);
    }
  }

  /// <summary>
  /// Handles the <see cref="Visual.AttachedToVisualTree"/> event.
  /// </summary>
  /// <param name="sender">Source of the event.</param>
  /// <param name="c">The <see cref="VisualTreeAttachmentEventArgs"/> instance containing the event data.</param>
  private void AdornedElement_AttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs c) => AddSelfToAdornerLayer();

  /// <summary>
  /// Handles the <see cref="Visual.DetachedFromVisualTree"/> event.
  /// </summary>
  /// <param name="sender">Source of the event.</param>
  /// <param name="c">The <see cref="VisualTreeAttachmentEventArgs"/> instance containing the event data.</param>
  private void AdornedElement_DetachedFromVisualTree(object? sender, VisualTreeAttachmentEventArgs c) => RemoveSelfFromAdornerLayer();

  /// <summary>
  /// Handles the <see cref="AvaloniaObject.PropertyChanged"/> event.
  /// </summary>
  /// <param name="sender">Source of the event.</param>
  /// <param name="c">A <see cref="AvaloniaPropertyChangedEventArgs"/> that contains the event data.</param>
  private void AdornedElement_PropertyChanged(object? sender, AvaloniaPropertyChangedEventArgs c)
  {
    // Only visibility and bounds changes matter here; all other properties are ignored.
    if (c.Property == Visual.IsVisibleProperty)
      this.badge.IsAdornedElementVisible = c.GetNewValue<bool>();
    else if (c.Property == Visual.BoundsProperty)
      this.UpdatePosition();
  }

  /// <summary>
  /// Handles the <see cref="Control.SizeChanged"/> event.
  /// </summary>
  /// <param name="sender">Source of the event.</param>
  /// <param name="c">A <see cref="SizeChangedEventArgs"/> that contains the event data.</param>
  private void Badge_SizeChanged(object? sender, SizeChangedEventArgs c) => this.UpdatePosition();

  /// <summary>
  /// Removes this adorner from the adorner layer.
  /// </summary>
  private void RemoveSelfFromAdornerLayer()
  {
    if (this.adornerLayer != null)
    {
      this.adornerLayer.Children.Remove(this);
      this.SetValue(AdornerLayer.AdornedElementProperty, null);
    }
  }

  /// <summary>
  /// Updates the location of this adorner to be relative to the adorned element.
  /// </summary>
  internal void UpdatePosition()
  {
    double x = 0;
    double y = 0;

    // Before layout these sizes may be zero, so the position is computed again when the badge size
    // or the adorned bounds change.
    var badgeSize = this.badge.Bounds.Size;
    var adornedSize = this.adorned.Bounds.Size;
    this.badge.HorizontalAlignment = HorizontalAlignment.Left;
    this.badge.VerticalAlignment = VerticalAlignment.Top;

    // Check horizontal alignment
    switch (BadgeService.GetHorizontalAlignment(this.adorned))
    {
      case AdornmentHorizontalAlignment.Center:
        // For example, an adorned width of 100 and a badge width of 20 gives 40. Left gives 30,
        // which puts the badge's right edge on the midpoint. Right gives 50.
        x = ((adornedSize.Width - badgeSize.Width) / 2).Round();
        break;
      case AdornmentHorizontalAlignment.Left:
        x = (adornedSize.Width / 2).Round() - badgeSize.Width;
        break;
      case AdornmentHorizontalAlignment.Right:
        x = (adornedSize.Width / 2).Round();
        break;
      // With the same sizes, OutsideLeft gives 0, which is flush inside the left edge. WithOffset
      // gives -20, fully outside. WithShift gives -10, straddling the edge.
      case AdornmentHorizontalAlignment.OutsideLeft:
        x = 0;
        break;
      case AdornmentHorizontalAlignment.OutsideLeftWithOffset:
        x = -badgeSize.Width;
        break;
      case AdornmentHorizontalAlignment.OutsideLeftWithShift:
        x = -(badgeSize.Width / 2).Round();
        break;
      // OutsideRight gives 80, WithOffset gives 100, and WithShift gives 90.
      case AdornmentHorizontalAlignment.OutsideRight:
        x = adornedSize.Width - badgeSize.Width;
        break;
      case AdornmentHorizontalAlignment.OutsideRightWithOffset:
        x = adornedSize.Width;
        break;
      case AdornmentHorizontalAlignment.OutsideRightWithShift:
        x = adornedSize.Width - (badgeSize.Width / 2).Round();
        break;
      // Any unrecognised alignment falls back to the element's left edge.
      default:
        x = 0;
        break;
    }

    // Check vertical alignment
    switch (BadgeService.GetVerticalAlignment(this.adorned))
    {
      // These cases mirror the horizontal ones, using height.
      case AdornmentVerticalAlignment.Center:
        y = ((adornedSize.Height - badgeSize.Height) / 2).Round();
        break;
      case AdornmentVerticalAlignment.Bottom:
        y = (adornedSize.Height / 2).Round();
        break;
      case AdornmentVerticalAlignment.Top:
        y = (adornedSize.Height / 2).Round() - badgeSize.Height;
        break;
      case AdornmentVerticalAlignment.OutsideTop:
        y = 0;
        break;
      case AdornmentVerticalAlignment.OutsideTopWithOffset:
        y = -badgeSize.Height;
        break;
      case AdornmentVerticalAlignment.OutsideTopWithShift:
        y = -(badgeSize.Height / 2).Round();
        break;
      case AdornmentVerticalAlignment.OutsideBottom:
        y = adornedSize.Height - badgeSize.Height;
        break;
      case AdornmentVerticalAlignment.OutsideBottomWithOffset:
        y = adornedSize.Height;
        break;
      case AdornmentVerticalAlignment.OutsideBottomWithShift:
        y = adornedSize.Height - (badgeSize.Height / 2).Round();
        break;
      default:
        y = 0;
        break;
    }

    // Check offset
    x += BadgeService.GetHorizontalOffset(this.adorned);
    y += BadgeService.GetVerticalOffset(this.adorned);

    // Apply position
    Canvas.SetLeft(this.badge, x);
    Canvas.SetTop(this.badge, y);
  }
}
