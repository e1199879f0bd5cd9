using System;
using Avalonia.Controls;
using Avalonia.Controls.Metadata;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives
{
	/// <summary>
	/// The title bar of an <see cref="OverlayHost"/>: its content and, when a close action is
	/// given, a close button (PART_CloseButton in the theme) that calls it.
	/// </summary>
	[TemplatePart("PART_CloseButton", typeof(Button))]
	public class OverlayTitleBar : ContentControl
	{
		private readonly Action? closeRequested;
		private Button? closeButton;

		public OverlayTitleBar(Action? closeRequested)
		{
			this.closeRequested = closeRequested;
		}

		/// <inheritdoc/>
		protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
		{
			base.OnApplyTemplate(e);
			if (this.closeButton is not null)
				this.closeButton.Click -= this.CloseButton_Click;
			this.closeButton = e.NameScope.Find<Button>("PART_CloseButton");
			if (this.closeButton is not null)
			{
				this.closeButton.IsVisible = this.closeRequested is not null;
				this.closeButton.Click += this.CloseButton_Click;
			}
		}

		private void CloseButton_Click(object? sender, RoutedEventArgs e) => this.closeRequested?.Invoke();
	}
}
