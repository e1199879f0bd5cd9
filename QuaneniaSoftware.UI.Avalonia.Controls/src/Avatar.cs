using System;
using System.Linq;
using Avalonia;
using Avalonia.Automation.Peers;
using Avalonia.Controls;
using QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;

namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Represents one person (or item) of an <see cref="AvatarGroup"/>, drawn as a round button
	/// showing its <see cref="Text"/>.
	/// </summary>
	public class Avatar : Button
	{
		/// <summary>
		/// Identifies the <see cref="Text"/> property. Unless set, it holds the initials of a string
		/// <see cref="ContentControl.Content"/> (first letters of the first and last words).
		/// </summary>
		public static readonly StyledProperty<string?> TextProperty = AvaloniaProperty.Register<Avatar, string?>(nameof(Text), coerce: CoerceText);

		static Avatar()
		{
			ContentProperty.Changed.AddClassHandler<Avatar>((x, e) => x.CoerceValue(TextProperty));
		}

		/// <summary>
		/// Gets or sets the text drawn by the <see cref="Primitives.AvatarTextPresenter"/>.
		/// </summary>
		public string? Text
		{
			get => this.GetValue(TextProperty);
			set => this.SetValue(TextProperty, value);
		}

		private static string? CoerceText(AvaloniaObject sender, string? value)
		{
			if (!string.IsNullOrEmpty(value) || sender is not Avatar { Content: string name })
				return value;
			var words = name.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			return words.Length switch
			{
				0 => value,
				1 => char.ToUpper(words[0][0]).ToString(),
				_ => string.Concat(char.ToUpper(words[0][0]), char.ToUpper(words[^1][0])),
			};
		}

		/// <inheritdoc/>
		protected override AutomationPeer OnCreateAutomationPeer() => new AvatarAutomationPeer(this);
	}
}
