using System;
using Avalonia.Automation;
using Avalonia.Automation.Peers;
using Avalonia.Automation.Provider;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;

/// <summary>
/// Represents the <see cref="NumericBadge" /> user interface item for automation.
/// </summary>
public class NumericBadgeAutomationPeer : BadgeAutomationPeer, IValueProvider
{
	/// <summary>
	/// Initializes a new instance of the <see cref="NumericBadgeAutomationPeer" /> class.
	/// </summary>
	/// <param name="owner">The object that is associated with this <see cref="NumericBadgeAutomationPeer" />.</param>
	public NumericBadgeAutomationPeer(NumericBadge owner)
		: base(owner)
	{
	}

	/// <inheritdoc />
	public bool IsReadOnly => true;

	/// <summary>
	/// IsReadOnly is always true, so any attempt to set the value throws.
	/// </summary>
	void IValueProvider.SetValue(string? value)
	{
		throw new InvalidOperationException();
	}

	/// <inheritdoc />
	public string? Value => ((NumericBadge)Owner).Count.ToString();

	/// <inheritdoc />
	protected override string GetLocalizedControlTypeCore()
	{
		// Value is exposed as the Count's text, for example "5".
		return "numeric badge";
	}
}
