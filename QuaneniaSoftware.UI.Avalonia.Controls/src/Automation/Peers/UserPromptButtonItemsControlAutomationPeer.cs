using Avalonia.Automation.Peers;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;

/// <summary>
/// Represents the <see cref="UserPromptButtonItemsControl" /> user interface item for automation.
/// </summary>
public class UserPromptButtonItemsControlAutomationPeer : ItemsControlAutomationPeer
{
	/// <summary>
	/// Initializes a new instance of the <see cref="UserPromptButtonItemsControlAutomationPeer" /> class.
	/// </summary>
	/// <param name="owner">The object that is associated with this <see cref="UserPromptButtonItemsControlAutomationPeer" />.</param>
	public UserPromptButtonItemsControlAutomationPeer(Primitives.UserPromptButtonItemsControl owner)
		: base(owner)
	{
	}

	/// <inheritdoc />
	protected override string GetLocalizedControlTypeCore()
	{
		// Announced as a group of buttons. The buttons themselves are exposed as children by the
		// base peer.
		return "buttons";
	}
}
