using Avalonia.Automation;
using Avalonia.Automation.Peers;
using Avalonia.Automation.Provider;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;

/// <summary>
/// Represents the <see cref="Avatar" /> user interface item for automation.
/// </summary>
public class AvatarAutomationPeer : ButtonAutomationPeer
{
	/// <summary>
	/// Initializes a new instance of the <see cref="AvatarAutomationPeer" /> class.
	/// </summary>
	/// <param name="owner">The object that is associated with this <see cref="AvatarAutomationPeer" />.</param>
	public AvatarAutomationPeer(Avatar owner)
		: base(owner)
	{
	}

	/// <inheritdoc />
	protected override string GetLocalizedControlTypeCore()
	{
		// Keeps the button control type from ButtonAutomationPeer and changes only the spoken type
		// name.
		return "avatar";
	}
}
