using System;
using Avalonia.Automation.Peers;
using Avalonia.Controls;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives;

/// <summary>
/// Represents an <see cref="ItemsControl" /> for a user prompt <see cref="Button" /> control.
/// </summary>
[System.ComponentModel.ToolboxItem(false)]
public class UserPromptButtonItemsControl : ItemsControl
{
	/// <summary>
	/// Deinitializes a container when it will be cleared from use.
	/// </summary>
	private void DeinitializeContainer(Control c, object? item)
	{
		// Only Button containers are wired by InitializeContainer, so any other container has
		// nothing to undo.
		if (c is not Button) return;

		// The command belongs to the templated UserPromptControl. Outside that template nothing
		// was hooked, so there is nothing to unhook.
		var userPromptControl = TemplatedParent as UserPromptControl;
		if (userPromptControl == null) return;

		// Unhook the command
		if (((Button)c).Command != userPromptControl.SetResultCommand) return;
		((Button)c).Command = null;

		// Unhook the dialog result
		if (!Enum.TryParse<MessageBoxResult>(((Button)c).CommandParameter?.ToString(), out var result)) return;
		// Clear the parameter only if it still matches the button's own result. A parameter the
		// app set to something else is left in place.
		if (result != UserPromptControl.GetButtonResult((Button)c)) return;
		((Button)c).CommandParameter = null;
	}

	/// <inheritdoc />
	protected override void ClearContainerForItemOverride(Control container)
	{
		// Unwire before the base clears the container, so a recycled button never keeps the
		// prompt's command.
		DeinitializeContainer(container, container.DataContext);
		base.ClearContainerForItemOverride(container);
	}

	/// <inheritdoc />
	protected override Control CreateContainerForItemOverride(object? item, int index, object? recycleKey)
	{
		return CreateContainerForItemOverrideImpl();
	}

	/// <inheritdoc />
	protected override bool NeedsContainerOverride(object? item, int index, out object? recycleKey)
	{
		return NeedsContainer<Button>(item, out recycleKey);
	}

	/// <inheritdoc />
	protected override AutomationPeer OnCreateAutomationPeer()
	{
		return new Automation.Peers.UserPromptButtonItemsControlAutomationPeer(this);
	}

	/// <summary>
	/// Initializes a container for use.
	/// </summary>
	private void InitializeContainer(Control c, object? item)
	{
		if (c is not Button) return;

		var userPromptControl = TemplatedParent as UserPromptControl;
		if (userPromptControl == null) return;

		// A button that already has a Command is left alone, and its CommandParameter is not
		// filled in either.
		if (((Button)c).Command == null)
		{
			// Hook the dialog result
			if (((Button)c).CommandParameter == null)
				((Button)c).CommandParameter = UserPromptControl.GetButtonResult((Button)c);

			// Hook the command
			((Button)c).Command = userPromptControl.SetResultCommand;
		}
	}

	/// <inheritdoc />
	protected override void PrepareContainerForItemOverride(Control container, object? item, int index)
	{
		InitializeContainer(container, item);
		base.PrepareContainerForItemOverride(container, item, index);
	}

	/// <summary>
	/// Creates the container for an item override.
	/// </summary>
	private static Control CreateContainerForItemOverrideImpl()
		=> new Button();
}
