using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input.Platform;
using Avalonia.Threading;

namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Specifies how a <see cref="CopyButton"/> shows that it copied.
	/// </summary>
	public enum CopyButtonFeedbackKind
	{
		None,
		/// <summary>The button is disabled for a moment after copying.</summary>
		DisableForAnimation,
	}

	/// <summary>
	/// A button that copies <see cref="CopyText"/> to the clipboard when clicked.
	/// </summary>
	public class CopyButton : Button
	{
		public static readonly StyledProperty<string?> CopyTextProperty = AvaloniaProperty.Register<CopyButton, string?>(nameof(CopyText));

		public static readonly StyledProperty<CopyButtonFeedbackKind> FeedbackKindProperty = AvaloniaProperty.Register<CopyButton, CopyButtonFeedbackKind>(nameof(FeedbackKind));

		public string? CopyText
		{
			get => this.GetValue(CopyTextProperty);
			set => this.SetValue(CopyTextProperty, value);
		}

		public CopyButtonFeedbackKind FeedbackKind
		{
			get => this.GetValue(FeedbackKindProperty);
			set => this.SetValue(FeedbackKindProperty, value);
		}

		/// <inheritdoc/>
		protected override Type StyleKeyOverride => typeof(Button);

		/// <inheritdoc/>
		protected override async void OnClick()
		{
			base.OnClick();
			if (this.CopyText is null || TopLevel.GetTopLevel(this)?.Clipboard is not { } clipboard)
				return;
			await clipboard.SetTextAsync(this.CopyText);
			if (this.FeedbackKind == CopyButtonFeedbackKind.DisableForAnimation)
			{
				this.IsEnabled = false;
				DispatcherTimer.RunOnce(() => this.IsEnabled = true, TimeSpan.FromSeconds(1));
			}
		}
	}
}
