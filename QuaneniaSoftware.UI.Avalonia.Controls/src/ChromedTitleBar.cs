/*
 * Turns a content control into a window title bar. When the template is applied, each of the three
 * named buttons that the theme supplies is wired to minimize, maximize or restore, or close the
 * hosting window. A left press that nothing else handled starts a window drag. The host window is
 * looked up at the moment of each action, so an action that runs while the top level is not a
 * Window does nothing.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Metadata;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;

namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// A title bar drawn by the window itself (for windows without system decorations): its
	/// content, dragging moves the window, and minimize / maximize / close buttons where allowed.
	/// </summary>
	[TemplatePart("PART_MinimizeButton", typeof(Button))]
	[TemplatePart("PART_MaximizeButton", typeof(Button))]
	[TemplatePart("PART_CloseButton", typeof(Button))]
	public class ChromedTitleBar : ContentControl
	{
		public static readonly StyledProperty<bool> IsCloseButtonAllowedProperty = AvaloniaProperty.Register<ChromedTitleBar, bool>(nameof(IsCloseButtonAllowed), true);

		public static readonly StyledProperty<bool> IsMaximizeButtonAllowedProperty = AvaloniaProperty.Register<ChromedTitleBar, bool>(nameof(IsMaximizeButtonAllowed), true);

		public static readonly StyledProperty<bool> IsMinimizeButtonAllowedProperty = AvaloniaProperty.Register<ChromedTitleBar, bool>(nameof(IsMinimizeButtonAllowed), true);

		public bool IsCloseButtonAllowed
		{
			get => this.GetValue(IsCloseButtonAllowedProperty);
			set => this.SetValue(IsCloseButtonAllowedProperty, value);
		}

		public bool IsMaximizeButtonAllowed
		{
			get => this.GetValue(IsMaximizeButtonAllowedProperty);
			set => this.SetValue(IsMaximizeButtonAllowedProperty, value);
		}

		public bool IsMinimizeButtonAllowed
		{
			get => this.GetValue(IsMinimizeButtonAllowedProperty);
			set => this.SetValue(IsMinimizeButtonAllowedProperty, value);
		}

		/// <summary>
		/// Not cached, so it always refers to the window the control is in at that moment. It is
		/// null while the control is detached or its top level is not a Window.
		/// </summary>
		private Window? Window => TopLevel.GetTopLevel(this) as Window;

		/// <inheritdoc/>
		protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
		{
			base.OnApplyTemplate(e);
			Hook(e, "PART_MinimizeButton", (_, _) => { if (this.Window is { } w) w.WindowState = WindowState.Minimized; });
			// Maximize is a toggle: Maximized goes back to Normal, and any other state becomes
			// Maximized.
			Hook(e, "PART_MaximizeButton", (_, _) => { if (this.Window is { } w) w.WindowState = w.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized; });
			Hook(e, "PART_CloseButton", (_, _) => this.Window?.Close());
		}

		private static void Hook(TemplateAppliedEventArgs e, string name, System.EventHandler<RoutedEventArgs> handler)
		{
			// Find returns null when the theme lacks the part, so that action is simply never
			// wired.
			if (e.NameScope.Find<Button>(name) is { } button)
				button.Click += handler;
		}

		/// <inheritdoc/>
		protected override void OnPointerPressed(PointerPressedEventArgs e)
		{
			base.OnPointerPressed(e);
			// The Handled check keeps presses already handled lower in the tree, such as on the
			// template's buttons, from also dragging the window.
			if (!e.Handled && e.GetCurrentPoint(this).Properties.IsLeftButtonPressed)
				this.Window?.BeginMoveDrag(e);
		}
	}
}
