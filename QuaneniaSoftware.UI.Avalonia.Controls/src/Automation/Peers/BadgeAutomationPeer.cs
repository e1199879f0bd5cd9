using Avalonia.Automation;
using Avalonia.Automation.Peers;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;

/// <summary>
/// Represents the <see cref="Badge" /> user interface item for automation.
/// </summary>
public class BadgeAutomationPeer : ContentControlAutomationPeer
{
	/// <summary>
	/// Initializes a new instance of the <see cref="BadgeAutomationPeer" /> class.
	/// </summary>
	/// <param name="owner">The object that is associated with this <see cref="BadgeAutomationPeer" />.</param>
	public BadgeAutomationPeer(Badge owner)
		: base(owner)
	{
	}

	/// <inheritdoc />
	protected override AutomationControlType GetAutomationControlTypeCore()
	{
		// Custom type, so the localized name "badge" is what identifies it to assistive tools.
		return AutomationControlType.Custom;
	}

	/// <inheritdoc />
	protected override string GetClassNameCore()
	{
		// Uses the runtime type, so a subclass such as NumericBadge reports its own class name.
		return Owner.GetType().Name;
	}

	/// <inheritdoc />
	protected override string GetLocalizedControlTypeCore()
	{
		return "badge";
	}

	/// <inheritdoc />
	protected override bool IsContentElementCore()
	{
		// With both content and control views excluded, the badge is not listed as its own element
		// in those trees.
		return false;
	}

	/// <inheritdoc />
	protected override bool IsControlElementCore()
	{
		return false;
	}
}
