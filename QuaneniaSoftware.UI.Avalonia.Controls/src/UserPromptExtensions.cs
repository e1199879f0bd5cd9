/*
 * Builds and describes user prompts. ToResults turns a set of button flags into result values in a
 * fixed order. ForException chains builder calls to set up an error prompt. Its collapsible
 * details section shows the exception's full text and a copy link. The text is computed once and
 * shared by the clipboard text, the copy button and the text box. ToUIButtonText maps each result
 * to localized button text and returns null for any value it does not list.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Media;

namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>Provides `UserPromptBuilder` extension methods.</summary>
	public static partial class UserPromptExtensions
	{
		/// <summary>Expands a <see cref="MessageBoxButtons"/> instance into <see cref="MessageBoxResult"/> instances.</summary>
		/// <returns>A series of <see cref="MessageBoxResult"/> instances.</returns>
		internal static IEnumerable<MessageBoxResult> ToResults(this MessageBoxButtons buttons)
		{
			// This array fixes the order of the output, whatever the underlying flag values are.
			// For example, Yes|No|Cancel yields Yes, No, Cancel.
			var buttonsArray = new MessageBoxButtons[]
			{
				MessageBoxButtons.OK,
				MessageBoxButtons.Yes,
				MessageBoxButtons.No,
				MessageBoxButtons.Abort,
				MessageBoxButtons.Retry,
				MessageBoxButtons.Ignore,
				MessageBoxButtons.Close,
				MessageBoxButtons.Cancel,
				MessageBoxButtons.Help,
			};

			// The method is an iterator, so nothing runs until the caller enumerates it. Only
			// listed flags that are set in buttons yield a result.
			foreach (var button in buttonsArray)
			{
				if (buttons.HasFlag(button))
					yield return button.ToResult();
			}
		}

		/// <summary>Configures a <see cref="UserPromptControl"/> to function as an inline exception viewer.</summary>
		/// <param name="builder">The prompt builder to configure.</param>
		/// <param name="ex">The exception to present.</param>
		/// <param name="header">An optional header text value to use instead of the exception's type name.</param>
		/// <returns>The builder.</returns>
		public static UserPromptBuilder ForException(this UserPromptBuilder builder, Exception ex, string? header = null)
		{
			// These checks throw when the method is called, before any builder call is made.
			if (builder == null)
				throw new ArgumentNullException(nameof(builder));
			if (ex == null)
				throw new ArgumentNullException(nameof(ex));

			// Exception.ToString includes the type, the message and the stack trace. It is built
			// once here and captured by the content factory below.
			string exStringWithStack = ex.ToString();
			// When no header is given, it falls back to the exception's short type name, such as
			// InvalidOperationException. The content shows only Message, and the full text is kept
			// for the details section.
			return
				builder
				.WithHeaderContent(header ?? ex.GetType().Name)
				.WithContent(ex.Message)
				.WithStandardButtons(MessageBoxButtons.OK)
				.WithStatusImage(MessageBoxImage.Error)
				.WithExpandedInformationHeaderText(
					Properties.Fundamentals.SR.GetString(Properties.Fundamentals.SRName.UIExceptionPromptToggleDetailsCollapsedText),
					Properties.Fundamentals.SR.GetString(Properties.Fundamentals.SRName.UIExceptionPromptToggleDetailsExpandedText)
				)
				.WithExpandedInformationContentClipboardText(exStringWithStack)
				.WithExpandedInformationContent(userPromptControl =>
				{
					// The read-only box shows at most 7 lines and scrolls past that. Its
					// background is bound, not copied, to the prompt's TrayBackgroundProperty, so
					// it follows later changes to that property.
					var textBox = new TextBox()
					{
						IsReadOnly = true,
						MaxLines = 7,
						Text = exStringWithStack,
						[ScrollViewer.HorizontalScrollBarVisibilityProperty] = global::Avalonia.Controls.Primitives.ScrollBarVisibility.Auto,
						[ScrollViewer.VerticalScrollBarVisibilityProperty] = global::Avalonia.Controls.Primitives.ScrollBarVisibility.Auto,
						[!global::Avalonia.Controls.Primitives.TemplatedControl.BackgroundProperty] = userPromptControl[!UserPromptControl.TrayBackgroundProperty],
					};

					// The layout is a header row with the copy link on the right and the label on
					// the left, and the text box below it.
					var stackPanel = new StackPanel()
					{
						Children =
						{
							new DockPanel()
							{
								// The copy button is docked right before the label is added, so
								// the label, as the last child, takes up the remaining width.
								Children =
								{
									new CopyButton()
									{
										// These style classes render the button as an accent link,
										// and the template underlines its text. Label.Target links
										// the label to the text box.
										Classes = { "theme-link", "accent" },
										ContentTemplate = new FuncDataTemplate<object>((c, e) =>
											new TextBlock()
											{
												Text = Properties.Fundamentals.SR.GetString(Properties.Fundamentals.SRName.UIExceptionPromptCopyButtonText),
												TextDecorations = TextDecorations.Underline,
											}),
										CopyText = exStringWithStack,
										FeedbackKind = CopyButtonFeedbackKind.DisableForAnimation,
										Padding = default(Thickness),
										[DockPanel.DockProperty] = Dock.Right,
									},
									new Label()
									{
										Content = Properties.Fundamentals.SR.GetString(Properties.Fundamentals.SRName.UIExceptionPromptDetailsLabelText),
										FontWeight = FontWeight.DemiBold,
										HorizontalAlignment = HorizontalAlignment.Left,
										Padding = default(Thickness),
										Target = textBox,
									},
								},
								Margin = new Thickness(3),
							},
							textBox,
						},
					};
					// Each call of this factory builds a new set of controls for the given prompt
					// control.
					return stackPanel;
				});
		}

		/// <summary>Returns the corresponding UI text for a <see cref="MessageBoxResult"/> value.</summary>
		/// <param name="result">The result value.</param>
		/// <returns>The corresponding UI text for a <see cref="MessageBoxResult"/> value.</returns>
		public static string? ToUIButtonText(this MessageBoxResult result)
			=> 	result switch
				{
					MessageBoxResult.Abort => Properties.Shared.SR.GetString(Properties.Shared.SRName.UIFeedbackPromptAbortButtonText),
					MessageBoxResult.Cancel => Properties.Shared.SR.GetString(Properties.Shared.SRName.UIFeedbackPromptCancelButtonText),
					MessageBoxResult.Close => Properties.Shared.SR.GetString(Properties.Shared.SRName.UIFeedbackPromptCloseButtonText),
					MessageBoxResult.Help => Properties.Shared.SR.GetString(Properties.Shared.SRName.UIFeedbackPromptHelpButtonText),
					MessageBoxResult.Ignore => Properties.Shared.SR.GetString(Properties.Shared.SRName.UIFeedbackPromptIgnoreButtonText),
					MessageBoxResult.No => Properties.Shared.SR.GetString(Properties.Shared.SRName.UIFeedbackPromptNoButtonText),
					MessageBoxResult.OK => Properties.Shared.SR.GetString(Properties.Shared.SRName.UIFeedbackPromptOKButtonText),
					MessageBoxResult.Retry => Properties.Shared.SR.GetString(Properties.Shared.SRName.UIFeedbackPromptRetryButtonText),
					MessageBoxResult.Yes => Properties.Shared.SR.GetString(Properties.Shared.SRName.UIFeedbackPromptYesButtonText),
					_ => null,
				};
	}
}
