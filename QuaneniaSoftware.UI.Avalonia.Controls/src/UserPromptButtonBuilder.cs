using System;
using System.Windows.Input;
using QuaneniaSoftware.Logging;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Styling;

namespace QuaneniaSoftware.UI.Avalonia.Controls {
	
	/// <summary>
	/// Provides a builder class for a <see cref="UserPromptControl"/> button.
	/// </summary>
	public sealed class UserPromptButtonBuilder {

		private Func<Button> buttonFactory;
		private Func<Button, object> contentFactory;

		// Properties
		private Action<UserPromptButtonBuilder> AfterBuildCallbacks { get; set; } = _ => {};
		/// <summary>
		/// Both callback chains start as no-op delegates, so they can be invoked without a null
		/// check. Adding a null callback leaves the chain unchanged.
		/// </summary>
		private Action<UserPromptButtonBuilder> AfterInitializeCallbacks { get; set; } = _ => {};
		private static readonly Logger Logger = LoggerFactory.DefaultInstance?.CreateLogger<UserPromptButtonBuilder>();

		/// <summary>
		/// Initializes a new instance of the <see cref="UserPromptButtonBuilder"/> class.
		/// </summary>
		private UserPromptButtonBuilder() {
		}

		/// <summary>
		/// Creates a new button builder.
		/// </summary>
		/// <returns>A new <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public static UserPromptButtonBuilder Configure() {
			return Configure<Button>();
		}

		/// <summary>
		/// Creates a new button builder.
		/// </summary>
		/// <typeparam name="TButton">The type of the button.</typeparam>
		/// <returns>A new <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public static UserPromptButtonBuilder Configure<TButton>() where TButton : Button, new() {
			// The default constructor of TButton is invoked on every Build call, not once when the
			// builder is configured.
			return new() { buttonFactory = () => new TButton() };
		}

		/// <summary>
		/// Creates a new button builder using the specified button factory.
		/// </summary>
		/// <typeparam name="TButton">The type of the button.</typeparam>
		/// <param name="buttonFactory">A <see cref="Func{TResult}"/> to use for creating a button instance.</param>
		/// <returns>A new <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public static UserPromptButtonBuilder Configure<TButton>(Func<TButton> buttonFactory) where TButton : Button {
			// A null factory is rejected here so that Build never fails on a missing factory.
			return new() { buttonFactory = buttonFactory ?? throw new ArgumentNullException(nameof(buttonFactory)) };
		}

		/// <summary>
		/// Handles adding a callback to run after the built instance is fully configured and has been
		/// initialized for this cycle.
		/// </summary>
		/// <param name="callback">The callback to run.</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder AfterBuild(System.Action<UserPromptButtonBuilder> callback) {
			AfterBuildCallbacks += callback;
			return this;
		}

		/// <summary>
		/// Handles adding a callback to run after the button instance has been created and before
		/// it is configured.
		/// </summary>
		/// <param name="callback">The callback to run.</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder AfterInitialize(System.Action<UserPromptButtonBuilder> callback) {
			AfterInitializeCallbacks += callback;
			return this;
		}

		/// <summary>
		/// Builds and initializes the button.
		/// </summary>
		/// <param name="parent">The <see cref="UserPromptBuilder"/> parent of this button builder.</param>
		/// <returns>The built button.</returns>
		public Button Build(UserPromptBuilder parent) {
			// The scope is disposed when Build returns or throws. If no default logger factory
			// exists, Logger is null and no scope is opened.
			using var loggerScope = Logger?.BeginScope();
			if (parent is null) throw new ArgumentNullException(nameof(parent));

			// Create button instance
			this.Instance = this.buttonFactory();
			
			// Run the after-initialize callbacks
			this.AfterInitializeCallbacks(this);
			
			// Get extra content
			var content = this.contentFactory?.Invoke(this.Instance);
			
			// Get a clipboard text property
			var contentClipboardText = ContentClipboardText;

			// Detect AccessKeys in the button result string
			var setIsDefaultOnButton = false;
			var setIsCancelOnButton = false;
			// Only when neither the content factory nor the button itself supplies content does
			// the result name become the caption. The check runs after the after-initialize
			// callbacks, so a callback or a custom button type that sets Content first keeps its
			// own content.
			if ((content is null) && (this.Instance.Content is null)) {
				// No content and no custom content factory was used, set the button content to the stringified result
				setIsDefaultOnButton = true;
				content = this.Result.ToUIButtonText();
			}
			if (content is string str) {
				// String content is wrapped in AccessText so an underscore-prefixed letter becomes
				// the access key rather than showing as a literal underscore.
				content = new AccessText { Text = str };
				if (contentClipboardText is null) {
					// The clipboard text derived from a string caption is likewise set at style
					// priority. Text given through WithContentClipboardText is set as a local
					// value.
					setIsCancelOnButton = true;
					// Strips access-key markers so the clipboard gets plain text. A doubled
					// underscore is an escaped literal underscore, so it is protected before
					// single underscores are removed and restored afterwards. For example,
					// "_Save__As" becomes "Save_As".
					contentClipboardText = str.Replace("__", "<<ESCAPED>>").Replace("_", string.Empty).Replace("<<ESCAPED>>", "_");
				}
			}
			
			// Set button properties
			if (content is not null) {
				if (setIsDefaultOnButton) {
					// Style priority ranks below local values, so this default caption gives way
					// to anything set directly on the button.
					this.SetStyleValue(ContentControl.ContentProperty, content);
				}
				else {
					// Content from a factory is set as a local value and replaces whatever the
					// button already had.
					this.Instance.Content = content;
				}
			}
			if (contentClipboardText is not null) {
				if (setIsCancelOnButton) {
					this.SetStyleValue(UserPromptControl.ButtonClipboardTextProperty, contentClipboardText);
				}
				else {
					UserPromptControl.SetButtonClipboardText(this.Instance, contentClipboardText);
				}
			}
			// IsCancel and IsDefault are nullable so that, unless the builder sets them, the
			// button keeps its own values.
			if (this.IsCancel is not null) this.Instance.IsCancel = this.IsCancel.Value;
			if (this.IsDefault is not null) this.Instance.IsDefault = this.IsDefault.Value;
			if (this.Command is not null) {
				this.Instance.Command = this.Command;
				// The parameter is applied only together with a command. A null parameter leaves
				// the button's existing CommandParameter unchanged.
				if (this.CommandParameter is not null) this.Instance.CommandParameter = this.CommandParameter;
			}

			// Every button gets a class derived from its result, e.g. "buttonresult-ok" for OK, so
			// styles can target buttons by result. The result defaults to the enum's zero value if
			// WithResult is never called.
			this.Instance.Classes.Add($"buttonresult-{this.Result.ToString().ToLowerInvariant()}");
			// Classes is one space-delimited string. Repeated spaces yield no empty class names.
			if (!string.IsNullOrWhiteSpace(this.Classes)) this.Instance.Classes.AddRange(this.Classes.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			if (this.Theme is not null) this.Instance.Theme = this.Theme;

			// The result is attached last, after content and styling, so the after-build callbacks
			// see a fully configured button.
			UserPromptControl.SetButtonResult(this.Instance, this.Result);

			// These callbacks run once per Build. The builder keeps Instance pointing at the
			// latest button, so a second Build replaces it.
			this.AfterBuildCallbacks(this);

			return this.Instance;
		}

		/// <summary>
		/// Gets the style classes for the button.
		/// </summary>
		public string Classes { get; private set; }
		
		/// <summary>
		/// Gets the command
		/// </summary>
		public ICommand Command { get; private set; } = default!;
		
		/// <summary>
		/// Gets the command parameter
		/// </summary>
		public object CommandParameter { get; private set; } = default!;
		
		/// <summary>
		/// Gets the text to copy to the clipboard from the button.
		/// </summary>
		public string ContentClipboardText { get; private set; }
		
		/// <summary>
		/// Gets whether the button is the close button.
		/// </summary>
		public bool? IsCancel { get; private set; }
		
		/// <summary>
		/// Gets whether the button is set as the default button.
		/// </summary>
		public bool? IsDefault { get; private set; }
		
		/// <summary>
		/// Gets the current button instance.
		/// </summary>
		public Button Instance { get; private set; }

		/// <summary>
		/// Gets the result of this button.
		/// </summary>
		public MessageBoxResult Result { get; private set; }
		
		/// <summary>
		/// Gets the theme
		/// </summary>
		public ControlTheme Theme { get; private set; } = default!;
		
		/// <summary>
		/// Sets a property value on the button instance with style priority.
		/// </summary>
		/// <param name="property">The property to set.</param>
		/// <param name="value">The value to set.</param>
		private void SetStyleValue(AvaloniaProperty property, object value) {
			// Style priority lets local values and higher-priority bindings win over the value set
			// here.
			this.Instance.SetValue(property, value, BindingPriority.Style);
		}
		
		/// <summary>
		/// Handles marking the button as the close button.
		/// </summary>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder UseAsCloseResult() {
			this.IsCancel = true;
			return this;
		}
		
		/// <summary>
		/// Handles marking the button as the default button.
		/// </summary>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder UseAsDefaultResult() {
			this.IsDefault = true;
			return this;
		}
		
		/// <summary>
		/// Adds style classes to the button.
		/// </summary>
		/// <param name="classes">The space-delimited style classes to add.</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder WithClasses(string classes) {
			this.Classes = classes;
			return this;
		}
		
		/// <summary>
		/// Defines the command to invoke when the button is clicked.
		/// </summary>
		/// <param name="command">The command invoke.</param>
		/// <param name="commandParameter">The optional parameter to pass to the command. (Default is null.)</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder WithCommand(ICommand command, object commandParameter = null) {
			this.Command = command;
			this.CommandParameter = commandParameter;
			return this;
		}
		
		/// <summary>
		/// Assigns arbitrary content to the button.
		/// </summary>
		/// <param name="content">The content object.</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder WithContent(object content) {
			// Passing null clears any earlier content source, so the default caption from the
			// result is used again.
			this.contentFactory = content is not null ? (_ => content) : null;
			return this;
		}
		
		/// <summary>
		/// Assigns arbitrary content to the button using the specified factory.
		/// </summary>
		/// <param name="contentFactory">The content factory.</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder WithContent(Func<object> contentFactory) {
			// The factory is called on each Build, so every button can get its own content object.
			// A content object given directly is shared between builds.
			this.contentFactory = contentFactory is not null ? (_ => contentFactory()) : null;
			return this;
		}
		
		/// <summary>
		/// Assigns arbitrary content to the button using the specified factory that takes the button as a parameter.
		/// </summary>
		/// <param name="contentFactory">The content factory.</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder WithContent(Func<Button, object> contentFactory) {
			this.contentFactory = contentFactory;
			return this;
		}
		
		/// <summary>
		/// Defines the text to copy to the clipboard from the button.
		/// </summary>
		/// <param name="text">The text to copy to the clipboard.</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder WithContentClipboardText(string text) {
			this.ContentClipboardText = text;
			return this;
		}
		
		/// <summary>
		/// Defines the result when the button is clicked.
		/// </summary>
		/// <param name="result">The button result to communicate.</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder WithResult(MessageBoxResult result) {
			this.Result = result;
			return this;
		}

		/// <summary>
		/// Defines the template to apply to the button.
		/// </summary>
		/// <param name="theme">the theme to apply</param>
		/// <returns>The current <see cref="UserPromptButtonBuilder"/> instance.</returns>
		public UserPromptButtonBuilder WithTheme(ControlTheme theme) {
			this.Theme = theme;
			return this;
		}

	} // UserPromptButtonBuilder

} // QuaneniaSoftware.UI.Avalonia.Controls
