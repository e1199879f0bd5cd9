using Avalonia.Automation;
using Avalonia.Automation.Peers;
using Avalonia.Automation.Provider;
using Avalonia.Controls;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;

/// <summary>
/// Represents the <see cref="UserPromptWindow" /> user interface item for automation.
/// </summary>
public class UserPromptWindowAutomationPeer : WindowAutomationPeer
{
	/// <summary>
	/// Initializes a new instance of the <see cref="UserPromptWindowAutomationPeer" /> class.
	/// </summary>
	/// <param name="owner">The object that is associated with this <see cref="UserPromptWindowAutomationPeer" />.</param>
	public UserPromptWindowAutomationPeer(UserPromptWindow owner)
		: base(owner)
	{
	}

	/// <inheritdoc />
	protected override string GetClassNameCore()
	{
		// Uses the runtime type, so a subclass reports its own class name.
		return Owner.GetType().Name;
	}
}
