namespace QuaneniaSoftware.UI.Avalonia.Controls;

using global::Avalonia;
using global::Avalonia.Automation.Peers;
using global::Avalonia.Controls;
using System;

/// <summary>
/// Represents a control that displays a numeric count.
/// </summary>
public class NumericBadge : Badge {
  /// <summary>
  /// Identifies the <see cref="Count"/> property.
  /// </summary>
  public static readonly StyledProperty<int> CountProperty = AvaloniaProperty.Register<NumericBadge, int>(nameof(Count), -1);

  /// <summary>
  /// Identifies the <see cref="IsActiveWhenZero"/> property.
  /// </summary>
  public static readonly StyledProperty<bool> IsActiveWhenZeroProperty = AvaloniaProperty.Register<NumericBadge, bool>(nameof(IsActiveWhenZero), false);

  /// <summary>
  /// Identifies the <see cref="OverflowCount"/> property.
  /// </summary>
  public static readonly StyledProperty<int> OverflowCountProperty = AvaloniaProperty.Register<NumericBadge, int>(nameof(OverflowCount), 99);

  /// <summary>
  /// Identifies the <see cref="OverflowStringFormat"/> property.
  /// </summary>
  public static readonly StyledProperty<string> OverflowStringFormatProperty = AvaloniaProperty.Register<NumericBadge, string>(nameof(OverflowStringFormat), "{0}+");

  /// <summary>
  /// Initializes the <see cref="NumericBadge"/> class.
  /// </summary>
  static NumericBadge() {
    // Content is coerced from Count, so whatever Content is set to on this badge is replaced by
    // the formatted count.
    ContentProperty.OverrideMetadata<NumericBadge>(new StyledPropertyMetadata<object>(coerce: (obj, c) => {
      if (obj is NumericBadge badge) {
        // A negative count, including the default of -1, shows empty content.
        if (badge.Count < 0)
          return string.Empty;
        // An OverflowCount of 0 or below turns the cap off; otherwise the format receives the cap,
        // so with the defaults 150 is shown as "99+".
        if ((badge.OverflowCount > 0) && (badge.Count > badge.OverflowCount))
          return string.Format(badge.OverflowStringFormat, badge.OverflowCount);
        return badge.Count.ToString();
      }
      return c;
    }));
    IsActiveProperty.OverrideMetadata<NumericBadge>(new StyledPropertyMetadata<bool>(coerce: (c, e) => {
      if (c is NumericBadge badge) {
        // A nonzero count is active only when positive; zero defers to IsActiveWhenZero, so the
        // default -1 is inactive.
        return badge.Count != 0 ? badge.Count > 0 : badge.IsActiveWhenZero;
      }
      return e;
    }));
    // Content and IsActive are derived values and must be re-coerced whenever an input they read
    // changes.
    CountProperty!.Changed.AddClassHandler<Badge>((c, e) => c.CoerceValue(ContentProperty));
    CountProperty!.Changed.AddClassHandler<Badge>((c, e) => c.CoerceValue(IsActiveProperty));
    IsActiveWhenZeroProperty!.Changed.AddClassHandler<Badge>((c, e) => c.CoerceValue(IsActiveProperty));
    // OverflowStringFormat has no handler here, so the text only picks up a new format when
    // Content is coerced again.
    OverflowCountProperty!.Changed.AddClassHandler<Badge>((c, e) => c.CoerceValue(ContentProperty));
  }

  #region Public Properties

  /// <summary>
  /// Gets or sets the current count.
  /// </summary>
  /// <value>The current count.</value>
  public int Count {
    get => GetValue<int>(CountProperty);
    set => SetValue<int>(CountProperty, value);
  }

  /// <summary>
  /// Gets or sets a value indicating whether this <see cref="NumericBadge"/> will be active when zero.
  /// </summary>
  /// <value><see langword="true"/> if this <see cref="NumericBadge"/> will be active when zero; otherwise, <see langword="false"/>.</value>
  public bool IsActiveWhenZero {
    get => GetValue<bool>(IsActiveWhenZeroProperty);
    set => SetValue<bool>(IsActiveWhenZeroProperty, value);
  }

  /// <summary>
  /// Gets or sets the number that the <see cref="Badge"/> will display up to.
  /// </summary>
  /// <value>The number the <see cref="Badge"/> will display up to; -1 for unlimited.</value>
  public int OverflowCount {
    get => GetValue<int>(OverflowCountProperty);
    set => SetValue<int>(OverflowCountProperty, value);
  }

  /// <summary>
  /// Gets or sets the string format of the value to use to display the overflow count.
  /// </summary>
  /// <value>The string format of the value to use to display the overflow count.</value>
  public string OverflowStringFormat {
    get => GetValue<string>(OverflowStringFormatProperty);
    set => SetValue<string>(OverflowStringFormatProperty, value);
  }

  #endregion

  #region Base Class Property/Method Overrides

  /// <summary>
  /// Returns a <see cref="AutomationPeer"/> for use by the automation infrastructure.
  /// </summary>
  /// <returns>A <see cref="AutomationPeer"/>.</returns>
  protected override AutomationPeer OnCreateAutomationPeer() {
    return new Automation.Peers.NumericBadgeAutomationPeer(this);
  }

  /// <summary>
  /// Coerces all properties on this instance to ensure the correct values are calculated for inter-related properties.
  /// </summary>
  protected override void CoerceAllProperties() {
    base.CoerceAllProperties();

    // Content and IsActive are coerced again after the base so their derived values reflect
    // current Count and overflow settings.
    this.CoerceValue(ContentProperty);
    this.CoerceValue(IsActiveProperty);
  }

  /// <summary>
  /// Gets the key that will be used as a lookup for resources when the <see cref="Badge"/> is styled.
  /// </summary>
  protected override Type StyleKeyOverride => typeof(Badge);

  #endregion

  #region Public Methods

  /// <summary>
  /// Returns a textual representation of the current instance.
  /// </summary>
  public override String ToString() {
    return $"{base.GetType().FullName}[Count='{this.Count}']";
  }

  #endregion
}
