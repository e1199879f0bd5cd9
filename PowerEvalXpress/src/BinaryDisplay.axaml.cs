/*
 * Declares a user control with three bindable Avalonia styled properties: a 16-bit value, a list
 * of reserved bit positions and an access string. Each CLR wrapper only reads or writes its
 * registered styled property, so bindings and code share one value store.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Material.Icons;
using System.Collections.Generic;

public class BinaryDisplay : UserControl
{
    public static readonly StyledProperty<ushort> ValueProperty =
        AvaloniaProperty.Register<BinaryDisplay, ushort>(nameof(Value));

    /// <summary>
    /// No default is registered, so ReservedBits is null until it is bound or set.
    /// </summary>
    public static readonly StyledProperty<List<ushort>> ReservedBitsProperty =
        AvaloniaProperty.Register<BinaryDisplay, List<ushort>>(nameof(ReservedBits));

    public static readonly StyledProperty<string> RWProperty =
        AvaloniaProperty.Register<BinaryDisplay, string>(nameof(RW));

    public ushort Value
    {
        get => GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public List<ushort> ReservedBits
    {
        get => GetValue(ReservedBitsProperty);
        set => SetValue(ReservedBitsProperty, value);
    }

    public string RW
    {
        get => GetValue(RWProperty);
        set => SetValue(RWProperty, value);
    }
}
