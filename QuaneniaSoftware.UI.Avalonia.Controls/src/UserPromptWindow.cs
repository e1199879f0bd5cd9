using Avalonia.Automation.Peers;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.Input.Platform;
using QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;
using QuaneniaSoftware.Logging;
using QuaneniaSoftware.UI.Avalonia;

namespace QuaneniaSoftware.UI.Avalonia.Controls;

/// <summary>
/// Represents a window that allows a user prompt.
/// </summary>
[ToolboxItem(false)]
public class UserPromptWindow : Window
{
	private bool isInitialized;
	private UserPromptControl userPromptControl;
	private static readonly Logger logger = LoggerFactory.DefaultInstance.CreateLogger<UserPromptWindow>();

	/// <summary>
	/// Initializes a new instance of the <see cref="UserPromptWindow"/> class.
	/// </summary>
	internal UserPromptWindow(UserPromptControl userPromptControl)
	{
		// The control is required because every later step, including the close-button setting and
		// the result lookup, reads it without a null check.
		this.UserPromptControl = userPromptControl ?? throw new ArgumentNullException("userPromptControl");

		this.SizeToContent = SizeToContent.WidthAndHeight;
		this.CanResize = false;
		if (OperatingSystem.IsWindows())
			this.ShowInTaskbar = false;
		else if (OperatingSystem.IsLinux())
			this.WindowDecorations = WindowDecorations.None;
		this.UseLayoutRounding = true;
		this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

		// Bind background
		this.BindToProperty(Window.BackgroundProperty, userPromptControl, Window.BackgroundProperty);

		// Create the content
		object content;
		// A custom title bar is built on Windows and whenever the platform's full decorations are
		// absent (Linux sets them to None), so the prompt always has a visible title and close
		// button.
		if ((OperatingSystem.IsWindows()) || (!this.WindowDecorations.HasFlag(WindowDecorations.Full)))
		{
			var titleBlock = new TextBlock();
			titleBlock.IsHitTestVisible = false;
			// Binding rather than copying keeps the title bar in step with Title, which ShowDialog
			// assigns after construction.
			titleBlock.BindToProperty(TextBlock.TextProperty, this, Window.TitleProperty);

			// The ZIndex of 100 keeps the title bar drawn above the prompt content where they
			// overlap.
			var titleBar = new ChromedTitleBar() { Content = titleBlock, IsMaximizeButtonAllowed = false, IsMinimizeButtonAllowed = false, IsCloseButtonAllowed = this.UserPromptControl.IsCloseAllowed, ZIndex = 100 };
			titleBar.BindToProperty(Window.BackgroundProperty, this, Window.BackgroundProperty);
			DockPanel.SetDock(titleBar, Dock.Top);

			var dockPanel = new DockPanel();
			dockPanel.Children.Add(titleBar);
			dockPanel.Children.Add(this.UserPromptControl);

			content = dockPanel;
		}
		else
			content = this.UserPromptControl;

		// The window supplies the frame, so the control's own border, rounding and shadow are
		// removed to avoid drawing a second frame inside it.
		this.UserPromptControl.BorderThickness = new Thickness(0);
		this.UserPromptControl.CornerRadius = new CornerRadius(0);
		this.UserPromptControl.IsShadowEnabled = false;

		this.Content = content;
	}

	/// <summary>
	/// Gets or sets the hosted <see cref="UserPromptControl"/>.
	/// </summary>
	private UserPromptControl UserPromptControl
	{
		get => this.userPromptControl;
		set => this.userPromptControl = value;
	}

	/// <summary>
	/// Attaches the handler to the User Prompt control.
	/// </summary>
	private void AttachUserPromptControlHandler()
	{
		// The flag is set before the handler is attached, so a Result change is only acted on
		// while the window is open.
		this.isInitialized = true;
		this.UpdateUserPromptControlHandler(this.UserPromptControl, true);
	}

	/// <summary>
	/// Detaches the handler from the User Prompt control.
	/// </summary>
	private void DetachUserPromptControlHandler()
	{
		// The flag is cleared first, so a Result change raised during teardown cannot trigger a
		// second Close.
		this.isInitialized = false;
		this.UpdateUserPromptControlHandler(this.UserPromptControl, false);
	}

	/// <summary>
	/// Attaches or detaches the property changed handler of the User Prompt control.
	/// </summary>
	/// <param name="control">The User Prompt control.</param>
	/// <param name="attach">Whether to attach the handler.</param>
	private void UpdateUserPromptControlHandler(UserPromptControl? control, bool attach)
	{
		if (control is null)
			return;

		if (attach)
			this.UserPromptControl.PropertyChanged += this.UserPromptControl_PropertyChanged;
		else
			this.UserPromptControl.PropertyChanged -= this.UserPromptControl_PropertyChanged;
	}

	/// <summary>
	/// Copies the window title to the clipboard.
	/// </summary>
	private void CopyTitleToClipboard()
	{
		this.UserPromptControl.CopyToClipboard(this.Title);
	}

	/// <summary>
	/// Returns whether the key event matches one of the specified gestures.
	/// </summary>
	/// <param name="gestures">The gestures to check.</param>
	/// <param name="e">The key event data.</param>
	/// <returns>
	/// <c>true</c> if the key event matches one of the gestures; otherwise, <c>false</c>.
	/// </returns>
	private bool IsCopyKey(List<KeyGesture>? gestures, KeyEventArgs e)
	{
		if (gestures is null)
			return false;

		// An empty gesture list matches nothing, the same as a null list.
		return gestures.Any(g => g.Matches(e));
	}

	/// <inheritdoc/>
	protected override AutomationPeer OnCreateAutomationPeer()
		=> new UserPromptWindowAutomationPeer(this);

	/// <summary>
	/// Called when the window has closed.
	/// </summary>
	/// <param name="e">The event data.</param>
	protected override void OnClosed(EventArgs e)
	{
		this.DetachUserPromptControlHandler();

		base.OnClosed(e);
	}

	/// <summary>
	/// Called when a key is pressed.
	/// </summary>
	/// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
	protected override void OnKeyDown(KeyEventArgs e)
	{
		var handled = false;
		// The copy gesture is checked before Escape and F1, so a platform that maps copy to one of
		// those keys copies rather than dismisses.
		if (this.IsCopyKey(Application.Current?.PlatformSettings?.HotkeyConfiguration?.Copy, e))
		{
			this.CopyTitleToClipboard();
			handled = true;
		}
		else
		{
			switch (e.Key)
			{
				case Key.Escape:
					// Escape is marked handled even when closing is not allowed, so it never
					// reaches base handling.
					if (this.UserPromptControl?.IsCloseAllowed == true)
						Close(false);
					handled = true;
					break;
				case Key.F1:
					{
						if (UserPromptControl is UserPromptControl c)
							c.HelpCommand?.Execute(UserPromptControl?.HelpCommandParameter);
						handled = true;
					}
					break;
			}
		}

		if (handled)
			e.Handled = true;
		else
			base.OnKeyDown(e);
	}

	/// <summary>
	/// Called when the window has opened.
	/// </summary>
	/// <param name="e">The event data.</param>
	protected override void OnOpened(EventArgs e)
	{
		// The handler is attached on open rather than in the constructor, so only Result changes
		// made while the window is shown auto-close it.
		this.AttachUserPromptControlHandler();

		// Focus the default button
		var c = this.UserPromptControl;
		if (c is not null)
			c.DetectAndFocusDefaultButton();

		base.OnOpened(e);
	}

	/// <summary>
	/// Shows a modal dialog for the specified <see cref="UserPromptControl"/>.
	/// </summary>
	/// <param name="userPromptControl">The <see cref="UserPromptControl"/> to show in a modal dialog.</param>
	/// <returns>
	/// The resolved result of the user prompt.
	/// </returns>
	public static Task<MessageBoxResult> ShowDialog(UserPromptControl userPromptControl) => UserPromptWindow.ShowDialog(userPromptControl, null, null);

	/// <summary>
	/// Shows a modal dialog for the specified <see cref="UserPromptControl"/>.
	/// </summary>
	/// <param name="userPromptControl">The <see cref="UserPromptControl"/> to show in a modal dialog.</param>
	/// <param name="title">The title of the dialog.</param>
	/// <returns>
	/// The resolved result of the user prompt.
	/// </returns>
	public static Task<MessageBoxResult> ShowDialog(UserPromptControl userPromptControl, string? title) => UserPromptWindow.ShowDialog(userPromptControl, title, null);

	/// <summary>
	/// Shows a modal dialog for the specified <see cref="UserPromptControl"/>.
	/// </summary>
	/// <param name="userPromptControl">The <see cref="UserPromptControl"/> to show in a modal dialog.</param>
	/// <param name="title">The title of the dialog.</param>
	/// <param name="owner">The owning window.</param>
	/// <returns>
	/// The resolved result of the user prompt.
	/// </returns>
	public static Task<MessageBoxResult> ShowDialog(UserPromptControl userPromptControl, string? title, Window? owner) => UserPromptWindow.ShowDialog(userPromptControl, title, owner, null);

	/// <summary>
	/// Shows a modal dialog for the specified <see cref="UserPromptControl"/>.
	/// </summary>
	/// <param name="userPromptControl">The <see cref="UserPromptControl"/> to show in a modal dialog.</param>
	/// <param name="title">The title of the dialog.</param>
	/// <param name="owner">The owning window.</param>
	/// <param name="initializeAction">The function called to initialize the dialog.</param>
	/// <returns>
	/// The resolved result of the user prompt.
	/// </returns>
	public static async Task<MessageBoxResult> ShowDialog(UserPromptControl userPromptControl, string? title, Window? owner, Action<UserPromptWindow>? initializeAction)
	{
		var window = new UserPromptWindow(userPromptControl);
		// ResolveTitle receives the caller's title together with the status image, so a null title
		// can still produce a title from it.
		window.Title = UserPromptBuilder.ResolveTitle(title, userPromptControl.StandardStatusImage);

		// Automatically detect the owning window
		if (owner == null)
			owner = GetDefaultOwner(window);

		// Check to see if there was a parent owner to use
		if ((owner != window) && (owner != null))
			window.Owner = owner;

		// Otherwise, prompt dialogs require an owner
		else if (owner == null)
			throw new ArgumentNullException(nameof(owner), "A default owner could not be determined, so owner must be defined.");

		// Reset result to None
		userPromptControl.Result = null;

		// Call the user initialization function
		initializeAction?.Invoke(window);

		// Show the modal dialog and wait until it's been closed
		var result = await window.ShowDialog<bool>(owner).ConfigureAwait(true);

		// Try to return the actual resolved result
		if (result)
			return window.UserPromptResult ?? MessageBoxResult.None;

		// Otherwise, return the control's close result
		return userPromptControl.CloseResult ?? MessageBoxResult.None;
	}

	/// <summary>
	/// Returns the <see cref="MessageBoxResult"/> resolved from the current dialog result.
	/// </summary>
	/// <returns>
	/// The <see cref="MessageBoxResult"/> resolved from the current dialog result.
	/// </returns>
	internal MessageBoxResult? UserPromptResult => this.UserPromptControl.ResultResolved;

	/// <summary>
	/// Returns the default owner window for the target.
	/// </summary>
	/// <param name="target">The target window.</param>
	/// <returns>
	/// The default owner window for the target.
	/// </returns>
	internal static Window? GetDefaultOwner(Window target)
	{
		Window? result = null;

		try
		{
			var currentApp = Application.Current;
			var lifetime = (currentApp is null ? null : currentApp.ApplicationLifetime) as IClassicDesktopStyleApplicationLifetime;
			if (lifetime is not null)
			{
				// An active window other than the target comes first, then the main window; both
				// can be null.
				result = lifetime.Windows.FirstOrDefault(w => (w.IsActive) && (w != target));
				result ??= lifetime.MainWindow;
			}
		}
		catch (Exception ex)
		{
			// Any failure is logged and treated as having no owner, so ShowDialog then throws
			// ArgumentNullException instead of this exception.
			logger?.LogError(ex, "Exception getting default owner window.");
		}

		// Dialog cannot be its own owner
		if (result == target)
			result = null;

		return result;
	}

	/// <summary>
	/// Called when the User Prompt control has a property changed.
	/// </summary>
	/// <param name="sender">The object that sent the event.</param>
	/// <param name="e">An <see cref="AvaloniaPropertyChangedEventArgs"/> that contains the event data.</param>
	private void UserPromptControl_PropertyChanged(object? sender, AvaloniaPropertyChangedEventArgs e)
	{
		if ((this.isInitialized) && (e.Property == UserPromptControl.ResultProperty))
		{
			// Only a real value auto-closes; the reset to null in ShowDialog and an unset value
			// are ignored.
			if ((e.NewValue is null) || (e.NewValue == AvaloniaProperty.UnsetValue))
				return;

			// Auto dismiss once the result is set
			this.Close(true);
		}
	}
}
