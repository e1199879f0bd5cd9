/*
 * Wraps a UserPromptControl as overlay content and adds a title bar when a non-empty title is
 * given. With a title, OnApplyTemplate moves the prompt's corner radius, elevation and shadow onto
 * the host and clears them on the prompt, so only the outer frame draws them. Without a title, the
 * host drops its own corners and shadow and the prompt keeps its look. Attaching focuses the
 * prompt's default button, and key handling maps the copy gesture, Escape and F1 onto the prompt.
 */
using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Input.Platform;

#pragma warning disable IDE0130 // Namespace does not match folder structure

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives;

/// <summary>
/// Represents an <see cref="OverlayHost" /> for a <see cref="UserPromptControl" />.
/// </summary>
public class UserPromptOverlayHost : OverlayHost
{
	/// <summary>
	/// Fixed at construction and read later in OnApplyTemplate to decide whether to move the
	/// chrome.
	/// </summary>
	private readonly bool hasTitle;
	private readonly string? title;
	private readonly UserPromptControl userPromptControl;

	/// <summary>
	/// Initializes a new instance of the <see cref="UserPromptOverlayHost" /> class.
	/// </summary>
	/// <param name="userPromptControl">The <see cref="UserPromptControl" /> the visual feedback layer will contain.</param>
	/// <param name="title">The title of the prompt.</param>
	public UserPromptOverlayHost(UserPromptControl userPromptControl, string? title = null)
	{
		this.userPromptControl = userPromptControl ?? throw new ArgumentNullException(nameof(userPromptControl));
		this.title = title;
		if (!string.IsNullOrEmpty(this.title))
		{
			hasTitle = true;
			// A close action is passed only when IsCloseAllowed; otherwise the title bar gets
			// null.
			var titleBar = new OverlayTitleBar(userPromptControl.IsCloseAllowed ? new Action(TitleBar_CloseRequested) : null)
			{
				Content = new TextBlock()
				{
					IsHitTestVisible = false,
					Text = this.title,
				},
				ZIndex = 100,
				[DockPanel.DockProperty] = Dock.Top,
				[!TemplatedControl.BackgroundProperty] = userPromptControl[!TemplatedControl.BackgroundProperty],
			};
			// The title bar docks to the top, and the prompt, as the last child, fills the
			// remaining space.
			Content = new DockPanel()
			{
				Children =
				{
					titleBar,
					userPromptControl,
				}
			};
		}
		else
		{
			// With no title bar, the prompt supplies its own corners and shadow.
			CornerRadius = new CornerRadius(0);
			IsShadowEnabled = false;
			Content = userPromptControl;
		}
	}

	private void TitleBar_CloseRequested()
	{
		// Setting Result is how the prompt is closed; a null CloseResult falls back to the default
		// value of its type.
		userPromptControl.Result = userPromptControl.CloseResult ?? default;
	}

	/// <inheritdoc />
	protected override System.Type StyleKeyOverride => typeof(OverlayHost);

	/// <inheritdoc />
	protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
	{
		// The base template is applied first, before the host copies values from the prompt.
		base.OnApplyTemplate(e);
		if (hasTitle)
		{
			CornerRadius = userPromptControl.CornerRadius;
			Elevation = userPromptControl.Elevation;
			IsShadowEnabled = userPromptControl.IsShadowEnabled;
			ShadowColor = userPromptControl.ShadowColor;
			ShadowOpacity = userPromptControl.ShadowOpacity;

			// These must be cleared after the values are copied above, or the host would copy the
			// zeroed values.
			userPromptControl.CornerRadius = new CornerRadius(0);
			userPromptControl.BorderThickness = new Thickness(0);
			userPromptControl.IsShadowEnabled = false;
		}
	}

	/// <inheritdoc />
	protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
	{
		base.OnAttachedToVisualTree(e);
		// The default button gets focus once the overlay is actually in the visual tree.
		userPromptControl?.DetectAndFocusDefaultButton();
	}

	/// <inheritdoc />
	protected override void OnKeyDown(KeyEventArgs e)
	{
		// Check for handled keys
		var isHandled = false;

		var hotkeyConfiguration = Application.Current?.PlatformSettings?.HotkeyConfiguration;
		// The "== true" check treats a missing application, platform settings or copy gesture list
		// as no match.
		if (hotkeyConfiguration?.Copy?.Any(gesture => gesture.Matches(e)) == true)
		{
			// <Ctrl>+C
			userPromptControl.CopyToClipboard(title);
			isHandled = true;
		}
		else
		{
			switch (e.Key)
			{
				// Escape is marked handled even when closing is not allowed, so it does not reach
				// the base handler.
				case Key.Escape:
					// Close
					if (userPromptControl.IsCloseAllowed)
						TitleBar_CloseRequested();
					isHandled = true;
					break;
				case Key.F1:
					// Check for help
					var helpCommand = userPromptControl.HelpCommand;
					if (helpCommand != null)
						helpCommand.Execute(userPromptControl.HelpCommandParameter);
					isHandled = true;
					break;
			}
		}

		// Keys this host does not handle go to the base handler.
		if (isHandled)
			e.Handled = true;
		else
			base.OnKeyDown(e);
	}
}
