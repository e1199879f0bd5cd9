using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using System;
using System.Threading.Tasks;

namespace QuaneniaSoftware.UI.Avalonia.Controls
{
    /// <summary>
    /// Represents a modal dialog that displays a message and that can be configured to contain application-defined text and
    /// buttons.
    /// </summary>
    public abstract class MessageBox
    {
        /// <summary>
        /// Gets or sets the callback that configures each builder.
        /// </summary>
        private static Action<UserPromptBuilder> ConfigureBuilder { get; set; } = builder =>
        {
            // Do nothing by default
        };

        /// <summary>
        /// Creates a text block.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The text block content.</returns>
        private static object CreateTextBlock(string text)
        {
            // Wrapping, along with the auto-size limit of 400 in ShowCore, keeps long messages
            // from stretching the dialog. The right margin leaves a gap between the text and the
            // edge of the content.
            return new TextBlock()
                {
                    Text = text,
                    TextWrapping = global::Avalonia.Media.TextWrapping.Wrap,
                    Margin = new Thickness(0, 0, 10, 0),
                };
        }

        /// <summary>
        /// Displays a message box with the specified message and returns a result. 
        /// </summary>
        /// <param name="owner">The window owner of the dialog.</param>
        /// <param name="messageBoxText">A <see cref="T:string" /> that specifies the text to display.</param>
        /// <param name="caption">A <see cref="T:string" /> that specifies the title bar caption to display.</param>
        /// <param name="button">A <see cref="MessageBoxButtons" /> value that specifies which button or buttons to display.</param>
        /// <param name="image">A <see cref="MessageBoxImage" /> value that specifies the icon to display.</param>
        /// <param name="defaultResult">The result that is returned if no button is initially marked as the default button and the user clicks the Cancel button in title bar (close).</param>
        /// <param name="configure">A delegate for configuring details about the user prompt. For example, you can use this parameter to configure initial focus or result handling. Preferably, you can configure these items using the fluent methods on the builder.</param>
        /// <returns>
        /// A <see cref="MessageBoxResult" /> value that specifies which message box button is clicked by the user.
        /// </returns>
        private static async Task<MessageBoxResult> ShowCore(TopLevel? owner, string messageBoxText, string? caption, MessageBoxButtons button = MessageBoxButtons.OK, MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None, Action<UserPromptBuilder>? configure = null)
        {
            // Each call starts from a fresh builder, so settings made by one prompt never carry
            // over to the next.
            var builder = UserPromptBuilder.Configure();
            // The global callbacks run before the per-call settings below. As a result, values
            // passed to Show, such as title, buttons and default result, take precedence over
            // anything the global hook sets on the same items.
            ConfigureBuilder(builder);

            // AfterInitialize is given the per-call configure delegate, which may be null. The
            // remaining settings are applied in the chain before Show awaits the user's choice.
            return await builder
                .AfterInitialize(configure)
                .WithOwner(owner)
                .WithTitle(caption)
                .WithStatusImage(image)
                .WithContent(CreateTextBlock(messageBoxText))
                .WithStandardButtons(button)
                .WithDefaultResult(defaultResult)
                .WithAutoSize(true, 400)
                .Show();
        }

        /// <summary>
        /// Registers a default builder configuration callback.
        /// </summary>
        /// <param name="callback">The callback.</param>
        public static void RegisterGlobalBuilderConfigureCallback(Action<UserPromptBuilder> callback)
        {
            // Callbacks are combined into one multicast delegate, so every registered callback
            // runs in registration order for every prompt. There is no way to unregister one, and
            // registering the same callback twice makes it run twice.
            ConfigureBuilder += callback;
        }

        /// <summary>
        /// Displays a message box with the specified message and returns a result.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="T:string" /> that specifies the text to display.</param>
        /// <param name="caption">A <see cref="T:string" /> that specifies the title bar caption to display.</param>
        /// <param name="button">A <see cref="MessageBoxButtons" /> value that specifies which button or buttons to display.</param>
        /// <param name="image">A <see cref="MessageBoxImage" /> value that specifies the icon to display.</param>
        /// <returns>
        /// A <see cref="MessageBoxResult" /> value that specifies which message box button is clicked by the user.
        /// </returns>
        public static Task<MessageBoxResult> Show(string messageBoxText, string? caption = null, MessageBoxButtons button = MessageBoxButtons.OK, MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None, Action<UserPromptBuilder>? configure = null)
        {
            // Passes a null owner to ShowCore. Whatever owner is used is then left to the builder
            // and any global callback.
            return ShowCore(null, messageBoxText, caption, button, image, defaultResult, configure);
        }

        /// <summary>
        /// Displays a message box with the specified message and returns a result. 
        /// </summary>
        /// <param name="owner">The window owner of the dialog.</param>
        /// <param name="messageBoxText">A <see cref="T:string" /> that specifies the text to display.</param>
        /// <param name="caption">A <see cref="T:string" /> that specifies the title bar caption to display.</param>
        /// <param name="button">A <see cref="MessageBoxButtons" /> value that specifies which button or buttons to display.</param>
        /// <param name="image">A <see cref="MessageBoxImage" /> value that specifies the icon to display.</param>
        /// <param name="defaultResult">The result that is returned if no button is initially marked as the default button and the user clicks the Cancel button in title bar (close).</param>
        /// <param name="configure">A delegate for configuring details about the user prompt. For example, you can use this parameter to configure initial focus or result handling. Preferably, you can configure these items using the fluent methods on the builder.</param>
        /// <returns>
        /// A <see cref="MessageBoxResult" /> value that specifies which message box button is clicked by the user.
        /// </returns>
        public static Task<MessageBoxResult> Show(TopLevel owner, string messageBoxText, string? caption = null, MessageBoxButtons button = MessageBoxButtons.OK, MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None, Action<UserPromptBuilder>? configure = null)
        {
            // The owner is forwarded unchanged, and WithOwner is applied after the global
            // callbacks, so it replaces any owner those callbacks set.
            return ShowCore(owner, messageBoxText, caption, button, image, defaultResult, configure);
        }

    }
}
