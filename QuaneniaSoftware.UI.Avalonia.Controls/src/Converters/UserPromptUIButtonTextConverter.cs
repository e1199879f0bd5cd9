using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Converters;
using System;
using System.Globalization;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Converters;

/// <summary>
/// Represents a converter that converts a value of <see cref="MessageBoxResult" /> into a string representation, such as "Ok" or "Cancel".
/// </summary>
public class UserPromptUIButtonTextConverter : IValueConverter
{
	/// <summary>
	/// Converts a value.
	/// </summary>
	/// <param name="value">The value produced by the binding source.</param>
	/// <param name="targetType">The type of the binding target property.</param>
	/// <param name="parameter">The converter parameter to use.</param>
	/// <param name="culture">The culture to use in the converter.</param>
	/// <returns>
	/// A converted value.
	/// </returns>
	public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
	{
		// Resolution order: a MessageBoxResult as is, then a Button's result, then parsing the
		// value's text.
		MessageBoxResult messageBoxResult;
		if (value is MessageBoxResult messageBoxResultValue)
		{
			// Support MessageBoxResult
			messageBoxResult = messageBoxResultValue;
		}
		else if (value is Button button)
		{
			// Support button with meaningful CommandParameter
			messageBoxResult = UserPromptControl.GetButtonResult(button);
		}
		else
		{
			// Fallback default behavior
			var o = value?.ToString();
			// Text that is not a result is returned unchanged, and a null value returns null.
			// Enum.TryParse also accepts numeric text, so "1" parses even without a name match.
			if (!Enum.TryParse<MessageBoxResult>(o, out messageBoxResult)) return o;
		}

		// Return user-interface string
		return messageBoxResult.ToUIButtonText();
	}

	/// <summary>
	/// Converts a value.
	/// </summary>
	/// <param name="value">The value that is produced by the binding target.</param>
	/// <param name="targetType">The type to convert to.</param>
	/// <param name="parameter">The converter parameter to use.</param>
	/// <param name="culture">The culture to use in the converter.</param>
	/// <returns>
	/// A converted value.
	/// </returns>
	public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
		=> new BindingNotification(new NotImplementedException(), BindingErrorType.Error);
}
