using System;
using System.Collections.Generic;
using System.Globalization;
using Avalonia.Data.Converters;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Converters;

/// <summary>
/// Formats an <see cref="AvatarGroup"/>'s overflow text: values are OverflowStringFormat and
/// OverflowedItemCount, so "+{0}" and 3 give "+3".
/// </summary>
public class AvatarGroupOverflowTextConverter : IMultiValueConverter
{
	public static AvatarGroupOverflowTextConverter Instance { get; } = new();

	public object? Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture)
		=> values.Count == 2 && values[0] is string format && values[1] is int count ? string.Format(culture, format, count) : null;
}
