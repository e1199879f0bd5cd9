using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Styling;
using QuaneniaSoftware.Extensions;
using QuaneniaSoftware.Logging;
using QuaneniaSoftware.Properties.Shared;
using QuaneniaSoftware.UI.Avalonia.Controls.Primitives;
using QuaneniaSoftware.UI.Avalonia.Input;

namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>
	/// Provides a way to configure and show a <see cref="UserPromptControl"/>.
	/// </summary>
	public sealed class UserPromptBuilder
	{
		#region Static Members

		private static QuaneniaSoftware.Logging.Logger logger = LoggerFactory.DefaultInstance?.CreateLogger<UserPromptBuilder>();

		/// <summary>
		/// Gets or sets the fallback title to use when an explicit title isn't set and a standard status image doesn't exist.
		/// </summary>
		public static string FallbackTitle { get; set; } = null;

		/// <summary>
		/// Configures a new <see cref="UserPromptControl"/> instance.
		/// </summary>
		/// <returns></returns>
		public static UserPromptBuilder Configure()
		{
			var builder = new UserPromptBuilder();
			// Global callbacks run on every new builder before the caller configures it, so
			// per-call settings override them.
			UserPromptBuilder.configureCallbacks?.Invoke(builder);
			return builder;
		}

		/// <summary>
		/// Gets or sets the default values for the <see cref="RequestedDisplayMode"/> property.
		/// </summary>
		public static UserPromptDisplayMode DefaultDisplayMode { get; set; } = UserPromptDisplayMode.DialogPreferred;

		/// <summary>
		/// Gets or sets the default values for the <see cref="OverlayTitleMode"/> property.
		/// </summary>
		public static UserPromptOverlayTitleMode DefaultOverlayTitleMode { get; set; } = UserPromptOverlayTitleMode.ShowWhenNoHeader;

		private static Action<UserPromptBuilder> configureCallbacks;

		/// <summary>
		/// Registers a callback to receive and initialize a global (default) configure instance.
		/// </summary>
		/// <param name="callback">The callback to receive and initialize a global configure instance.</param>
		public static void RegisterGlobalConfigureCallback(Action<UserPromptBuilder> callback)
			=> UserPromptBuilder.configureCallbacks += callback;

		/// <summary>
		/// Resolves the window prompt title.
		/// </summary>
		/// <param name="explicitTitle">The explicit title; else <it>null</it>.</param>
		/// <param name="standardImage">The <see cref="UserPromptControl.StandardStatusImage"/> value; else <it>null</it>.</param>
		/// <returns></returns>
		internal static string ResolveTitle(string explicitTitle, MessageBoxImage? standardImage)
		{
			string title = explicitTitle;
			// Title resolution order is explicit title, image-based text, FallbackTitle, then the
			// entry assembly's title metadata; empty strings fall through like null.
			if (String.IsNullOrEmpty(title))
				title = GetTitleFromImage(standardImage);
			if (String.IsNullOrEmpty(title))
				title = FallbackTitle;
			if (String.IsNullOrEmpty(title))
				title = Assembly.GetEntryAssembly()?.GetTitleMetadata();

			return title;
		}

		private static string GetTitleFromImage(MessageBoxImage? image)
		{
			if (!image.HasValue)
				return null;

			// Unknown image values resolve to the same localized text as None.
			var result = (image.Value switch
			{
				MessageBoxImage.Error => SR.GetString(SRName.Error),
				MessageBoxImage.Information => SR.GetString(SRName.Information),
				MessageBoxImage.None => SR.GetString(SRName.None),
				MessageBoxImage.Question => SR.GetString(SRName.Question),
				MessageBoxImage.Warning => SR.GetString(SRName.Warning),
				_ => SR.GetString(SRName.None)
			});

			if (!String.IsNullOrEmpty(result))
				return result;

			return null;
		}

		/// <summary>
		/// Returns the content to use, optionally wrapping text in an <see cref="AccessText"/>.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="useAccessText">Whether text content is wrapped in an <see cref="AccessText"/>.</param>
		/// <returns></returns>
		private static object resolveContent(object content, bool useAccessText = false)
		{
			if (content is string text)
				return useAccessText ? new AccessText() { Text = text } : text;

			return content;
		}

		private static bool tryGetScreenWorkingArea(Window window, out Size size, out Point scaling)
		{
			// A null window yields no screen and makes the caller fall back to sizing against the
			// owner only.
			var screen = window?.Screens.ScreenFromWindow(window);
			if (screen != null)
			{
				scaling = new Point(screen.Scaling, screen.Scaling);
				size = new Size(screen.WorkingArea.Width, screen.WorkingArea.Height);
				return true;
			}

			scaling = new Point(1d, 1d);
			size = default;
			return false;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UserPromptBuilder"/> type.
		/// </summary>
		private UserPromptBuilder()
		{
		}

		#endregion

		#region Fields

		private readonly HashSet<Func<Button>> additionalButtonBuilders = new HashSet<Func<Button>>();
		private Func<UserPromptControl, object> checkBoxContentFactory;
		private Func<UserPromptControl, object> contentFactory;
		private Func<UserPromptControl, object> expandedInformationContentFactory;
		private Func<UserPromptControl, object> footerContentFactory;
		private Func<UserPromptControl, object> headerContentFactory;

		#endregion

		#region Event Handlers

		private void instanceOnResponding(object sender, UserPromptResponseEventArgs e)
		{
			// Registered callbacks start from a no-op delegate, so this is null only if every
			// delegate was removed.
			if (this.onRespondingCallbacks == null)
				return;

			this.onRespondingCallbacks(this, e);
		}

		/// <summary>
		/// Occurs when the instance is attached to the visual tree.
		/// </summary>
		/// <param name="s">The sender.</param>
		/// <param name="c">The event arguments.</param>
		private void onInstanceAttachedToVisualTree(object s, VisualTreeAttachmentEventArgs c)
		{
			// Overlays are always centered on their owner
			WindowStartupLocation? autoStartupLocation = ((this.ActualDisplayMode == UserPromptDisplayMode.Overlay) ? global::Avalonia.Controls.WindowStartupLocation.CenterOwner : this.WindowStartupLocation);

			// Try to size to content, as best we can
			double? autoWidth = this.getAutoWidthWhenAutoSizing(this.Instance, autoStartupLocation, out var autoStartupLocationFromAutoSize);
			if (autoWidth.HasValue)
				this.Instance.Width = autoWidth.Value;
			// The location chosen by auto-sizing takes precedence over the requested one; it is
			// applied only when the instance is hosted in a prompt window.
			autoStartupLocation = (autoStartupLocationFromAutoSize ?? autoStartupLocation);
			if (autoStartupLocation.HasValue && TopLevel.GetTopLevel(this.Instance) is UserPromptWindow window)
				window.WindowStartupLocation = autoStartupLocation.Value;
		}

		/// <summary>
		/// Registered only when WindowStartupLocation has a value, so Value is safe at that point.
		/// </summary>
		private void setupWindowStartupLocation(UserPromptWindow window) =>
			window.WindowStartupLocation = this.WindowStartupLocation.Value;

		#endregion

		#region Events

		#region AfterBuild

		private Action<UserPromptBuilder> onBuildCallbacks = _ => { };

		/// <summary>
		/// Registers a callback to receive the builder instance once the built instance is completely realized and can be safely shown.
		/// </summary>
		/// <param name="callback">The callback to receive the builder instance once the built instance is completely realized and can be safely shown.</param>
		/// <returns></returns>
		public UserPromptBuilder AfterBuild(Action<UserPromptBuilder> callback)
		{
			this.onBuildCallbacks += callback;
			return this;
		}

		#endregion

		#region AfterInitialize

		private Action<UserPromptBuilder> onAfterInitializeCallbacks = _ => { };

		/// <summary>
		/// Registers a callback invoked after initialize has been performed.
		/// </summary>
		/// <param name="callback">The callback to receive the post-initialize callback.</param>
		/// <returns></returns>
		public UserPromptBuilder AfterInitialize(Action<UserPromptBuilder> callback)
		{
			this.onAfterInitializeCallbacks += callback;
			return this;
		}

		#endregion

		#region AfterInitializeWindow

		private Action<UserPromptWindow> onWindowInitializedCallbacks = _ => { };

		/// <summary>
		/// Registers a callback to receive and initialize the <see cref="Window"/> instance.
		/// </summary>
		/// <param name="callback">The callback to receive and initialize the <see cref="Window"/> instance.</param>
		/// <returns></returns>
		public UserPromptBuilder AfterInitializeWindow(Action<UserPromptWindow> callback)
		{
			this.onWindowInitializedCallbacks += callback;
			return this;
		}

		#endregion

		#region AfterShow

		private Action<UserPromptBuilder, MessageBoxResult> onAfterShowCallbacks = (_, __) => { };

		/// <summary>
		/// Registers a callback invoked after show has been performed.
		/// </summary>
		/// <param name="callback">The callback to receive the post-show callback.</param>
		/// <returns></returns>
		public UserPromptBuilder AfterShow(Action<UserPromptBuilder, MessageBoxResult> callback)
		{
			this.onAfterShowCallbacks += callback;
			return this;
		}

		#endregion

		#region BeforeShow

		private Action<UserPromptBuilder> onBeforeShowCallbacks = _ => { };

		/// <summary>
		/// Registers a callback invoked before show begins to be performed.
		/// </summary>
		/// <param name="callback">The callback to receive the pre-show callback.</param>
		/// <returns></returns>
		public UserPromptBuilder BeforeShow(Action<UserPromptBuilder> callback)
		{
			this.onBeforeShowCallbacks += callback;
			return this;
		}

		#endregion

		#region OnResponding

		private Action<UserPromptBuilder, UserPromptResponseEventArgs> onRespondingCallbacks = (_, __) => { };

		/// <summary>
		/// Registers a callback invoked when a response occurs within the displayed <see cref="UserPromptControl"/>.
		/// </summary>
		/// <param name="callback">The callback to receive the responding callback.</param>
		/// <returns></returns>
		public UserPromptBuilder OnResponding(Action<UserPromptBuilder, UserPromptResponseEventArgs> callback)
		{
			// Only a non-null callback enables hooking the Responding event during build.
			if (callback != null)
				this.BeforeShowHasCallbacks = true;
			this.onRespondingCallbacks += callback;
			return this;
		}

		#endregion

		#endregion

		#region Properties

		/// <summary>
		/// Gets the display mode that was actually used to show the built instance.
		/// </summary>
		public UserPromptDisplayMode? ActualDisplayMode { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="AutoSize"/> value to use for the built instance.
		/// </summary>
		public bool? AutoSize { get; private set; } = null;

		/// <summary>
		/// Gets the minimum pixel width for auto sizing.
		/// </summary>
		public double AutoSizeMinimumWidth { get; private set; } = 500d;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.ButtonItemsClipboardText"/> value to use for the built instance.
		/// </summary>
		public string ButtonItemsClipboardText { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.ButtonItemsHorizontalAlignment"/> value to use for the built instance.
		/// </summary>
		public HorizontalAlignment? ButtonItemsHorizontalAlignment { get; private set; } = default;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.ButtonTheme"/> value to use for the built instance.
		/// </summary>
		public ControlTheme ButtonTheme { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.CheckBoxContentClipboardText"/> value to use for the built instance.
		/// </summary>
		public string CheckBoxContentClipboardText { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.CheckBoxContentTemplate"/> value to use for the built instance.
		/// </summary>
		public IDataTemplate CheckBoxContentTemplate { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.CloseResult"/> value to use for the built instance.
		/// </summary>
		public MessageBoxResult? CloseResult { get; private set; } = null;

		/// <summary>
		/// Gets a value indicating if callbacks for <see cref="OnResponding"/> were registered.
		/// </summary>
		private bool BeforeShowHasCallbacks { get; set; } = false;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.ContentClipboardText"/> value to use for the built instance.
		/// </summary>
		public string ContentClipboardText { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.DefaultButtonClasses"/> value to use for the built instance.
		/// </summary>
		public string DefaultButtonClasses { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.DefaultResult"/> value to use for the built instance.
		/// </summary>
		public MessageBoxResult? DefaultResult { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.ExpandedInformationCollapsedHeaderText"/> value to use for the built instance.
		/// </summary>
		public string ExpandedInformationCollapsedHeaderText { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.ExpandedInformationContentClipboardText"/> value to use for the built instance.
		/// </summary>
		public string ExpandedInformationContentClipboardText { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.ExpandedInformationContentTemplate"/> value to use for the built instance.
		/// </summary>
		public IDataTemplate ExpandedInformationContentTemplate { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.ExpandedInformationExpandedHeaderText"/> value to use for the built instance.
		/// </summary>
		public string ExpandedInformationExpandedHeaderText { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.FooterClipboardText"/> value to use for the built instance.
		/// </summary>
		public string FooterClipboardText { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.FooterTemplate"/> value to use for the built instance.
		/// </summary>
		public IDataTemplate FooterTemplate { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.FooterImage"/> value to use for the built instance.
		/// </summary>
		public IImage FooterImage { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.HeaderBackground"/> value to use for the built instance.
		/// </summary>
		public IBrush HeaderBackground { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.HeaderBorderBrush"/> value to use for the built instance.
		/// </summary>
		public IBrush HeaderBorderBrush { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.HeaderBorderThickness"/> value to use for the built instance.
		/// </summary>
		public Thickness? HeaderBorderThickness { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.HeaderClipboardText"/> value to use for the built instance.
		/// </summary>
		public string HeaderClipboardText { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.HeaderFontSize"/> value to use for the built instance.
		/// </summary>
		public double? HeaderFontSize { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.HeaderForeground"/> value to use for the built instance.
		/// </summary>
		public IBrush HeaderForeground { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.HeaderTemplate"/> value to use for the built instance.
		/// </summary>
		public IDataTemplate HeaderTemplate { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.HelpCommand"/> value to use for the built instance.
		/// </summary>
		public ICommand HelpCommand { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.HelpCommandParameter"/> value to use for the built instance.
		/// </summary>
		public object HelpCommandParameter { get; private set; } = null;

		/// <summary>
		/// Gets the horizontal scroll bar visibility to use for the built instance.
		/// </summary>
		public ScrollBarVisibility? HorizontalScrollBarVisibility { get; private set; } = null;

		/// <summary>
		/// Gets the instance.
		/// </summary>
		public UserPromptControl Instance { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.IsChecked"/> value to use for the built instance.
		/// </summary>
		public bool? IsChecked { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.IsExpanded"/> value to use for the built instance.
		/// </summary>
		public bool? IsExpanded { get; private set; } = null;

		/// <summary>
		/// Gets the overlay title mode to use when the built instance is shown as an overlay.
		/// </summary>
		public UserPromptOverlayTitleMode? OverlayTitleMode { get; private set; } = null;

		/// <summary>
		/// Gets the owner.
		/// </summary>
		public global::Avalonia.Controls.TopLevel Owner { get; private set; } = null;

		/// <summary>
		/// Gets the requested display mode.
		/// </summary>
		public UserPromptDisplayMode? RequestedDisplayMode { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.StandardButtons"/> value to use for the built instance.
		/// </summary>
		public MessageBoxButtons? StandardButtons { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="UserPromptControl.StandardStatusImage"/> value to use for the built instance.
		/// </summary>
		public MessageBoxImage? StandardStatusImage { get; private set; } = null;
		
		/// <summary>
		/// Gets the <see cref="UserPromptControl.StatusImage"/> value to use for the built instance.
		/// </summary>
		public IImage StatusImage { get; private set; } = null;

		/// <summary>
		/// Gets the title.
		/// </summary>
		public string Title { get; private set; } = null;

		/// <summary>
		/// Gets the vertical scroll bar visibility to use for the built instance.
		/// </summary>
		public ScrollBarVisibility? VerticalScrollBarVisibility { get; private set; } = null;

		/// <summary>
		/// Gets the <see cref="WindowStartupLocation"/> value to use for the built instance.
		/// </summary>
		public WindowStartupLocation? WindowStartupLocation { get; private set; } = null;
		
		#endregion

		#region Methods

		/// <summary>
		/// When set to <c>true</c> will automatically size the hosted <see cref="UserPromptControl"/> based upon its content.
		/// </summary>
		/// <param name="autoSize">If <c>true</c>, the hosted <see cref="UserPromptControl"/> will be automatically sized based upon its content.</param>
		/// <param name="minimumWidth">The optional minimum width, when auto sizing.  Default is 500 pixels.</param>
		/// <returns></returns>
		public UserPromptBuilder WithAutoSize(bool? autoSize, double? minimumWidth = null)
		{
			this.AutoSize = autoSize;
			if (minimumWidth.HasValue)
				this.AutoSizeMinimumWidth = minimumWidth.Value;
			return this;
		}

		/// <summary>
		/// Adds a custom button to the built instance control.
		/// </summary>
		/// <param name="configure">The configure callback that will build the custom button.</param>
		/// <returns></returns>
		public UserPromptBuilder WithButton(Action<UserPromptButtonBuilder> configure)
		{
			if (configure == null)
				throw new ArgumentNullException(nameof(configure));

			// Button factories run only at build, so a configure callback can use this builder's
			// state at that point; each call adds a new factory, so repeated calls add repeated
			// buttons.
			this.additionalButtonBuilders.Add(() =>
			{
				var buttonBuilder = UserPromptButtonBuilder.Configure();
				configure(buttonBuilder);
				return buttonBuilder.Build(this);
			});
			return this;
		}

		/// <summary>
		/// Adds a custom button to the built instance control.
		/// </summary>
		/// <param name="buttonBuilder">The button builder.</param>
		/// <returns></returns>
		public UserPromptBuilder WithButton(UserPromptButtonBuilder buttonBuilder)
		{
			if (buttonBuilder == null)
				throw new ArgumentNullException(nameof(buttonBuilder));

			this.additionalButtonBuilders.Add(() => buttonBuilder.Build(this));
			return this;
		}

		/// <summary>
		/// Adds a custom button to the built instance control.
		/// </summary>
		/// <param name="result">The dialog result that is returned if the hosted <see cref="UserPromptControl"/> is hosted within in a modal window.</param>
		/// <param name="command">The optional command that will be invoked when pressed.</param>
		/// <param name="commandParameter">The optional parameter to pass to the <paramref name="command"/> when invoked.</param>
		/// <param name="label">The optional label.</param>
		/// <param name="afterInitialize">The optional callback that handles the <see cref="UserPromptButtonBuilder.AfterInitialize"/> event.</param>
		/// <returns></returns>
		public UserPromptBuilder WithButton(MessageBoxResult result,
			ICommand command = null, object commandParameter = null, string label = null,
			Action<UserPromptButtonBuilder> afterInitialize = null)
		{
			return this.WithButton((builder) =>
			{
				builder.WithResult(result).AfterInitialize(afterInitialize);

				if (command != null)
					builder.WithCommand(command, commandParameter);

				if (label != null)
				{
					builder.WithContent(label);
					// Clipboard text drops single underscores used as access-key markers while a
					// doubled underscore becomes a literal one. For example, "_Save__As" copies as
					// "Save_As".
					builder.WithContentClipboardText(label
						.Replace("__", "<<ESCAPED>>")
						.Replace("_", String.Empty)
						.Replace("<<ESCAPED>>", "_")
					);
				}
			});
		}

		/// <summary>
		/// Specifies additional text to be copied when copying the buttons to the clipboard.
		/// </summary>
		/// <param name="text">The text to copy when copying the buttons to the clipboard.</param>
		/// <returns></returns>
		public UserPromptBuilder WithButtonItemsClipboardText(string text)
		{
			this.ButtonItemsClipboardText = text;
			return this;
		}

		/// <summary>
		/// Specifies a value indicating how the buttons are horizontally aligned.
		/// </summary>
		/// <param name="alignment">The horizontal alignment of the buttons.</param>
		/// <returns></returns>
		public UserPromptBuilder WithButtonItemsHorizontalAlignment(HorizontalAlignment? alignment)
		{
			this.ButtonItemsHorizontalAlignment = alignment;
			return this;
		}

		/// <summary>
		/// Specifies the theme to use for the buttons.
		/// </summary>
		/// <param name="buttonTheme">The button theme.</param>
		/// <returns></returns>
		public UserPromptBuilder WithButtonTheme(ControlTheme buttonTheme)
		{
			this.ButtonTheme = buttonTheme;
			return this;
		}

		/// <summary>
		/// Requests that a checkbox be shown in the built instance with the specified content and initially checked state.
		/// </summary>
		/// <param name="content">
		/// <para>
		/// The content.
		/// </para>
		/// <para>
		/// If the content uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <param name="isChecked">A value indicating whether the checkbox is initially checked.</param>
		/// <returns></returns>
		public UserPromptBuilder WithCheckBox(object content, bool isChecked = false)
		{
			return this.WithCheckBoxContent(content).WithIsChecked(isChecked);
		}

		/// <summary>
		/// Specifies a callback that provides the content for the checkbox.
		/// </summary>
		/// <param name="content">
		/// <para>
		/// The content.
		/// </para>
		/// <para>
		/// If the content uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithCheckBoxContent(object content)
		{
			return this.WithCheckBoxContent(_ => content);
		}

		/// <summary>
		/// Specifies a callback that provides the content for the checkbox.
		/// </summary>
		/// <param name="contentFactory">
		/// The callback that provides the content.
		/// <para>
		/// If the content uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithCheckBoxContent(Func<object> contentFactory)
		{
			return this.WithCheckBoxContent(contentFactory == null ? null : _ => contentFactory());
		}

		/// <summary>
		/// Specifies a callback that provides the content for the checkbox.
		/// </summary>
		/// <param name="contentFactory">The callback that provides the content.</param>
		/// <returns></returns>
		public UserPromptBuilder WithCheckBoxContent(Func<UserPromptControl, object> contentFactory)
		{
			this.checkBoxContentFactory = contentFactory;
			return this;
		}

		/// <summary>
		/// Specifies additional text to be copied when copying the checkbox to the clipboard.
		/// </summary>
		/// <param name="text">The text to copy when copying the checkbox to the clipboard.</param>
		/// <returns></returns>
		public UserPromptBuilder WithCheckBoxContentClipboardText(string text)
		{
			this.CheckBoxContentClipboardText = text;
			return this;
		}

		/// <summary>
		/// Specifies a data template for the checkbox content.
		/// </summary>
		/// <param name="contentTemplate">The data template for the checkbox content.</param>
		/// <returns></returns>
		public UserPromptBuilder WithCheckBoxContentTemplate(IDataTemplate contentTemplate)
		{
			this.CheckBoxContentTemplate = contentTemplate;
			return this;
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.CloseResult"/> property.
		/// </summary>
		/// <param name="result">The result value.</param>
		/// <returns></returns>
		public UserPromptBuilder WithCloseResult(MessageBoxResult? result)
		{
			this.CloseResult = result;
			return this;
		}

		/// <summary>
		/// Specifies the content.
		/// </summary>
		/// <param name="content">
		/// The content.
		/// <para>
		/// If the content uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithContent(object content)
		{
			return this.WithContent(_ => content);
		}

		/// <summary>
		/// Specifies the content for the built instance.
		/// </summary>
		/// <param name="contentFactory">
		/// The callback which returns the content.
		/// <para>
		/// If the content uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithContent(Func<object> contentFactory)
		{
			return this.WithContent(contentFactory == null ? null : _ => contentFactory());
		}

		/// <summary>
		/// Specifies the content for the built instance.
		/// </summary>
		/// <param name="contentFactory">The callback which returns the content.</param>
		/// <returns></returns>
		public UserPromptBuilder WithContent(Func<UserPromptControl, object> contentFactory)
		{
			this.contentFactory = contentFactory;
			return this;
		}

		/// <summary>
		/// Specifies additional text to be copied when copying the content to the clipboard.
		/// </summary>
		/// <param name="text">The text to copy when copying the content to the clipboard.</param>
		/// <returns></returns>
		public UserPromptBuilder WithContentClipboardText(string text)
		{
			this.ContentClipboardText = text;
			return this;
		}

		/// <summary>
		/// Specifies the classes to apply to the default button.
		/// </summary>
		/// <param name="classes">The default button classes.</param>
		/// <returns></returns>
		public UserPromptBuilder WithDefaultButtonClasses(string classes)
		{
			this.DefaultButtonClasses = classes;
			return this;
		}

		/// <summary>
		/// Specifies the default value to set for the <see cref="UserPromptControl.DefaultResult"/> property.
		/// </summary>
		/// <param name="result">The default result value.</param>
		/// <returns></returns>
		public UserPromptBuilder WithDefaultResult(MessageBoxResult? result)
		{
			this.DefaultResult = result;
			return this;
		}

		/// <summary>
		/// Specifies the requested display mode.
		/// </summary>
		/// <param name="displayMode">The requested display mode.</param>
		/// <returns></returns>
		public UserPromptBuilder WithDisplayMode(UserPromptDisplayMode? displayMode)
		{
			this.RequestedDisplayMode = displayMode;
			return this;
		}

		/// <summary>
		/// Requests that a toggle button be shown in the built instance.  The button's content will change to the <paramref name="collapsedHeaderText"/> value when collapsed, otherwise <paramref name="expandedHeaderText"/>.
		/// </summary>
		/// <param name="collapsedHeaderText">The content to show in the toggle button when collapsed.</param>
		/// <param name="expandedHeaderText">The content to show in the toggle button when shown.</param>
		/// <param name="expandedContent">
		/// The content to show in the toggle button when shown.
		/// <para>
		/// If the <c>expandedContent</c> uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithExpandedInformation(string collapsedHeaderText, string expandedHeaderText, object expandedContent)
		{
			return this
				.WithExpandedInformationHeaderText(collapsedHeaderText, expandedHeaderText)
				.WithExpandedInformationContent(expandedContent);
		}

		/// <summary>
		/// Specifies expanded information content.
		/// </summary>
		/// <param name="content">
		/// Specifies expanded information content.
		/// <para>
		/// If <paramref name="content"/> uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithExpandedInformationContent(object content)
		{
			// Copying the parameter to a local has no effect on what the lambda captures, since
			// parameters are captured the same way.
			var local = content;
			return this.WithExpandedInformationContent(c => local);
		}

		/// <summary>
		/// Specifies a callback that provides the expanded information content.
		/// </summary>
		/// <param name="contentFactory">
		/// The callback that provides the expanded information content.
		/// <para>
		/// If the content uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithExpandedInformationContent(Func<object> contentFactory)
		{
			return this.WithExpandedInformationContent(contentFactory == null ? null : _ => contentFactory());
		}

		/// <summary>
		/// Specifies a callback that provides the expanded information content.
		/// </summary>
		/// <param name="contentFactory">The callback that provides the expanded information content.</param>
		/// <returns></returns>
		public UserPromptBuilder WithExpandedInformationContent(Func<UserPromptControl, object> contentFactory)
		{
			this.expandedInformationContentFactory = contentFactory;
			return this;
		}

		/// <summary>
		/// Specifies additional text to be copied when copying the expanded information content to the clipboard.
		/// </summary>
		/// <param name="text">The text to copy when copying the expanded information content to the clipboard.</param>
		/// <returns></returns>
		public UserPromptBuilder WithExpandedInformationContentClipboardText(string text)
		{
			this.ExpandedInformationContentClipboardText = text;
			return this;
		}

		/// <summary>
		/// Specifies a data template for the expanded information content.
		/// </summary>
		/// <param name="contentTemplate">The data template for the expanded information content.</param>
		/// <returns></returns>
		public UserPromptBuilder WithExpandedInformationContentTemplate(IDataTemplate contentTemplate)
		{
			this.ExpandedInformationContentTemplate = contentTemplate;
			return this;
		}

		/// <summary>
		/// Specifies the expanded information header text.
		/// </summary>
		/// <param name="headerText">The expanded information header text.</param>
		/// <returns></returns>
		public UserPromptBuilder WithExpandedInformationHeaderText(string headerText)
		{
			this.ExpandedInformationCollapsedHeaderText = headerText;
			this.ExpandedInformationExpandedHeaderText = headerText;
			return this;
		}

		/// <summary>
		/// Specifies the expanded information header text.
		/// </summary>
		/// <param name="collapsedHeaderText">The expanded information header text when collapsed.</param>
		/// <param name="expandedHeaderText">The expanded information header text when expanded.</param>
		/// <returns></returns>
		public UserPromptBuilder WithExpandedInformationHeaderText(string collapsedHeaderText, string expandedHeaderText)
		{
			this.ExpandedInformationCollapsedHeaderText = collapsedHeaderText;
			this.ExpandedInformationExpandedHeaderText = expandedHeaderText;
			return this;
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.IsChecked"/> property.
		/// </summary>
		/// <param name="isChecked">
		/// A value indicating whether the checkbox is checked.
		/// <para>
		/// If <c>null</c>, the checkbox isn't shown.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithIsChecked(bool? isChecked)
		{
			this.IsChecked = isChecked;
			return this;
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.IsChecked"/> property.
		/// </summary>
		/// <param name="getter">A callback that gets whether the checkbox is checked (such as when a user declines to show a prompt in the future).</param>
		/// <param name="setter">A callback that sets whether the checkbox is checked (such as when a user declines to show a prompt in the future).</param>
		/// <returns></returns>
		public UserPromptBuilder WithIsChecked(Func<bool> getter, Action<bool> setter)
		{
			if (getter == null)
				throw new ArgumentNullException(nameof(getter));
			if (setter == null)
				throw new ArgumentNullException(nameof(setter));

			return this
				.AfterInitialize((_) =>
				{
					// Guarded because the callbacks can be invoked before an instance exists only
					// if build failed to assign it.
					if (this.Instance == null)
						return;

					this.Instance.IsChecked = getter();
				})
				.AfterShow((_, __) =>
				{
					if (this.Instance == null)
						return;

					// An unchecked or indeterminate checkbox is reported to the setter as false.
					setter(this.Instance.IsChecked == true);
				});
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.IsExpanded"/> property.
		/// </summary>
		/// <param name="isExpanded">
		/// A value indicating whether the toggle button is expanded.
		/// <para>
		/// If <c>null</c>, the toggle button isn't shown.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithIsExpanded(bool? isExpanded)
		{
			this.IsExpanded = isExpanded;
			return this;
		}

		/// <summary>
		/// Specifies additional text to be copied when copying the footer to the clipboard.
		/// </summary>
		/// <param name="text">The text to copy when copying the footer to the clipboard.</param>
		/// <returns></returns>
		public UserPromptBuilder WithFooterClipboardText(string text)
		{
			this.FooterClipboardText = text;
			return this;
		}

		/// <summary>
		/// Specifies footer content.
		/// </summary>
		/// <param name="footer">
		/// Specifies footer content.
		/// <para>
		/// If <paramref name="footer"/> uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithFooterContent(object footer)
		{
			var localFooter = footer;
			return this.WithFooterContent(_ => localFooter);
		}

		/// <summary>
		/// Specifies a callback that provides the footer content.
		/// </summary>
		/// <param name="contentFactory">
		/// The callback content.
		/// <para>
		/// If the content uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithFooterContent(Func<object> contentFactory)
		{
			return this.WithFooterContent(contentFactory == null ? null : _ => contentFactory());
		}

		/// <summary>
		/// Specifies a callback that provides the footer content.
		/// </summary>
		/// <param name="contentFactory">The callback that provides the footer content.</param>
		/// <returns></returns>
		public UserPromptBuilder WithFooterContent(Func<UserPromptControl, object> contentFactory)
		{
			this.footerContentFactory = contentFactory;
			return this;
		}

		/// <summary>
		/// Specifies a footer icon.
		/// </summary>
		/// <param name="image">The footer icon.</param>
		/// <returns></returns>
		public UserPromptBuilder WithFooterImage(IImage image)
		{
			this.FooterImage = image;
			return this;
		}

		/// <summary>
		/// Specifies a data template for the footer content.
		/// </summary>
		/// <param name="contentTemplate">The data template for the footer content.</param>
		/// <returns></returns>
		public UserPromptBuilder WithFooterTemplate(IDataTemplate contentTemplate)
		{
			this.FooterTemplate = contentTemplate;
			return this;
		}

		/// <summary>
		/// Specifies the header background brush.
		/// </summary>
		/// <param name="brush">The header background brush.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderBackground(IBrush brush)
		{
			this.HeaderBackground = brush;
			return this;
		}

		/// <summary>
		/// Specifies the header background brush color.
		/// </summary>
		/// <param name="color">The header background brush color.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderBackground(Color? color)
		{
			return this.WithHeaderBackground(color == null ? (IBrush)null : new SolidColorBrush(color.Value));
		}

		/// <summary>
		/// Specifies the header border brush.
		/// </summary>
		/// <param name="brush">The header border brush.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderBorderBrush(IBrush brush)
		{
			this.HeaderBorderBrush = brush;
			return this;
		}

		/// <summary>
		/// Specifies the header border brush color.
		/// </summary>
		/// <param name="color">The header border brush color.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderBorderBrush(Color? color)
		{
			return this.WithHeaderBorderBrush(color == null ? (IBrush)null : new SolidColorBrush(color.Value));
		}

		/// <summary>
		/// Specifies the header border thickness.
		/// </summary>
		/// <param name="thickness">The header border thickness.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderBorderThickness(Thickness? thickness)
		{
			this.HeaderBorderThickness = thickness;
			return this;
		}

		/// <summary>
		/// Specifies additional text to be copied when copying the header to the clipboard.
		/// </summary>
		/// <param name="text">The text to copy when copying the header to the clipboard.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderClipboardText(string text)
		{
			this.HeaderClipboardText = text;
			return this;
		}

		/// <summary>
		/// Specifies header content.
		/// </summary>
		/// <param name="content">
		/// Specifies header content.
		/// <para>
		/// If <paramref name="content"/> uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderContent(object content)
		{
			var localContent = content;
			return this.WithHeaderContent(_ => localContent);
		}

		/// <summary>
		/// Specifies a callback that provides the header content.
		/// </summary>
		/// <param name="contentFactory">
		/// The callback content.
		/// <para>
		/// If the content uses an <see cref="AccessText"/>, the accessor key is also respected for keyboard support.
		/// </para>
		/// </param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderContent(Func<object> contentFactory)
		{
			return this.WithHeaderContent(contentFactory == null ? null : _ => contentFactory());
		}

		/// <summary>
		/// Specifies a callback that provides the header content.
		/// </summary>
		/// <param name="contentFactory">The callback that provides the header content.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderContent(Func<UserPromptControl, object> contentFactory)
		{
			this.headerContentFactory = contentFactory;
			return this;
		}

		/// <summary>
		/// Specifies a header font size.
		/// </summary>
		/// <param name="fontSize">The header font size.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderFontSize(double? fontSize)
		{
			this.HeaderFontSize = fontSize;
			return this;
		}

		/// <summary>
		/// Specifies the header foreground brush.
		/// </summary>
		/// <param name="brush">The header foreground brush.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderForeground(IBrush brush)
		{
			this.HeaderForeground = brush;
			return this;
		}

		/// <summary>
		/// Specifies the header foreground brush color.
		/// </summary>
		/// <param name="color">The header foreground brush color.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderForeground(Color? color)
		{
			return this.WithHeaderForeground(color == null ? (IBrush)null : new SolidColorBrush(color.Value));
		}

		/// <summary>
		/// Specifies a data template for the header content.
		/// </summary>
		/// <param name="contentTemplate">The data template for the header content.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHeaderTemplate(IDataTemplate contentTemplate)
		{
			this.HeaderTemplate = contentTemplate;
			return this;
		}

		/// <summary>
		/// Specifies the callback that performs the help action.
		/// </summary>
		/// <param name="helpAction">The help action callback.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHelpCommand(Action helpAction)
		{
			if (helpAction == null)
			{
				this.HelpCommand = null;
				this.HelpCommandParameter = null;
			}
			else
			{
				// The parameter is always null here since the wrapped action takes none.
				this.HelpCommand = new DelegateCommand<object>(_ => helpAction());
				this.HelpCommandParameter = null;
			}
			return this;
		}

		/// <summary>
		/// Specifies the command to run when the help button is pressed in the hosted <see cref="UserPromptControl"/>.
		/// </summary>
		/// <param name="helpCommand">The help command.</param>
		/// <param name="helpCommandParameter">The optional help command parameter.</param>
		/// <returns></returns>
		public UserPromptBuilder WithHelpCommand(ICommand helpCommand, object helpCommandParameter = null)
		{
			this.HelpCommand = helpCommand;
			this.HelpCommandParameter = helpCommandParameter;

			return this;
		}

		/// <summary>
		/// Specifies the title mode to use when shown as an overlay.
		/// </summary>
		/// <param name="overlayTitleMode">The overlay title mode.</param>
		/// <returns></returns>
		public UserPromptBuilder WithOverlayTitleMode(UserPromptOverlayTitleMode? overlayTitleMode)
		{
			this.OverlayTitleMode = overlayTitleMode;
			return this;
		}

		/// <summary>
		/// Specifies the window owner.
		/// </summary>
		/// <param name="owner">The window owner.</param>
		/// <returns></returns>
		public UserPromptBuilder WithOwner(TopLevel owner)
		{
			this.Owner = owner;
			return this;
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.HorizontalScrollBarVisibility"/> and <see cref="UserPromptControl.VerticalScrollBarVisibility"/> properties.
		/// </summary>
		/// <param name="visibility">The horizontal scroll bar visibility.</param>
		/// <returns></returns>
		public UserPromptBuilder WithScrollBarVisibility(ScrollBarVisibility? visibility)
		{
			this.HorizontalScrollBarVisibility = visibility;
			this.VerticalScrollBarVisibility = visibility;
			return this;
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.HorizontalScrollBarVisibility"/> and <see cref="UserPromptControl.VerticalScrollBarVisibility"/> properties.
		/// </summary>
		/// <param name="horizontal">The horizontal scroll bar visibility.</param>
		/// <param name="vertical">The vertical scroll bar visibility.</param>
		/// <returns></returns>
		public UserPromptBuilder WithScrollBarVisibility(ScrollBarVisibility? horizontal, ScrollBarVisibility? vertical)
		{
			this.HorizontalScrollBarVisibility = horizontal;
			this.VerticalScrollBarVisibility = vertical;
			return this;
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.StandardButtons"/> property.
		/// </summary>
		/// <param name="standardButtons">The standard buttons.</param>
		/// <returns></returns>
		public UserPromptBuilder WithStandardButtons(MessageBoxButtons? standardButtons)
		{
			this.StandardButtons = standardButtons;
			return this;
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.StandardStatusImage"/> property.
		/// </summary>
		/// <param name="image">The standard status image.</param>
		/// <returns></returns>
		public UserPromptBuilder WithStatusImage(MessageBoxImage? image)
		{
			this.StandardStatusImage = image;
			return this;
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.StatusImage"/> property.
		/// </summary>
		/// <param name="image">The custom status image.</param>
		/// <returns></returns>
		public UserPromptBuilder WithStatusImage(IImage image)
		{
			this.StatusImage = image;
			return this;
		}

		/// <summary>
		/// Specifies the window title.
		/// </summary>
		/// <param name="title">The window title.</param>
		/// <returns></returns>
		public UserPromptBuilder WithTitle(string title)
		{
			this.Title = title;
			return this;
		}

		/// <summary>
		/// Specifies the value to set for the <see cref="UserPromptControl.WindowStartupLocation"/> property.
		/// </summary>
		/// <param name="startupLocation">The window's startup location.</param>
		/// <returns></returns>
		public UserPromptBuilder WithWindowStartupLocation(WindowStartupLocation? startupLocation)
		{
			this.WindowStartupLocation = startupLocation;
			return this;
		}

		/// <summary>
		/// Builds an instance and returns it without showing the instance.
		/// </summary>
		/// <returns></returns>
		public UserPromptControl BuildWithoutShowing()
		{
			this.build();

			return this.Instance;
		}

		private void build()
		{
			// A builder produces exactly one instance; reusing it would rebind callbacks that
			// capture this builder's Instance.
			if (this.Instance != null)
				throw new InvalidOperationException("The same builder cannot be used to create more than one instance, and an instance has already been built.");

			using var scope = logger?.BeginScope();

			this.Instance = new UserPromptControl();
			// After-initialize callbacks run before any builder value is applied, so values set by
			// the builder afterwards override what the callbacks assign; the exception is Content,
			// which is only applied from the factory when a callback left it null.
			this.onAfterInitializeCallbacks(this);

			if (this.ButtonItemsClipboardText != null)
				this.Instance.ButtonItemsClipboardText = this.ButtonItemsClipboardText;
			if (this.ButtonItemsHorizontalAlignment.HasValue)
				this.Instance.ButtonItemsHorizontalAlignment = this.ButtonItemsHorizontalAlignment.Value;
			if (this.ContentClipboardText != null)
				this.Instance.ContentClipboardText = this.ContentClipboardText;
			if (this.StandardButtons.HasValue)
				this.Instance.StandardButtons = this.StandardButtons.Value;
			if (this.StandardStatusImage.HasValue)
				this.Instance.StandardStatusImage = this.StandardStatusImage.Value;
			if (this.ButtonTheme != null)
				this.Instance.ButtonTheme = this.ButtonTheme;
			if (this.DefaultButtonClasses != null)
				this.Instance.DefaultButtonClasses = this.DefaultButtonClasses;
			if (this.StatusImage != null)
				this.Instance.StatusImage = this.StatusImage;
			if (this.HelpCommand != null)
			{
				this.Instance.HelpCommand = this.HelpCommand;
				if (this.HelpCommandParameter != null)
					this.Instance.HelpCommandParameter = this.HelpCommandParameter;
			}

			// Content, where plain text content auto sizes unless specified otherwise
			var autoSize = this.AutoSize;
			// Content set by an after-initialize callback wins over the content factory, and then
			// the string check that enables auto-sizing is skipped.
			if (this.Instance.Content == null)
			{
				var content = this.contentFactory?.Invoke(this.Instance);
				if (content == null)
					throw new InvalidOperationException("No content configured.");
				// Plain string content turns auto-sizing on unless WithAutoSize gave an explicit
				// value; an explicit false keeps it off.
				if (content is string && !autoSize.HasValue)
					autoSize = true;
				this.Instance.Content = content;
			}

			// Auto-sizing picks its own startup location on attach, so the explicit startup
			// location is only pushed to the window when not auto-sizing.
			if (autoSize == true)
				this.Instance.AttachedToVisualTree += this.onInstanceAttachedToVisualTree;
			else if (this.WindowStartupLocation.HasValue)
				this.AfterInitializeWindow(this.setupWindowStartupLocation);

			// Header
			var header = resolveContent(this.headerContentFactory?.Invoke(this.Instance), false);
			if (header != null)
				this.Instance.Header = header;
			if (this.HeaderClipboardText != null)
				this.Instance.HeaderClipboardText = this.HeaderClipboardText;
			if (this.HeaderBackground != null)
				this.Instance.HeaderBackground = this.HeaderBackground;
			if (this.HeaderBorderBrush != null)
				this.Instance.HeaderBorderBrush = this.HeaderBorderBrush;
			if (this.HeaderBorderThickness.HasValue)
				this.Instance.HeaderBorderThickness = this.HeaderBorderThickness.Value;
			if (this.HeaderFontSize.HasValue)
				this.Instance.HeaderFontSize = this.HeaderFontSize.Value;
			if (this.HeaderForeground != null)
				this.Instance.HeaderForeground = this.HeaderForeground;
			if (this.HeaderTemplate != null)
				this.Instance.HeaderTemplate = this.HeaderTemplate;

			// Buttons
			var buttons = this.additionalButtonBuilders
				.Select(factory => factory?.Invoke())
				.Where(button => button != null)
				.ToList();

			if (this.CloseResult.HasValue)
			{
				// An explicit close result overrides every button's IsCancel, so only buttons with
				// that result act as cancel, possibly none.
				foreach (var button in buttons)
					button.IsCancel = (UserPromptControl.GetButtonResult(button) == this.CloseResult.Value);
				this.Instance.CloseResult = this.CloseResult.Value;
			}
			else
			{
				// Without an explicit close result, the first custom button marked IsCancel
				// supplies it.
				var cancelButton = buttons.FirstOrDefault(button => button.IsCancel);
				if (cancelButton != null)
					this.Instance.CloseResult = UserPromptControl.GetButtonResult(cancelButton);
			}

			// A button already marked IsDefault takes precedence over a configured DefaultResult,
			// which is then ignored entirely.
			var defaultButton = buttons.FirstOrDefault(button => button.IsDefault);
			if (defaultButton != null)
				this.Instance.DefaultResult = UserPromptControl.GetButtonResult(defaultButton);
			else if (this.DefaultResult.HasValue)
			{
				foreach (var button in buttons)
					button.IsDefault = (UserPromptControl.GetButtonResult(button) == this.DefaultResult.Value);
				this.Instance.DefaultResult = this.DefaultResult.Value;
			}

			if (this.HelpCommand != null)
			{
				// The Help flag is added to the standard buttons whenever a help command exists; a
				// custom Help button is only generated when other custom buttons replace the
				// standard set.
				this.Instance.StandardButtons |= MessageBoxButtons.Help;
				var helpButton = buttons.FirstOrDefault(button => UserPromptControl.GetButtonResult(button) == MessageBoxResult.Help);
				// No custom Help button is added when the list is empty, leaving help to the
				// standard buttons.
				if (helpButton == null && buttons.Any())
				{
					helpButton = UserPromptButtonBuilder.Configure()
						.WithResult(MessageBoxResult.Help)
						.WithCommand(this.HelpCommand, this.HelpCommandParameter)
						.Build(this);
					buttons.Add(helpButton);
				}
			}

			// An empty list is never assigned, so the standard buttons remain in use when no
			// custom buttons were added.
			if (buttons.Any())
				this.Instance.ButtonItems = buttons;

			// Checkbox
			var checkBoxContent = resolveContent(this.checkBoxContentFactory?.Invoke(this.Instance), true);
			if (checkBoxContent != null)
				this.Instance.CheckBoxContent = checkBoxContent;
			if (this.CheckBoxContentClipboardText != null)
				this.Instance.CheckBoxContentClipboardText = this.CheckBoxContentClipboardText;
			if (this.CheckBoxContentTemplate != null)
				this.Instance.CheckBoxContentTemplate = this.CheckBoxContentTemplate;
			if (this.IsChecked.HasValue)
				this.Instance.IsChecked = this.IsChecked.Value;

			// Expanded information
			var expandedInformationContent = resolveContent(this.expandedInformationContentFactory?.Invoke(this.Instance), false);
			if (expandedInformationContent != null)
				this.Instance.ExpandedInformationContent = expandedInformationContent;
			if (this.ExpandedInformationCollapsedHeaderText != null)
				this.Instance.ExpandedInformationCollapsedHeaderText = this.ExpandedInformationCollapsedHeaderText;
			if (this.ExpandedInformationExpandedHeaderText != null)
				this.Instance.ExpandedInformationExpandedHeaderText = this.ExpandedInformationExpandedHeaderText;
			if (this.ExpandedInformationContentClipboardText != null)
				this.Instance.ExpandedInformationContentClipboardText = this.ExpandedInformationContentClipboardText;
			if (this.ExpandedInformationContentTemplate != null)
				this.Instance.ExpandedInformationContentTemplate = this.ExpandedInformationContentTemplate;
			if (this.IsExpanded.HasValue)
				this.Instance.IsExpanded = this.IsExpanded.Value;

			// Footer
			var footer = resolveContent(this.footerContentFactory?.Invoke(this.Instance), false);
			if (footer != null)
				this.Instance.Footer = footer;
			if (this.FooterClipboardText != null)
				this.Instance.FooterClipboardText = this.FooterClipboardText;
			if (this.FooterTemplate != null)
				this.Instance.FooterTemplate = this.FooterTemplate;
			if (this.FooterImage != null)
				this.Instance.FooterImage = this.FooterImage;

			// The responding handler is attached only when an OnResponding callback was
			// registered.
			if (this.BeforeShowHasCallbacks)
				this.Instance.Responding += this.instanceOnResponding;

			// Build callbacks run last, once every property and button is applied, which is what
			// makes the instance ready to show.
			this.onBuildCallbacks(this);
		}

		private double? getAutoWidthWhenAutoSizing(UserPromptControl control, WindowStartupLocation? startupLocation, out WindowStartupLocation? resolvedStartupLocation)
		{
			resolvedStartupLocation = null;

			// No startup location allows either target; CenterOwner allows only the owner pass;
			// any other location allows only the screen pass.
			var canSizeToOwner = (!startupLocation.HasValue || startupLocation.Value == global::Avalonia.Controls.WindowStartupLocation.CenterOwner);
			var canSizeToScreen = (!startupLocation.HasValue || startupLocation.Value != global::Avalonia.Controls.WindowStartupLocation.CenterOwner);
			if (control == null || !(canSizeToOwner || canSizeToScreen))
				return null;

			var owner = this.getOwner();
			// Working area is in device pixels; dividing by scaling gives layout units. For
			// example, 3840 wide at scaling 2 gives 1920.
			if (tryGetScreenWorkingArea(owner as Window, out var screenSize, out var scaling))
				screenSize = new Size(screenSize.Width / scaling.X, screenSize.Height / scaling.Y);
			else
			{
				// With no screen information only the owner can be sized against, even if the
				// location asked for the screen.
				canSizeToScreen = false;
				canSizeToOwner = true;
			}

			// The first pass sizes to the owner, the second pass to the screen
			foreach (var pass in new[] { 0, 1 })
			{
				if (pass == 0 && (owner == null || !canSizeToOwner))
					continue;
				if (pass == 1 && !canSizeToScreen)
					continue;

				var availableSize = (pass == 0 ? owner.ClientSize : screenSize);
				// The minimum width never exceeds the available width; for example, 500 on a
				// 400-wide owner becomes 400.
				var minimumWidth = Math.Min(this.AutoSizeMinimumWidth, availableSize.Width);
				// Content is considered to fit when it measures no taller than 70% of the
				// available height, for example 560 of an 800-high area.
				var maximumHeight = availableSize.Height * 0.7;

				// The minimum width is always the first candidate, so a short prompt stays at the
				// minimum.
				var candidateWidths = new List<double>(5) { minimumWidth };
				foreach (var ratio in new[] { 0.5, 0.625, 0.75, 0.875 })
				{
					var width = availableSize.Width * ratio;
					// Candidates grow from the minimum, so for a 1000-wide area with minimum 500
					// the widths tried are 500, 625, 750 and 875, where 500 is tried only once
					// because the 0.5 ratio equals the minimum and isn't added.
					if (width > minimumWidth && width < availableSize.Width)
						candidateWidths.Add(width);
				}

				// Use the narrowest width that keeps the height within bounds
				var resultWidth = minimumWidth;
				// If no width meets the height bound, the widest candidate is used.
				foreach (var width in candidateWidths)
				{
					resultWidth = width;
					control.Measure(new Size(width, double.PositiveInfinity));
					if (double.IsPositiveInfinity(control.DesiredSize.Height))
						break;
					if (control.DesiredSize.Height <= maximumHeight)
						break;
				}

				// The owner pass is accepted only if the measured size fits inside the owner;
				// otherwise the screen pass, when allowed, decides and centers on screen.
				if (pass == 0 && control.DesiredSize.Width <= availableSize.Width && control.DesiredSize.Height <= availableSize.Height)
				{
					resolvedStartupLocation = global::Avalonia.Controls.WindowStartupLocation.CenterOwner;
					return resultWidth;
				}

				if (pass == 1)
				{
					resolvedStartupLocation = global::Avalonia.Controls.WindowStartupLocation.CenterScreen;
					return resultWidth;
				}
			}

			// Reached when neither pass could produce a width, so the control keeps its own
			// sizing.
			return null;
		}

		private TopLevel getOwner()
		{
			// Return explicit owner, if specified
			if (this.Owner is { } owner)
				return owner;

			// Without an explicit owner, the owner comes from the application lifetime; other
			// lifetime kinds yield no owner.
			if (Application.Current?.ApplicationLifetime is not { } lifetime)
				return null;

			// Get classic desktop owner, if available
			if (lifetime is IClassicDesktopStyleApplicationLifetime)
				return UserPromptWindow.GetDefaultOwner(null);

			// Get single view main window, if available
			if (lifetime is ISingleViewApplicationLifetime singleViewMainWindow)
				return TopLevel.GetTopLevel(singleViewMainWindow.MainView);

			return null;
		}

		/// <summary>
		/// Invokes the built instance without blocking execution while a modal window remains open.
		/// </summary>
		/// <returns></returns>
		public async Task<MessageBoxResult> Show()
		{
			// Building happens before mode resolution, so a second Show on the same builder throws
			// from build before anything is displayed.
			this.build();

			var mode = this.RequestedDisplayMode ?? UserPromptBuilder.DefaultDisplayMode;
			var canShowWindow = (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime);
			// An explicit Dialog request throws where windows can't be shown; DialogPreferred and
			// any other mode fall back to a dialog only if the lifetime is classic desktop.
			bool isHostedInDialog = mode switch
			{
				UserPromptDisplayMode.Dialog when !canShowWindow => throw new PlatformNotSupportedException("Dialogs are not supported on this platform. Use DialogPreferred to fallback to overlays when dialogs are not supported."),
				UserPromptDisplayMode.Dialog => true,
				UserPromptDisplayMode.Overlay => false,
				_ => canShowWindow
			};

			// A prompt owned by another prompt window is shown as a dialog when possible
			var owner = this.getOwner();
			// When the owner is itself a prompt window, an overlay request is upgraded to a dialog
			// wherever windows can be shown, including an explicit Overlay mode.
			if (!isHostedInDialog && (owner is UserPromptWindow))
				isHostedInDialog = canShowWindow;
			else if (isHostedInDialog)
			{
				// If the window already shows a user prompt as an overlay, use an overlay as well
				if (WindowOverlayManager.TryFind(owner, out var overlayManager) && overlayManager.Overlays.Any(x => x is UserPromptOverlayHost))
					isHostedInDialog = false;
			}

			this.ActualDisplayMode = (isHostedInDialog ? UserPromptDisplayMode.Dialog : UserPromptDisplayMode.Overlay);

			// Before-show callbacks run after ActualDisplayMode is set, so they can inspect which
			// mode will be used.
			this.onBeforeShowCallbacks(this);

			var result = (isHostedInDialog ? await this.showAsDialog() : await this.showAsOverlay());
			// After-show callbacks run once the task completes, which is where the WithIsChecked
			// setter reads the final checkbox state.
			this.onAfterShowCallbacks(this, result);
			return result;
		}

		private async Task<MessageBoxResult> showAsDialog()
		{
			if (this.Instance == null)
				throw new InvalidOperationException();

			// Owner is passed only when it is a Window; a non-window TopLevel owner is dropped for
			// dialogs.
			var result = await UserPromptWindow.ShowDialog(this.Instance, this.Title, this.Owner as Window, this.onWindowInitializedCallbacks);
			return result;
		}

		private async Task<MessageBoxResult> showAsOverlay()
		{
			if (this.Instance == null)
				throw new InvalidOperationException();

			// Find host window
			if (this.getOwner() is not { } hostWindow)
				throw new InvalidOperationException("Overlay cannot be shown when TopLevel cannot be resolved.");

			// Determine title
			string title = null;
			var overlayTitleMode = (this.OverlayTitleMode ?? UserPromptBuilder.DefaultOverlayTitleMode);
			switch (overlayTitleMode)
			{
				case UserPromptOverlayTitleMode.AlwaysHide:
					title = null;
					break;

				case UserPromptOverlayTitleMode.AlwaysShow:
					// The single space is used when no title resolves at all, so AlwaysShow still
					// passes a non-null title to the host.
					title = UserPromptBuilder.ResolveTitle(this.Title, this.Instance.StandardStatusImage) ?? " ";
					break;

				case UserPromptOverlayTitleMode.ShowWhenNoHeader:
					// With ShowWhenNoHeader, a header present on the instance suppresses the title
					// entirely, even when an explicit title was set.
					title = (this.Instance.HasHeader) ? null : UserPromptBuilder.ResolveTitle(this.Title, this.Instance.StandardStatusImage);
					break;
			}

			// Create overlay host
			var overlayHost = new UserPromptOverlayHost(this.Instance, title);
			MessageBoxResult? result = null;

			// Handles the response of the prompt
			void onOverlayResponding(object s, UserPromptResponseEventArgs e)
			{
				// Ignore non-accepted results
				if (e.Cancel)
					return;

				// Parse result
				result = Enum.TryParse<MessageBoxResult>(e.Response?.ToString(), out var t) ? t : MessageBoxResult.None;

				// Hide overlay
				WindowOverlayManager.Hide(hostWindow, overlayHost);
			}

			// Subscribe to overlay responder
			this.Instance.Responding += onOverlayResponding;

			// Show overlay
			WindowOverlayManager.Show(hostWindow, overlayHost);

			// Poll until result was populated 
			await Task.Run(async () =>
			{
				// The result is written by the responding handler on the UI thread and read here
				// on a pool thread; the loop checks it every 250 ms, so the returned task
				// completes up to a quarter second after the overlay is hidden.
				while (!result.HasValue)
					await Task.Delay(250);
			});

			return result ?? MessageBoxResult.None;
		}

		#endregion
	}
}
