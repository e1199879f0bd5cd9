/*
 * Exposes a UserPromptControl to UI automation as a pane that can offer expand/collapse and toggle
 * patterns. Expand, Collapse and Toggle write the owner's IsExpanded and IsChecked after an
 * enabled check, and the state getters read those properties back. GetProviderCore hides each
 * pattern when the owner cannot expand or has no check box content, so clients see only the
 * patterns the prompt actually supports.
 */
using System.Diagnostics.CodeAnalysis;
using Avalonia.Automation;
using Avalonia.Automation.Peers;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;

/// <summary>
/// Represents the <see cref="UserPromptControl" /> user interface item for automation.
/// </summary>
public class UserPromptControlAutomationPeer : ControlAutomationPeer, global::Avalonia.Automation.Provider.IExpandCollapseProvider, global::Avalonia.Automation.Provider.IToggleProvider
{
	/// <summary>
	/// Initializes a new instance of the <see cref="UserPromptControlAutomationPeer" /> class.
	/// </summary>
	/// <param name="owner">The object that is associated with this <see cref="UserPromptControlAutomationPeer" />.</param>
	public UserPromptControlAutomationPeer(UserPromptControl owner)
		: base(owner)
	{ }

	/// <inheritdoc />
	public void Collapse()
	{
		// Disabled prompts refuse automation actions instead of silently changing state.
		if (!IsEnabled())
			throw new ElementNotEnabledException();

		// The type test guards the cast; if the owner is some other control, the call does
		// nothing.
		if (Owner is UserPromptControl userPromptControl)
			userPromptControl.IsExpanded = false;
	}

	/// <inheritdoc />
	public void Expand()
	{
		if (!IsEnabled())
			throw new ElementNotEnabledException();

		if (Owner is UserPromptControl userPromptControl)
			userPromptControl.IsExpanded = true;
	}

	/// <inheritdoc />
	public ExpandCollapseState ExpandCollapseState
	{
		get
		{
			if (Owner is UserPromptControl userPromptControl)
				return userPromptControl.IsExpanded ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
			// With no UserPromptControl owner there is no expanded state to report, so collapsed
			// is the fallback.
			return ExpandCollapseState.Collapsed;
		}
	}

	/// <inheritdoc />
	bool global::Avalonia.Automation.Provider.IExpandCollapseProvider.ShowsMenu
	{
		// Expanding reveals extra prompt content, not a menu.
		get { return false; }
	}

	/// <inheritdoc />
	public void Toggle()
	{
		if (!IsEnabled())
			throw new ElementNotEnabledException();

		// Flips the current value, so two Toggle calls restore the original state.
		if (Owner is UserPromptControl userPromptControl)
			userPromptControl.IsChecked = !userPromptControl.IsChecked;
	}

	/// <inheritdoc />
	public global::Avalonia.Automation.Provider.ToggleState ToggleState
	{
		get
		{
			if (Owner is UserPromptControl userPromptControl)
				return userPromptControl.IsChecked ? global::Avalonia.Automation.Provider.ToggleState.On : global::Avalonia.Automation.Provider.ToggleState.Off;
			// Indeterminate marks an owner whose checked state cannot be read.
			return global::Avalonia.Automation.Provider.ToggleState.Indeterminate;
		}
	}

	/// <inheritdoc />
	protected override AutomationControlType GetAutomationControlTypeCore()
	{
		// Reported as a pane because the prompt is a container of text and buttons, not a single
		// input.
		return AutomationControlType.Pane;
	}

	/// <inheritdoc />
	protected override string GetClassNameCore()
	{
		return Owner.GetType().Name;
	}

	/// <inheritdoc />
	[SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
	protected override string GetLocalizedControlTypeCore()
	{
		return "user prompt control";
	}

	/// <inheritdoc />
	protected override object? GetProviderCore(System.Type providerType)
	{
		if (Owner is UserPromptControl userPromptControl)
		{
			if (providerType == typeof(global::Avalonia.Automation.Provider.IExpandCollapseProvider))
			{
				// Returning null hides the pattern, so a prompt without expandable content never
				// advertises expand/collapse.
				if (!userPromptControl.CanExpand)
					return null;
			}

			if (providerType == typeof(global::Avalonia.Automation.Provider.IToggleProvider))
			{
				// Likewise, the toggle pattern exists only when the prompt shows check box
				// content.
				if (!userPromptControl.HasCheckBoxContent)
					return null;
			}
		}
		// Other provider types, and the two above when they are allowed, go through the base
		// lookup.
		return base.GetProviderCore(providerType);
	}
}
