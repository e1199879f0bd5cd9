using Avalonia.Automation.Peers;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;

/// <summary>
/// Represents the <see cref="AvatarGroup" /> user interface item for automation.
/// </summary>
public class AvatarGroupAutomationPeer : ItemsControlAutomationPeer
{
	/// <summary>
	/// Initializes a new instance of the <see cref="AvatarGroupAutomationPeer" /> class.
	/// </summary>
	/// <param name="owner">The object that is associated with this <see cref="AvatarGroupAutomationPeer" />.</param>
	public AvatarGroupAutomationPeer(AvatarGroup owner)
		: base(owner)
	{
	}

	/// <inheritdoc />
	protected override string GetLocalizedControlTypeCore()
	{
		// Item children still come from ItemsControlAutomationPeer. Only the localized type name
		// changes.
		return "avatar group";
	}
}
