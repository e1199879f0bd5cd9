namespace QuaneniaSoftware.UI.Avalonia.Controls;

using QuaneniaSoftware.Properties.Fundamentals;
using global::Avalonia;
using global::Avalonia.Controls;
using global::Avalonia.Controls.Metadata;
using global::Avalonia.Controls.Primitives;
using global::Avalonia.Media;
using System;

/// <summary>
/// Represents a customized version of a progress bar that has an indeterminate state.
/// </summary>
[PseudoClasses(":stopped", ":clockwise")]
public class RingSpinner : TemplatedControl {
  /// <summary>
  /// Identifies the <see cref="IsSpinning"/> property.
  /// </summary>
  public static readonly StyledProperty<bool> IsSpinningProperty = AvaloniaProperty.Register<RingSpinner, bool>(nameof(IsSpinning), false);

  /// <summary>
  /// Identifies the <see cref="LineCap"/> property.
  /// </summary>
  public static readonly StyledProperty<PenLineCap> LineCapProperty = AvaloniaProperty.Register<RingSpinner, PenLineCap>(nameof(LineCap), PenLineCap.Round);

  /// <summary>
  /// Identifies the <see cref="LineThickness"/> property.
  /// </summary>
  public static readonly StyledProperty<double> LineThicknessProperty = AvaloniaProperty.Register<RingSpinner, double>(nameof(LineThickness), 2);

  /// <summary>
  /// Identifies the <see cref="Radius"/> property.
  /// </summary>
  public static readonly DirectProperty<RingSpinner, double> RadiusProperty = AvaloniaProperty.RegisterDirect<RingSpinner, double>(nameof(Radius), c => c.Radius);
  /// <summary>
  /// Backing field for the read-only Radius, which is set only during arrange.
  /// </summary>
  private double radius_;

  /// <summary>
  /// Initializes the <see cref="RingSpinner"/> class.
  /// </summary>
  static RingSpinner() {
    // Keeps the pseudo classes in step with IsSpinning so styles can switch between the stopped
    // and spinning looks.
    IsSpinningProperty!.Changed.AddClassHandler<RingSpinner>((c, e) => c.OnIsRunningChanged());
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="RingSpinner"/> class.
  /// </summary>
  public RingSpinner() {
    AssemblyInfo.Instance.ValidateLicense(this);

    // Sets the initial pseudo classes, since the change handler only fires on later changes and
    // the default is not spinning.
    UpdatePseudoClasses();
  }

  #region Private Methods

  /// <summary>
  /// Called when the <see cref="IsSpinningProperty"/> value changes.
  /// </summary>
  private void OnIsRunningChanged() {
    UpdatePseudoClasses();
  }

  /// <summary>
  /// Updates the pseudo classes.
  /// </summary>
  private void UpdatePseudoClasses() {
    var isRunning = IsSpinning;
    // Exactly one of :stopped and :clockwise is set at any time.
    this.PseudoClasses.Set(":stopped", !isRunning);
    this.PseudoClasses.Set(":clockwise", isRunning);
  }

  #endregion

  #region Public Properties

  /// <summary>
  /// Gets a value indicating whether this <see cref="RingSpinner"/> is currently spinning.
  /// </summary>
  /// <value><see langword="true"/> if this <see cref="RingSpinner"/> is currently spinning; otherwise, <see langword="false"/>.</value>
  public bool IsSpinning {
    get => GetValue<bool>(IsSpinningProperty);
    set => SetValue<bool>(IsSpinningProperty, value);
  }

  /// <summary>
  /// Gets the type of cap each end of a single arc is drawn with.
  /// </summary>
  /// <returns>The type of cap each end of a single arc is drawn with.</returns>
  public PenLineCap LineCap {
    get => GetValue<PenLineCap>(LineCapProperty);
    set => SetValue<PenLineCap>(LineCapProperty, value);
  }

  /// <summary>
  /// Gets the thickness of the ring.
  /// </summary>
  /// <returns>The thickness of the ring.</returns>
  public double LineThickness {
    get => GetValue<double>(LineThicknessProperty);
    set => SetValue<double>(LineThicknessProperty, value);
  }

  /// <summary>
  /// Gets the radius of the ring.
  /// </summary>
  /// <returns>The radius of the ring.</returns>
  public double Radius {
    get => this.radius_;
    private set => SetAndRaise(RadiusProperty, ref this.radius_, value);
  }

  #endregion

  #region Base Class Property/Method Overrides

  /// <summary>
  /// Arranges the control and updates the radius of the ring.
  /// </summary>
  /// <param name="finalSize">The size that this control should use to arrange its content.</param>
  protected override Size ArrangeOverride(Size finalSize) {
    var result = base.ArrangeOverride(finalSize);

    var padding = this.Padding;
    // The radius is half the smaller inner side after padding, each side floored at 0, e.g. 40x30
    // with padding 5 gives min(30, 20) / 2 = 10.
    this.Radius = (Math.Min(Math.Max(0, finalSize.Width - padding.Left - padding.Right), Math.Max(0, finalSize.Height - padding.Top - padding.Bottom)) / 2);
    return result;
  }

  /// <summary>
  /// Measures the control in anticipation of arranging it during the arrange pass.
  /// </summary>
  /// <param name="availableSize">The size that this method should use to measure the control.</param>
  protected override Size MeasureOverride(Size availableSize) {
    // The base measure still runs so the template's children are measured, but its result is
    // ignored.
    base.MeasureOverride(availableSize);

    // The control is always square: the finite available width wins, then the finite height, and
    // 16 is used only when both are unbounded.
    var size = 16d;
    if (!double.IsPositiveInfinity(availableSize.Width))
      size = availableSize.Width;
    else if (!double.IsPositiveInfinity(availableSize.Height))
      size = availableSize.Height;

    return new Size(size, size);
  }

  #endregion
}
