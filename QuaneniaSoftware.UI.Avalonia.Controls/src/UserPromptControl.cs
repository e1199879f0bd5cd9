using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using QuaneniaSoftware.Logging;
using QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;
using QuaneniaSoftware.UI.Avalonia.Controls.Primitives;
using QuaneniaSoftware.UI.Avalonia.Input;
using QuaneniaSoftware.UI.Avalonia.Media;
using Avalonia;
using Avalonia.Automation;
using Avalonia.Automation.Peers;
using Avalonia.Controls;
using Avalonia.Controls.Metadata;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Input.Platform;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Styling;
using Avalonia.Threading;

namespace QuaneniaSoftware.UI.Avalonia.Controls;

[PseudoClasses(":checked")]
[PseudoClasses(":expanded")]
[TemplatePart("PART_ButtonItemsControl", typeof(UserPromptButtonItemsControl))]
public class UserPromptControl : HeaderedContentControl {
  private static readonly Logger logger;

  /// <summary>
  /// Identifies the <c>ButtonClipboardText</c> attached property. This field is read-only.
  /// </summary>
  public static readonly AttachedProperty<string> ButtonClipboardTextProperty;

  /// <summary>
  /// Identifies the <see cref="ButtonItemsClipboardText"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<string> ButtonItemsClipboardTextProperty;

  /// <summary>
  /// Identifies the <see cref="ButtonItemsHorizontalAlignment"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<global::Avalonia.Layout.HorizontalAlignment> ButtonItemsHorizontalAlignmentProperty;

  /// <summary>
  /// Identifies the <see cref="ButtonItems"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IEnumerable> ButtonItemsProperty;

  /// <summary>
  /// Identifies the <c>ButtonResult</c> attached property. This field is read-only.
  /// </summary>
  public static readonly AttachedProperty<MessageBoxResult> ButtonResultProperty;

  /// <summary>
  /// Identifies the <see cref="ButtonTheme"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<ControlTheme> ButtonThemeProperty;

  /// <summary>
  /// Identifies the <see cref="CanExpand"/> direct property. This field is read-only.
  /// </summary>
  public static readonly DirectProperty<UserPromptControl, bool> CanExpandProperty;

  /// <summary>
  /// Identifies the <see cref="CheckBoxContentClipboardText"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<string> CheckBoxContentClipboardTextProperty;

  /// <summary>
  /// Identifies the <see cref="CheckBoxContent"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<object> CheckBoxContentProperty;

  /// <summary>
  /// Identifies the <see cref="CheckBoxContentTemplate"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IDataTemplate> CheckBoxContentTemplateProperty;

  /// <summary>
  /// Identifies the <see cref="CloseResult"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<MessageBoxResult?> CloseResultProperty;

  /// <summary>
  /// Identifies the <see cref="ContentClipboardText"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<string> ContentClipboardTextProperty;

  /// <summary>
  /// Identifies the <see cref="ContentMaxHeight"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<double> ContentMaxHeightProperty;

  /// <summary>
  /// Identifies the <see cref="ContentMaxWidth"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<double> ContentMaxWidthProperty;

  /// <summary>
  /// Identifies the <see cref="DefaultButtonClasses"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<string> DefaultButtonClassesProperty;

  /// <summary>
  /// Identifies the <see cref="DefaultResult"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<MessageBoxResult> DefaultResultProperty;

  /// <summary>
  /// Identifies the <see cref="Elevation"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<int> ElevationProperty;

  /// <summary>
  /// Identifies the <see cref="ExpandedInformationCollapsedHeaderText"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<string> ExpandedInformationCollapsedHeaderTextProperty;

  /// <summary>
  /// Identifies the <see cref="ExpandedInformationContentClipboardText"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<string> ExpandedInformationContentClipboardTextProperty;

  /// <summary>
  /// Identifies the <see cref="ExpandedInformationContent"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<object> ExpandedInformationContentProperty;

  /// <summary>
  /// Identifies the <see cref="ExpandedInformationContentTemplate"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IDataTemplate> ExpandedInformationContentTemplateProperty;

  /// <summary>
  /// Identifies the <see cref="ExpandedInformationExpandedHeaderText"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<string> ExpandedInformationExpandedHeaderTextProperty;

  /// <summary>
  /// Identifies the <see cref="FooterClipboardText"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<string> FooterClipboardTextProperty;

  /// <summary>
  /// Identifies the <see cref="FooterImage"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IImage> FooterImageProperty;

  /// <summary>
  /// Identifies the <see cref="Footer"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<object> FooterProperty;

  /// <summary>
  /// Identifies the <see cref="FooterTemplate"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IDataTemplate> FooterTemplateProperty;

  /// <summary>
  /// Identifies the <see cref="HasAlignedHeader"/> direct property. This field is read-only.
  /// </summary>
  public static readonly DirectProperty<UserPromptControl, bool> HasAlignedHeaderProperty;

  /// <summary>
  /// Identifies the <see cref="HasCheckBoxContent"/> direct property. This field is read-only.
  /// </summary>
  public static readonly DirectProperty<UserPromptControl, bool> HasCheckBoxContentProperty;

  /// <summary>
  /// Identifies the <see cref="HasExpandedInformationContent"/> direct property. This field is read-only.
  /// </summary>
  public static readonly DirectProperty<UserPromptControl, bool> HasExpandedInformationContentProperty;

  /// <summary>
  /// Identifies the <see cref="HasFooterImage"/> direct property. This field is read-only.
  /// </summary>
  public static readonly DirectProperty<UserPromptControl, bool> HasFooterImageProperty;

  /// <summary>
  /// Identifies the <see cref="HasFooter"/> direct property. This field is read-only.
  /// </summary>
  public static readonly DirectProperty<UserPromptControl, bool> HasFooterProperty;

  /// <summary>
  /// Identifies the <see cref="HasHeader"/> direct property. This field is read-only.
  /// </summary>
  public static readonly DirectProperty<UserPromptControl, bool> HasHeaderProperty;

  /// <summary>
  /// Identifies the <see cref="HasStatusImage"/> direct property. This field is read-only.
  /// </summary>
  public static readonly DirectProperty<UserPromptControl, bool> HasStatusImageProperty;

  /// <summary>
  /// Identifies the <see cref="HeaderBackground"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IBrush> HeaderBackgroundProperty;

  /// <summary>
  /// Identifies the <see cref="HeaderBorderBrush"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IBrush> HeaderBorderBrushProperty;

  /// <summary>
  /// Identifies the <see cref="HeaderBorderThickness"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<Thickness> HeaderBorderThicknessProperty;

  /// <summary>
  /// Identifies the <see cref="HeaderClipboardText"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<string> HeaderClipboardTextProperty;

  /// <summary>
  /// Identifies the <see cref="HeaderFontSize"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<double> HeaderFontSizeProperty;

  /// <summary>
  /// Identifies the <see cref="HeaderForeground"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IBrush> HeaderForegroundProperty;

  /// <summary>
  /// Identifies the <see cref="HelpCommandParameter"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<object> HelpCommandParameterProperty;

  /// <summary>
  /// Identifies the <see cref="HelpCommand"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<ICommand> HelpCommandProperty;

  /// <summary>
  /// Identifies the <see cref="HorizontalScrollBarVisibility"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<ScrollBarVisibility> HorizontalScrollBarVisibilityProperty;

  /// <summary>
  /// Identifies the <see cref="IsAnimationEnabled"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<bool> IsAnimationEnabledProperty;

  /// <summary>
  /// Identifies the <see cref="IsChecked"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<bool> IsCheckedProperty;

  /// <summary>
  /// Identifies the <see cref="IsExpanded"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<bool> IsExpandedProperty;

  /// <summary>
  /// Identifies the <see cref="IsShadowEnabled"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<bool> IsShadowEnabledProperty;

  /// <summary>
  /// Identifies the <see cref="Result"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<object> ResultProperty;

  /// <summary>
  /// Identifies the <see cref="ShadowColor"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<Color> ShadowColorProperty;

  /// <summary>
  /// Identifies the <see cref="ShadowOpacity"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<double> ShadowOpacityProperty;

  /// <summary>
  /// Identifies the <see cref="StandardButtons"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<MessageBoxButtons> StandardButtonsProperty;

  /// <summary>
  /// Identifies the <see cref="StandardStatusImage"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<MessageBoxImage> StandardStatusImageProperty;

  /// <summary>
  /// Identifies the <see cref="StatusImage"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IImage> StatusImageProperty;

  /// <summary>
  /// Identifies the <see cref="TrayBackground"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IBrush> TrayBackgroundProperty;

  /// <summary>
  /// Identifies the <see cref="TrayForeground"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<IBrush> TrayForegroundProperty;

  /// <summary>
  /// Identifies the <see cref="VerticalScrollBarVisibility"/> styled property. This field is read-only.
  /// </summary>
  public static readonly StyledProperty<ScrollBarVisibility> VerticalScrollBarVisibilityProperty;

  private bool canExpand;

  private UserPromptButtonItemsControl buttonItemsControl;

  private bool hasAlignedHeader;

  private bool hasCheckBoxContent;

  private bool hasExpandedInformationContent;

  private bool hasFooter;

  private bool hasFooterImage;

  private bool hasHeader;

  private bool hasStatusImage;

  private bool hasReceivedInitialFocus;

  private ICommand setResultCommand;

  /// <summary>
  /// Occurs when a response is about to be set as the <see cref="Result" />.
  /// </summary>
  /// <remarks>
  /// Handlers may replace the response, or cancel it so that the <see cref="Result" /> is left unchanged.
  /// </remarks>
  public event EventHandler<UserPromptResponseEventArgs> Responding;

  /// <summary>
  /// Initializes the <see cref="UserPromptControl" /> class.
  /// </summary>
  static UserPromptControl() {
    CanExpandProperty = AvaloniaProperty.RegisterDirect<UserPromptControl, bool>(nameof(CanExpand), c => c.CanExpand);
    HasAlignedHeaderProperty = AvaloniaProperty.RegisterDirect<UserPromptControl, bool>(nameof(HasAlignedHeader), c => c.HasAlignedHeader);
    HasCheckBoxContentProperty = AvaloniaProperty.RegisterDirect<UserPromptControl, bool>(nameof(HasCheckBoxContent), c => c.HasCheckBoxContent);
    HasExpandedInformationContentProperty = AvaloniaProperty.RegisterDirect<UserPromptControl, bool>(nameof(HasExpandedInformationContent), c => c.HasExpandedInformationContent);
    HasFooterImageProperty = AvaloniaProperty.RegisterDirect<UserPromptControl, bool>(nameof(HasFooterImage), c => c.HasFooterImage);
    HasFooterProperty = AvaloniaProperty.RegisterDirect<UserPromptControl, bool>(nameof(HasFooter), c => c.HasFooter);
    HasHeaderProperty = AvaloniaProperty.RegisterDirect<UserPromptControl, bool>(nameof(HasHeader), c => c.HasHeader);
    HasStatusImageProperty = AvaloniaProperty.RegisterDirect<UserPromptControl, bool>(nameof(HasStatusImage), c => c.HasStatusImage);

    ButtonClipboardTextProperty = AvaloniaProperty.RegisterAttached<UserPromptControl, AvaloniaObject, string>("ButtonClipboardText");
    ButtonItemsClipboardTextProperty = AvaloniaProperty.Register<UserPromptControl, string>(nameof(ButtonItemsClipboardText), coerce: CoerceButtonItemsClipboardTextProperty);
    ButtonItemsHorizontalAlignmentProperty = AvaloniaProperty.Register<UserPromptControl, global::Avalonia.Layout.HorizontalAlignment>(nameof(ButtonItemsHorizontalAlignment));
    ButtonItemsProperty = AvaloniaProperty.Register<UserPromptControl, IEnumerable>(nameof(ButtonItems), coerce: CoerceButtonItemsProperty);
    ButtonResultProperty = AvaloniaProperty.RegisterAttached<UserPromptControl, AvaloniaObject, MessageBoxResult>("ButtonResult");
    ButtonThemeProperty = AvaloniaProperty.Register<UserPromptControl, ControlTheme>(nameof(ButtonTheme));
    CheckBoxContentClipboardTextProperty = AvaloniaProperty.Register<UserPromptControl, string>(nameof(CheckBoxContentClipboardText), coerce: CoerceCheckBoxContentClipboardTextProperty);
    CheckBoxContentProperty = AvaloniaProperty.Register<UserPromptControl, object>(nameof(CheckBoxContent), coerce: CoerceObjectString);
    CheckBoxContentTemplateProperty = AvaloniaProperty.Register<UserPromptControl, IDataTemplate>(nameof(CheckBoxContentTemplate));
    CloseResultProperty = AvaloniaProperty.Register<UserPromptControl, MessageBoxResult?>(nameof(CloseResult), coerce: CoerceCloseResultProperty);
    ContentClipboardTextProperty = AvaloniaProperty.Register<UserPromptControl, string>(nameof(ContentClipboardText), coerce: CoerceContentClipboardTextProperty);
    ContentMaxHeightProperty = AvaloniaProperty.Register<UserPromptControl, double>(nameof(ContentMaxHeight));
    ContentMaxWidthProperty = AvaloniaProperty.Register<UserPromptControl, double>(nameof(ContentMaxWidth));
    DefaultButtonClassesProperty = AvaloniaProperty.Register<UserPromptControl, string>(nameof(DefaultButtonClasses));
    DefaultResultProperty = AvaloniaProperty.Register<UserPromptControl, MessageBoxResult>(nameof(DefaultResult));
    ElevationProperty = AvaloniaProperty.Register<UserPromptControl, int>(nameof(Elevation), defaultValue: 24);
    ExpandedInformationCollapsedHeaderTextProperty = AvaloniaProperty.Register<UserPromptControl, string>(nameof(ExpandedInformationCollapsedHeaderText));
    ExpandedInformationContentClipboardTextProperty = AvaloniaProperty.Register<UserPromptControl, string>(nameof(ExpandedInformationContentClipboardText), coerce: CoerceExpandedInformationContentClipboardTextProperty);
    ExpandedInformationContentProperty = AvaloniaProperty.Register<UserPromptControl, object>(nameof(ExpandedInformationContent), coerce: CoerceObjectString);
    ExpandedInformationContentTemplateProperty = AvaloniaProperty.Register<UserPromptControl, IDataTemplate>(nameof(ExpandedInformationContentTemplate));
    ExpandedInformationExpandedHeaderTextProperty = AvaloniaProperty.Register<UserPromptControl, string>(nameof(ExpandedInformationExpandedHeaderText));
    FooterClipboardTextProperty = AvaloniaProperty.Register<UserPromptControl, string>(nameof(FooterClipboardText), coerce: CoerceFooterClipboardTextProperty);
    FooterImageProperty = AvaloniaProperty.Register<UserPromptControl, IImage>(nameof(FooterImage));
    FooterProperty = AvaloniaProperty.Register<UserPromptControl, object>(nameof(Footer), coerce: CoerceObjectString);
    FooterTemplateProperty = AvaloniaProperty.Register<UserPromptControl, IDataTemplate>(nameof(FooterTemplate));
    HeaderBackgroundProperty = AvaloniaProperty.Register<UserPromptControl, IBrush>(nameof(HeaderBackground));
    HeaderBorderBrushProperty = AvaloniaProperty.Register<UserPromptControl, IBrush>(nameof(HeaderBorderBrush));
    HeaderBorderThicknessProperty = AvaloniaProperty.Register<UserPromptControl, Thickness>(nameof(HeaderBorderThickness));
    HeaderClipboardTextProperty = AvaloniaProperty.Register<UserPromptControl, string>(nameof(HeaderClipboardText), coerce: CoerceHeaderClipboardTextProperty);
    HeaderFontSizeProperty = AvaloniaProperty.Register<UserPromptControl, double>(nameof(HeaderFontSize), 13.0);
    HeaderForegroundProperty = AvaloniaProperty.Register<UserPromptControl, IBrush>(nameof(HeaderForeground));
    HelpCommandParameterProperty = AvaloniaProperty.Register<UserPromptControl, object>(nameof(HelpCommandParameter));
    HelpCommandProperty = AvaloniaProperty.Register<UserPromptControl, ICommand>(nameof(HelpCommand));
    HorizontalScrollBarVisibilityProperty = AvaloniaProperty.Register<UserPromptControl, ScrollBarVisibility>(nameof(HorizontalScrollBarVisibility));
    IsAnimationEnabledProperty = AvaloniaProperty.Register<UserPromptControl, bool>(nameof(IsAnimationEnabled), defaultValue: true);
    IsCheckedProperty = AvaloniaProperty.Register<UserPromptControl, bool>(nameof(IsChecked));
    IsExpandedProperty = AvaloniaProperty.Register<UserPromptControl, bool>(nameof(IsExpanded));
    IsShadowEnabledProperty = AvaloniaProperty.Register<UserPromptControl, bool>(nameof(IsShadowEnabled));
    ResultProperty = AvaloniaProperty.Register<UserPromptControl, object>(nameof(Result), coerce: CoerceResultProperty);
    ShadowColorProperty = AvaloniaProperty.Register<UserPromptControl, Color>(nameof(ShadowColor), defaultValue: Colors.Black);
    ShadowOpacityProperty = AvaloniaProperty.Register<UserPromptControl, double>(nameof(ShadowOpacity), 0.75);
    StandardButtonsProperty = AvaloniaProperty.Register<UserPromptControl, MessageBoxButtons>(nameof(StandardButtons));
    StandardStatusImageProperty = AvaloniaProperty.Register<UserPromptControl, MessageBoxImage>(nameof(StandardStatusImage));
    StatusImageProperty = AvaloniaProperty.Register<UserPromptControl, IImage>(nameof(StatusImage), coerce: CoerceStatusImageProperty);
    TrayBackgroundProperty = AvaloniaProperty.Register<UserPromptControl, IBrush>(nameof(TrayBackground), defaultValue: null);
    TrayForegroundProperty = AvaloniaProperty.Register<UserPromptControl, IBrush>(nameof(TrayForeground), defaultValue: null);
    VerticalScrollBarVisibilityProperty = AvaloniaProperty.Register<UserPromptControl, ScrollBarVisibility>(nameof(VerticalScrollBarVisibility));

    ExpandedInformationCollapsedHeaderTextProperty.Changed.AddClassHandler<UserPromptControl>(Expanded_PropertyChanged);
    ExpandedInformationExpandedHeaderTextProperty.Changed.AddClassHandler<UserPromptControl>(Expanded_PropertyChanged);
    HeaderBackgroundProperty.Changed.AddClassHandler<UserPromptControl>(Header_PropertyChanged);
    HeaderBorderBrushProperty.Changed.AddClassHandler<UserPromptControl>(Header_PropertyChanged);
    HeaderForegroundProperty.Changed.AddClassHandler<UserPromptControl>(Header_PropertyChanged);
    HelpCommandParameterProperty.Changed.AddClassHandler<UserPromptControl>(HelpButton_PropertyChanged);
    HelpCommandProperty.Changed.AddClassHandler<UserPromptControl>(HelpButton_PropertyChanged);
    // DefaultResult and DefaultButtonClasses shape the generated buttons, so a change to either
    // rebuilds them.
    DefaultResultProperty.Changed.AddClassHandler<UserPromptControl>(ButtonItemsControl_CoerceProperties);
    DefaultButtonClassesProperty.Changed.AddClassHandler<UserPromptControl>(ButtonItemsControl_CoerceProperties);
    // Replacing ButtonItems changes which results exist, so the derived CloseResult is recomputed.
    ButtonItemsProperty.Changed.AddClassHandler<UserPromptControl>(UserPromptControl_CoerceProperties);
    CheckBoxContentProperty.Changed.AddClassHandler<UserPromptControl>(CheckBoxContent_PropertyChanged);
    ExpandedInformationContentProperty.Changed.AddClassHandler<UserPromptControl>(ExpandedInformationContent_PropertyChanged);
    FooterImageProperty.Changed.AddClassHandler<UserPromptControl>(FooterImage_PropertyChanged);
    FooterProperty.Changed.AddClassHandler<UserPromptControl>(Footer_PropertyChanged);
    HeaderProperty.Changed.AddClassHandler<UserPromptControl>(HeaderContent_PropertyChanged);
    StandardButtonsProperty.Changed.AddClassHandler<UserPromptControl>(StandardButtons_PropertyChanged);
    StandardStatusImageProperty.Changed.AddClassHandler<UserPromptControl>(StandardStatusImage_PropertyChanged);
    StatusImageProperty.Changed.AddClassHandler<UserPromptControl>(StatusImage_PropertyChanged);
    // The pseudo classes mirror IsChecked and IsExpanded so styles can react to them.
    IsCheckedProperty.Changed.AddClassHandler<UserPromptControl>((obj, e) => obj.PseudoClasses.Set(":checked", e.GetNewValue<bool>()));
    IsExpandedProperty.Changed.AddClassHandler<UserPromptControl>((obj, e) => obj.PseudoClasses.Set(":expanded", e.GetNewValue<bool>()));
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="UserPromptControl" /> class.
  /// </summary>
  public UserPromptControl() {
    QuaneniaSoftware.Properties.Fundamentals.AssemblyInfo.Instance.ValidateLicense(this);

    this.GotFocus += ReceivedFocus;
    // Coercing in the constructor makes the derived defaults exist before any template is applied.
    // For example, StandardButtons with a null ButtonItems already yields a button list.
    SetupCoercion();
  }

  /// <summary>
  /// Gets or sets an enumerable collection of buttons to show below the content.
  /// </summary>
  public IEnumerable ButtonItems {
    get => this.GetValue(ButtonItemsProperty);
    set => this.SetValue(ButtonItemsProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the text to use for copying the buttons to the clipboard.
  /// </summary>
  public string ButtonItemsClipboardText {
    get => this.GetValue(ButtonItemsClipboardTextProperty);
    set => this.SetValue(ButtonItemsClipboardTextProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the horizontal alignment of the items container.
  /// </summary>
  public global::Avalonia.Layout.HorizontalAlignment ButtonItemsHorizontalAlignment {
    get => this.GetValue(ButtonItemsHorizontalAlignmentProperty);
    set => this.SetValue(ButtonItemsHorizontalAlignmentProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the theme to apply to the buttons.
  /// </summary>
  public ControlTheme ButtonTheme {
    get => this.GetValue(ButtonThemeProperty);
    set => this.SetValue(ButtonThemeProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets whether the prompt can be expanded, which is the case when <see cref="ExpandedInformationContent" /> or one of the
  /// expanded information header texts has a value.
  /// </summary>
  public bool CanExpand {
    get => this.canExpand;
    private set => this.SetAndRaise(CanExpandProperty, ref this.canExpand, value);
  }

  /// <summary>
  /// Gets or sets the content of the check box.
  /// </summary>
  public object CheckBoxContent {
    get => this.GetValue(CheckBoxContentProperty);
    set => this.SetValue(CheckBoxContentProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the template to apply to the check box content.
  /// </summary>
  public IDataTemplate CheckBoxContentTemplate {
    get => this.GetValue(CheckBoxContentTemplateProperty);
    set => this.SetValue(CheckBoxContentTemplateProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the text to use for copying the check box content to the clipboard.
  /// </summary>
  public string CheckBoxContentClipboardText {
    get => this.GetValue(CheckBoxContentClipboardTextProperty);
    set => this.SetValue(CheckBoxContentClipboardTextProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the result used when the prompt is closed without choosing a button.  When not set, it is derived from the buttons.
  /// </summary>
  public MessageBoxResult? CloseResult {
    get => this.GetValue(CloseResultProperty);
    set => this.SetValue(CloseResultProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the text to use for copying the content to the clipboard.
  /// </summary>
  public string ContentClipboardText {
    get => this.GetValue(ContentClipboardTextProperty);
    set => this.SetValue(ContentClipboardTextProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the max height of the <see cref="ContentControl.Content" />.
  /// </summary>
  public double ContentMaxHeight {
    get => this.GetValue(ContentMaxHeightProperty);
    set => this.SetValue(ContentMaxHeightProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the max width of the <see cref="ContentControl.Content" />.
  /// </summary>
  public double ContentMaxWidth {
    get => this.GetValue(ContentMaxWidthProperty);
    set => this.SetValue(ContentMaxWidthProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the classes to apply for the default button.
  /// </summary>
  public string DefaultButtonClasses {
    get => this.GetValue(DefaultButtonClassesProperty);
    set => this.SetValue(DefaultButtonClassesProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the result of the default button.
  /// </summary>
  public MessageBoxResult DefaultResult {
    get => this.GetValue(DefaultResultProperty);
    set => this.SetValue(DefaultResultProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the elevation of the content.
  /// </summary>
  public int Elevation {
    get => this.GetValue(ElevationProperty);
    set => this.SetValue(ElevationProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the header content when the information is collapsed.
  /// </summary>
  public string ExpandedInformationCollapsedHeaderText {
    get => this.GetValue(ExpandedInformationCollapsedHeaderTextProperty);
    set => this.SetValue(ExpandedInformationCollapsedHeaderTextProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the content to show as expanded information.
  /// </summary>
  public object ExpandedInformationContent {
    get => this.GetValue(ExpandedInformationContentProperty);
    set => this.SetValue(ExpandedInformationContentProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the text to use for copying the expanded information content to the clipboard.
  /// </summary>
  public string ExpandedInformationContentClipboardText {
    get => this.GetValue(ExpandedInformationContentClipboardTextProperty);
    set => this.SetValue(ExpandedInformationContentClipboardTextProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the template to apply to the expanded information content.
  /// </summary>
  public IDataTemplate ExpandedInformationContentTemplate {
    get => this.GetValue(ExpandedInformationContentTemplateProperty);
    set => this.SetValue(ExpandedInformationContentTemplateProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the header content when the information is expanded.
  /// </summary>
  public string ExpandedInformationExpandedHeaderText {
    get => this.GetValue(ExpandedInformationExpandedHeaderTextProperty);
    set => this.SetValue(ExpandedInformationExpandedHeaderTextProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the contents of the footer.
  /// </summary>
  public object Footer {
    get => this.GetValue(FooterProperty);
    set => this.SetValue(FooterProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the text to use for copying the footer to the clipboard.
  /// </summary>
  public string FooterClipboardText {
    get => this.GetValue(FooterClipboardTextProperty);
    set => this.SetValue(FooterClipboardTextProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the image to show along the left edge of the footer.
  /// </summary>
  public IImage FooterImage {
    get => this.GetValue(FooterImageProperty);
    set => this.SetValue(FooterImageProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the template to apply to the contents of the footer.
  /// </summary>
  public IDataTemplate FooterTemplate {
    get => this.GetValue(FooterTemplateProperty);
    set => this.SetValue(FooterTemplateProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets whether a header is shown that has a <see cref="HeaderBackground" /> or <see cref="HeaderBorderBrush" />.
  /// </summary>
  public bool HasAlignedHeader {
    get => this.hasAlignedHeader;
    private set {
      // The early return avoids calling SetAndRaise when the value is unchanged.
      if (value == this.hasAlignedHeader) {
        return;
      }

      this.SetAndRaise(HasAlignedHeaderProperty, ref this.hasAlignedHeader, value);
    }
  }

  /// <summary>
  /// Gets whether the <see cref="CheckBoxContent" /> exists.
  /// </summary>
  public bool HasCheckBoxContent {
    get => this.hasCheckBoxContent;
    private set {
      if (value == this.hasCheckBoxContent) {
        return;
      }

      this.SetAndRaise(HasCheckBoxContentProperty, ref this.hasCheckBoxContent, value);
    }
  }

  /// <summary>
  /// Gets whether the <see cref="ExpandedInformationContent" /> exists.
  /// </summary>
  public bool HasExpandedInformationContent {
    get => this.hasExpandedInformationContent;
    private set {
      if (value == this.hasExpandedInformationContent) {
        return;
      }

      this.SetAndRaise(HasExpandedInformationContentProperty, ref this.hasExpandedInformationContent, value);
    }
  }

  /// <summary>
  /// Gets whether the footer has content to display.
  /// </summary>
  public bool HasFooter {
    get => this.hasFooter;
    private set => this.SetAndRaise(HasFooterProperty, ref this.hasFooter, value);
  }

  /// <summary>
  /// Gets whether the <see cref="FooterImage" /> is being shown.
  /// </summary>
  public bool HasFooterImage {
    get => this.hasFooterImage;
    private set {
      if (value == this.hasFooterImage) {
        return;
      }

      this.SetAndRaise(HasFooterImageProperty, ref this.hasFooterImage, value);
    }
  }

  /// <summary>
  /// Gets whether the header has content to display.
  /// </summary>
  internal bool HasHeader {
    get => this.hasHeader;
    private set => this.SetAndRaise(HasHeaderProperty, ref this.hasHeader, value);
  }

  /// <summary>
  /// Gets whether the <see cref="StatusImage" /> is being shown.
  /// </summary>
  public bool HasStatusImage {
    get => this.hasStatusImage;
    private set => this.SetAndRaise(HasStatusImageProperty, ref this.hasStatusImage, value);
  }

  /// <summary>
  /// Gets or sets the background of the header area.
  /// </summary>
  public IBrush HeaderBackground {
    get => this.GetValue(HeaderBackgroundProperty);
    set => this.SetValue(HeaderBackgroundProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the border brush of the header area.
  /// </summary>
  public IBrush HeaderBorderBrush {
    get => this.GetValue(HeaderBorderBrushProperty);
    set => this.SetValue(HeaderBorderBrushProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the border thickness of the header area.
  /// </summary>
  public Thickness HeaderBorderThickness {
    get => this.GetValue(HeaderBorderThicknessProperty);
    set => this.SetValue(HeaderBorderThicknessProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the text to use for copying the header to the clipboard.
  /// </summary>
  public string HeaderClipboardText {
    get => this.GetValue(HeaderClipboardTextProperty);
    set => this.SetValue(HeaderClipboardTextProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the font size of the header.
  /// </summary>
  public double HeaderFontSize {
    get => this.GetValue(HeaderFontSizeProperty);
    set => this.SetValue(HeaderFontSizeProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the foreground brush of the header area.
  /// </summary>
  public IBrush HeaderForeground {
    get => this.GetValue(HeaderForegroundProperty);
    set => this.SetValue(HeaderForegroundProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the command to invoke when the help button is pressed.
  /// </summary>
  public ICommand HelpCommand {
    get => this.GetValue(HelpCommandProperty);
    set => this.SetValue(HelpCommandProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the parameter to pass to the <see cref="HelpCommand" />.
  /// </summary>
  public object HelpCommandParameter {
    get => this.GetValue(HelpCommandParameterProperty);
    set => this.SetValue(HelpCommandParameterProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the horizontal scroll bar visibility of the <see cref="ContentControl.Content" />.
  /// </summary>
  public ScrollBarVisibility HorizontalScrollBarVisibility {
    get => this.GetValue(HorizontalScrollBarVisibilityProperty);
    set => this.SetValue(HorizontalScrollBarVisibilityProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets whether a fade-in animation is enabled.
  /// </summary>
  public bool IsAnimationEnabled {
    get => this.GetValue(IsAnimationEnabledProperty);
    set => this.SetValue(IsAnimationEnabledProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets whether the check box is checked.
  /// </summary>
  public bool IsChecked {
    get => this.GetValue(IsCheckedProperty);
    set => this.SetValue(IsCheckedProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets whether the additional expanded information content is visible.
  /// </summary>
  public bool IsExpanded {
    get => this.GetValue(IsExpandedProperty);
    set => this.SetValue(IsExpandedProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets whether a shadow is displayed.
  /// </summary>
  public bool IsShadowEnabled {
    get => this.GetValue(IsShadowEnabledProperty);
    set => this.SetValue(IsShadowEnabledProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets whether the prompt may be closed, which is the case when a <see cref="CloseResult" /> is available or there are no buttons.
  /// </summary>
  internal bool IsCloseAllowed {
    get {
      // A null CloseResult counts as None here.
      if (this.CloseResult.GetValueOrDefault() != MessageBoxResult.None) {
        return true;
      }

      var buttonItems = this.ButtonItems;
      // An empty button list allows closing. A null ButtonItems does not, though coercion normally
      // replaces null with the generated standard buttons.
      return buttonItems is not null && !buttonItems.OfType<object>().Any();
    }
  }

  /// <summary>
  /// Gets or sets the result of the prompt.
  /// </summary>
  public object Result {
    get => this.GetValue(ResultProperty);
    set => this.SetValue(ResultProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets the resolved <see cref="MessageBoxResult" />.
  /// </summary>
  internal MessageBoxResult? ResultResolved {
    get {
      // A null Result gives null. An int is cast directly, so 6 gives the result whose value is 6.
      // Other values go through their text, so "Yes" parses to Yes. Text that does not parse gives
      // None, not null.
      if (this.Result is null) { return null; }
      if (this.Result is MessageBoxResult messageBoxResult) { return messageBoxResult; }
      if (this.Result is int intValue) { return (MessageBoxResult)intValue; }
      // Enum.TryParse also accepts numeric text and comma-separated names, so "6" resolves the
      // same as the int 6.
      if (Enum.TryParse(this.Result.ToString(), out MessageBoxResult resolvedResult)) { return resolvedResult; }
      return MessageBoxResult.None;
    }
  }

  /// <summary>
  /// Gets or sets the opacity of the shadow.
  /// </summary>
  public double ShadowOpacity {
    get => this.GetValue(ShadowOpacityProperty);
    set => this.SetValue(ShadowOpacityProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the color of the shadow.
  /// </summary>
  public Color ShadowColor {
    get => this.GetValue(ShadowColorProperty);
    set => this.SetValue(ShadowColorProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets the set result command.
  /// </summary>
  internal ICommand SetResultCommand => this.setResultCommand ??= new DelegateCommand<object>(p => this.Result = p, param => param != null);

  /// <summary>
  /// Gets or sets the standard buttons shown when no <see cref="ButtonItems" /> are specified.
  /// </summary>
  public MessageBoxButtons StandardButtons {
    get => this.GetValue(StandardButtonsProperty);
    set => this.SetValue(StandardButtonsProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the standard image to show in the <see cref="StatusImage" />.
  /// </summary>
  public MessageBoxImage StandardStatusImage {
    get => this.GetValue(StandardStatusImageProperty);
    set => this.SetValue(StandardStatusImageProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the image to show beside the <see cref="ContentControl.Content" />.
  /// </summary>
  public IImage StatusImage {
    get => this.GetValue(StatusImageProperty);
    set => this.SetValue(StatusImageProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the background brush of the tray area below the content.
  /// </summary>
  public IBrush TrayBackground {
    get => this.GetValue(TrayBackgroundProperty);
    set => this.SetValue(TrayBackgroundProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the foreground brush of the tray area below the content.
  /// </summary>
  public IBrush TrayForeground {
    get => this.GetValue(TrayForegroundProperty);
    set => this.SetValue(TrayForegroundProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets or sets the vertical scroll bar visibility of the <see cref="ContentControl.Content" />.
  /// </summary>
  public ScrollBarVisibility VerticalScrollBarVisibility {
    get => this.GetValue(VerticalScrollBarVisibilityProperty);
    set => this.SetValue(VerticalScrollBarVisibilityProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets the text to use when copying the specified button to the clipboard.
  /// </summary>
  /// <param name="obj">The target object.</param>
  /// <returns>The clipboard text.</returns>
  public static string GetButtonClipboardText(AvaloniaObject obj) {
    if (obj is null) {
      throw new ArgumentNullException(nameof(obj));
    }

    return obj.GetValue(ButtonClipboardTextProperty);
  }

  /// <summary>
  /// Sets the text to use when copying the specified button to the clipboard.
  /// </summary>
  /// <param name="obj">The target object.</param>
  /// <param name="value">The clipboard text.</param>
  public static void SetButtonClipboardText(AvaloniaObject obj, string value) {
    if (obj is null) {
      throw new ArgumentNullException(nameof(obj));
    }

    obj.SetValue(ButtonClipboardTextProperty, value, BindingPriority.LocalValue);
  }

  /// <summary>
  /// Gets the result associated with the specified button.
  /// </summary>
  /// <param name="obj">The target object.</param>
  /// <returns>The button result.</returns>
  public static MessageBoxResult GetButtonResult(AvaloniaObject obj) {
    if (obj is null) {
      throw new ArgumentNullException(nameof(obj));
    }

    return obj.GetValue(ButtonResultProperty);
  }

  /// <summary>
  /// Sets the result associated with the specified button.
  /// </summary>
  /// <param name="obj">The target object.</param>
  /// <param name="value">The button result.</param>
  public static void SetButtonResult(AvaloniaObject obj, MessageBoxResult value) {
    if (obj is null) {
      throw new ArgumentNullException(nameof(obj));
    }

    obj.SetValue(ButtonResultProperty, value, BindingPriority.LocalValue);
  }

  /// <inheritdoc />
  protected override AutomationPeer OnCreateAutomationPeer() => new UserPromptControlAutomationPeer(this);

  /// <inheritdoc />
  protected override void OnApplyTemplate(TemplateAppliedEventArgs e) {
    base.OnApplyTemplate(e);

    // The button items control is added as a logical child of the prompt so that it takes part in
    // the prompt's logical tree.
    this.buttonItemsControl = e.NameScope.Get<UserPromptButtonItemsControl>("PART_ButtonItemsControl");
    if (this.buttonItemsControl is not null) {
      this.LogicalChildren.Add(this.buttonItemsControl);
    }

    // Coercion runs again after the template is applied, so derived values such as the generated
    // buttons and clipboard texts reflect property values set before templating.
    SetupCoercion();
  }

  /// <summary>
  /// Coerces the values that are derived from other properties.
  /// </summary>
  private void SetupCoercion() {
    this.CoerceValue(ButtonItemsClipboardTextProperty);
    this.CoerceValue(ButtonItemsProperty);
    this.CoerceValue(CloseResultProperty);
    this.CoerceValue(ContentClipboardTextProperty);
    this.CoerceValue(ExpandedInformationContentClipboardTextProperty);
    this.CoerceValue(ExpandedInformationContentProperty);
    this.CoerceValue(FooterClipboardTextProperty);
    this.CoerceValue(FooterProperty);
    this.CoerceValue(HeaderClipboardTextProperty);
    this.CoerceValue(HeaderProperty);
    this.CoerceValue(CheckBoxContentClipboardTextProperty);
    this.CoerceValue(CheckBoxContentProperty);
    this.CoerceValue(StatusImageProperty);
  }

  /// <summary>
  /// Focuses the default button the first time the control receives focus, unless focus went to a focusable element.
  /// </summary>
  /// <param name="sender">The sender of the event.</param>
  /// <param name="e">The event data.</param>
  private void ReceivedFocus(object sender, FocusChangedEventArgs e) {
    // Default-button focusing happens only once per instance.
    if (this.hasReceivedInitialFocus) {
      return;
    }

    this.hasReceivedInitialFocus = true;
    // Unsubscribing makes the handler one-shot. The flag above still guards against a re-entrant
    // call during the same event.
    this.GotFocus -= ReceivedFocus;

    // If focus landed on a focusable element inside the prompt, that choice is respected and the
    // default button is not focused.
    if (e.Source is IInputElement source && source.Focusable) {
      return;
    }

    this.DetectAndFocusDefaultButton();
  }

  /// <summary>
  /// Raises the <see cref="Responding" /> event for the specified response.
  /// </summary>
  /// <param name="response">The response, which handlers may replace.</param>
  /// <param name="cancel">Whether a handler canceled the response.</param>
  private void RaiseResponding(ref object response, out bool cancel) {
    cancel = false;

    // The delegate is copied to a local so that a handler removed concurrently cannot leave a null
    // to invoke.
    var handler = this.Responding;
    if (handler is null) {
      return;
    }

    var args = new UserPromptResponseEventArgs { Response = response };
    handler.Invoke(this, args);
    // Cancel is read after all handlers have run. A replaced response is taken only when not
    // canceled.
    cancel = args.Cancel;
    if (!args.Cancel) {
      response = args.Response;
    }
  }

  /// <summary>
  /// Copies the specified <paramref name="title" /> and values off this instance's content to the clipboard.
  /// </summary>
  /// <param name="title">The title for the copied string.</param>
  internal void CopyToClipboard(string title) {
    // The output is the title, then header (if any), content, buttons, the check box line, footer
    // and details, each preceded by a 27-dash line. The check box line reads "[X]  text" when
    // checked and "[ ]  text" otherwise.
    var separator = new string('-', 27);
    var builder = new StringBuilder()
      .AppendLine(separator)
      .AppendLine(title);
    if (HasHeader) {
      builder
        .AppendLine(separator)
        .AppendLine(HeaderClipboardText);
    }

    builder
      .AppendLine(separator)
      .AppendLine(ContentClipboardText)
      .AppendLine(separator)
      .AppendLine(ButtonItemsClipboardText);
    if (HasCheckBoxContent) {
      builder
        .AppendLine(separator)
        .AppendLine($"[{(IsChecked ? "X" : " ")}]  {CheckBoxContentClipboardText}");
    }

    if (HasFooter) {
      builder
        .AppendLine(separator)
        .AppendLine(FooterClipboardText);
    }

    if (HasExpandedInformationContent) {
      builder
        .AppendLine(separator)
        .AppendLine(ExpandedInformationContentClipboardText);
    }

    try {
      // When the control is not in a top level, or the top level has no clipboard, nothing is
      // copied.
      TopLevel.GetTopLevel(this)?.Clipboard?.SetTextAsync(builder.ToString());
    }
    catch (Exception ex) {
      logger?.LogError(ex, "Error copying text to the clipboard.");
    }
  }

  /// <summary>
  /// Finds and focuses the default button.
  /// </summary>
  internal void DetectAndFocusDefaultButton() {
    var buttonIndex = -1;
    if (this.ButtonItems?.OfType<Button>() is IEnumerable<Button> buttons) {
      // A button already marked IsDefault takes priority over one matched through DefaultResult.
      var defaultButton = buttons.FirstOrDefault(x => x.IsDefault);
      if (defaultButton is null && this.DefaultResult != MessageBoxResult.None) {
        defaultButton = buttons.FirstOrDefault(x => GetButtonResult(x) == this.DefaultResult);
      }

      if (defaultButton is not null && this.ButtonItems is not null) {
        // The index is taken over all items, not just Buttons, because it must match the container
        // index in the items control.
        buttonIndex = this.ButtonItems.OfType<object>().ToList().IndexOf(defaultButton);
      }
    }

    // Focusing is deferred to the dispatcher so the item containers exist first. A found default
    // button is forced: only that index is tried. With no default the index is -1 and not forced,
    // so FocusButton clamps it to 0 and takes the first focusable button.
    Dispatcher.UIThread.InvokeAsync(() => this.FocusButton(buttonIndex, buttonIndex != -1));
  }

  /// <summary>
  /// Focuses the button at the specified index <paramref name="index" />.
  /// </summary>
  /// <param name="index">The index to begin moving the focus.</param>
  /// <param name="forceFocus">if set to <c>true</c> only the button at the index is tried and the index is not clamped.</param>
  private void FocusButton(int index = 0, bool forceFocus = false) {
    using (logger?.BeginScope()) {
      // No template or no items means there is nothing to focus.
      var count = this.buttonItemsControl?.Items?.Count ?? 0;
      if (count <= 0) {
        return;
      }

      // A non-forced index is clamped into 0..count-1: with 3 items, 5 becomes 2 and -4 becomes 0.
      // A forced index is used as given and rejected just below if it is out of range.
      index = forceFocus ? index : Math.Min(Math.Max(0, index), count - 1);
      if (0 > index || index >= count) {
        return;
      }

      var focused = false;
      // This searches forward from the start index. Forced focus stops after the first try,
      // whether it succeeded or not.
      for (var currentIndex = index; currentIndex < count; currentIndex++) {
        focused = TryFocusButton(currentIndex);
        if (focused || forceFocus) {
          break;
        }
      }

      if (!focused && !forceFocus) {
        // Without forced focus the search wraps around to the buttons before the start index. With
        // 4 items and start 2, the order is 2, 3, 0, 1.
        for (var currentIndex = 0; currentIndex < index; currentIndex++) {
          if (TryFocusButton(currentIndex)) {
            return;
          }
        }
      }
    }
  }

  /// <summary>
  /// Returns whether the specified value has content.
  /// </summary>
  /// <param name="value">The value to examine.</param>
  /// <param name="allowEmpty">Whether an empty string counts as content.</param>
  /// <returns><c>true</c> if the value has content; otherwise, <c>false</c>.</returns>
  private static bool HasContent(object value, bool allowEmpty = false) {
    // Any non-null non-string counts as content. A string counts only when it is non-empty, unless
    // allowEmpty is set, in which case "" counts too. HasContent("") is false, and HasContent("",
    // true) is true.
    var stringValue = value as string;
    if (stringValue is null || allowEmpty) {
      return value is not null;
    }

    return !string.IsNullOrEmpty(stringValue);
  }

  private static void UserPromptControl_CoerceProperties(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) => c.CoerceValue(CloseResultProperty);

  private static void ButtonItemsControl_CoerceProperties(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) => c.CoerceValue(ButtonItemsProperty);

  private static void HelpButton_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) => c.CoerceValue(ButtonItemsProperty);

  private static void StandardButtons_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    // Standard buttons drive both the generated button list and the close result. The list is
    // coerced first because CloseResult reads the buttons.
    c.CoerceValue(ButtonItemsProperty);
    c.CoerceValue(CloseResultProperty);
  }

  private static void StandardStatusImage_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) => c.CoerceValue(StatusImageProperty);

  private static void CheckBoxContent_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    if (c is UserPromptControl control) {
      // HasCheckBoxContent is set before the logical child is moved, and an empty string never
      // gets here as a value, because coercion turns it into null.
      control.HasCheckBoxContent = e.NewValue is not null;
    }

    UpdateLogicalChild(c, e);
  }

  private static void ExpandedInformationContent_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    if (c is UserPromptControl control) {
      control.HasExpandedInformationContent = e.NewValue is not null;
    }

    // HasExpandedInformationContent must be updated before CanExpand is recomputed, because
    // CanExpand reads it.
    Expanded_PropertyChanged(c, e);
    UpdateLogicalChild(c, e);
  }

  private static void Expanded_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    if (c is UserPromptControl control) {
      // Either expanded header text alone is enough to allow expanding, even with no expanded
      // content.
      control.CanExpand = control.HasExpandedInformationContent
        || control.ExpandedInformationCollapsedHeaderText is not null
        || control.ExpandedInformationExpandedHeaderText is not null;
    }
  }

  private static void FooterImage_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    if (c is UserPromptControl control) {
      control.HasFooterImage = e.NewValue is not null;
    }
  }

  private static void Footer_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    if (c is UserPromptControl control) {
      control.HasFooter = e.NewValue is not null;
    }

    UpdateLogicalChild(c, e);
  }

  private static void StatusImage_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    if (c is UserPromptControl control) {
      control.HasStatusImage = e.NewValue is not null;
    }
  }

  private static void Header_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    if (c is UserPromptControl control) {
      // With no header, the current HasAlignedHeader value is passed back and kept. Otherwise it
      // is true when a header background or border brush is set.
      control.HasAlignedHeader = CoerceHasAlignedHeaderProperty(c, control.HasAlignedHeader);
    }
  }

  private static void HeaderContent_PropertyChanged(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    if (c is UserPromptControl control) {
      // Header content uses HasContent, so an empty header string counts as no header, while a
      // control with no text still counts.
      control.HasHeader = HasContent(e.NewValue, false);
    }

    // A header content change can flip HasHeader, so the aligned-header state is recomputed after
    // it.
    Header_PropertyChanged(c, e);
  }

  /// <summary>
  /// Moves a logical child from the old value of a content property to its new value.
  /// </summary>
  /// <param name="c">The control whose property changed.</param>
  /// <param name="e">The event data.</param>
  private static void UpdateLogicalChild(AvaloniaObject c, AvaloniaPropertyChangedEventArgs e) {
    if (c is not UserPromptControl control) {
      return;
    }

    // The old content is removed and the new one added, so only content that is an ILogical joins
    // the logical tree, and it is never kept twice.
    if (e.OldValue is ILogical oldChild) {
      control.LogicalChildren.Remove(oldChild);
    }

    if (e.NewValue is ILogical newChild) {
      control.LogicalChildren.Add(newChild);
    }
  }

  private static string CoerceButtonItemsClipboardTextProperty(AvaloniaObject obj, string value) {
    if (value is null && obj is UserPromptControl control && control.ButtonItems is not null) {
      // Button texts are joined with three spaces, for example "OK   Cancel". A button with no
      // text contributes an empty entry, not a skipped one.
      return string.Join("   ", control.ButtonItems.OfType<object>().Select(button => GetContentText(button) ?? string.Empty));
    }

    return value;
  }

  private static IEnumerable CoerceButtonItemsProperty(AvaloniaObject obj, IEnumerable value) {
    if (value is not null) {
      return value;
    }

    var control = obj as UserPromptControl;
    if (control is null) {
      return value;
    }

    // Only runs when ButtonItems is null. It builds fresh Button instances from StandardButtons,
    // so every re-coercion (StandardButtons, DefaultResult, DefaultButtonClasses, HelpCommand or
    // its parameter) replaces the whole button list.
    var buttonResults = UserPromptExtensions.ToResults(control.StandardButtons).ToList();
    // The index is shared by the lambda and incremented once per button, so it has to start at -1
    // for the first button to see 0.
    var index = -1;
    return buttonResults.Select(result => {
      // Each button gets a class such as "buttonresult-ok", built from the lower-cased result
      // name, so styles can target a result.
      var button = new Button {
        Classes = { "buttonresult-" + result.ToString().ToLowerInvariant() }
      };
      SetButtonResult(button, result);
      // && binds tighter than ||, so a button is the default when it is the first one and
      // DefaultResult is None, or when its result equals a DefaultResult other than None. Either
      // way this only applies when there are at least two buttons. A lone OK button never gets the
      // default classes.
      if ((++index == 0 && control.DefaultResult == MessageBoxResult.None || (result == control.DefaultResult && result != MessageBoxResult.None)) && buttonResults.Count > 1) {
        var buttonClasses = control.DefaultButtonClasses;
        if (buttonClasses is not null) {
          button.Classes.AddRange(control.DefaultButtonClasses.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
        }
      }

      // Only the Help button carries HelpCommand. The other buttons have no command of their own
      // here.
      if (result == MessageBoxResult.Help) {
        button.Command = control.HelpCommand;
        button.CommandParameter = control.HelpCommandParameter;
      }

      // The automation id is the result name, for example "Cancel", so UI tests can find a button
      // by its result.
      AutomationProperties.SetAutomationId(button, result.ToString());
      return button;
    }).ToList();
  }

  private static string CoerceCheckBoxContentClipboardTextProperty(AvaloniaObject obj, string value) => value is null && obj is UserPromptControl control ? GetContentText(control.CheckBoxContent) : value;

  /// <summary>
  /// When no CloseResult is given, it is derived from the results of the Button items, ignoring
  /// Help. One button gives that button's result: OK, or OK plus Help, gives OK. Otherwise the
  /// first Cancel or Close wins: OK, Cancel gives Cancel. Exactly Abort, Retry and Ignore gives
  /// Ignore. Anything else, such as Yes and No, stays null, which means the prompt cannot be closed
  /// without a choice.
  /// </summary>
  private static MessageBoxResult? CoerceCloseResultProperty(AvaloniaObject c, MessageBoxResult? value) {
    if (value is null && c as UserPromptControl is UserPromptControl userPromptControl) {
      var buttons = userPromptControl.ButtonItems?.OfType<Button>() ?? Enumerable.Empty<Button>();
      var buttonResults = buttons
        .Where(x => x is not null)
        .Select(GetButtonResult)
        .Where(result => result != MessageBoxResult.Help)
        .ToArray();
      // This check must stay ahead of the loop so that a lone button of any result is also the
      // close result.
      if (buttonResults.Length == 1) { return buttonResults[0]; }
      foreach (var result in buttonResults) {
        if (result == MessageBoxResult.Cancel || result == MessageBoxResult.Close) { return result; }
        // Ignore counts as a close result only in the three-button Abort, Retry, Ignore set.
        // Ignore alongside other buttons does not.
        if (result == MessageBoxResult.Ignore && buttonResults.Length == 3 && buttonResults.Contains(MessageBoxResult.Abort) && buttonResults.Contains(MessageBoxResult.Retry)) { return result; }
      }
    }

    return value;
  }

  private static string CoerceContentClipboardTextProperty(AvaloniaObject obj, string value) => value is null && obj is UserPromptControl control ? GetContentText(control.Content) : value;

  private static string CoerceEmptyString(AvaloniaObject obj, string value) => string.IsNullOrEmpty(value) ? null : value;

  /// <summary>
  /// Empty strings given to CheckBoxContent, ExpandedInformationContent or Footer become null, so
  /// the Has flags below treat "" as absent.
  /// </summary>
  private static object CoerceObjectString(AvaloniaObject obj, object value) => value is string stringValue ? CoerceEmptyString(obj, stringValue) : value;

  private static string CoerceExpandedInformationContentClipboardTextProperty(AvaloniaObject obj, string value) => value is null && obj is UserPromptControl control ? GetContentText(control.ExpandedInformationContent) : value;

  private static string CoerceFooterClipboardTextProperty(AvaloniaObject obj, string value) => value is null && obj is UserPromptControl control ? GetContentText(control.Footer) : value;

  private static bool CoerceHasAlignedHeaderProperty(AvaloniaObject c, bool value) {
    if (c is not UserPromptControl userPromptControl || !userPromptControl.HasHeader) {
      return value;
    }

    return userPromptControl.HeaderBackground is not null || userPromptControl.HeaderBorderBrush is not null;
  }

  private static string CoerceHeaderClipboardTextProperty(AvaloniaObject obj, string value) => value is null && obj is UserPromptControl control ? GetContentText(control.Header) : value;

  /// <summary>
  /// Responding is raised from inside coercion, so every non-null value given to Result passes
  /// through the handlers before it is stored. A null value skips the event, so clearing Result can
  /// never be canceled or replaced.
  /// </summary>
  private static object CoerceResultProperty(AvaloniaObject obj, object value) {
    if (value is not null && obj is UserPromptControl control) {
      control.RaiseResponding(ref value, out var cancel);
      if (cancel) {
        // A canceled response yields UnsetValue in place of the new value, which is how the
        // event's "Result is left unchanged" rule is kept.
        return AvaloniaProperty.UnsetValue;
      }
    }

    return value;
  }

  private static IImage CoerceStatusImageProperty(AvaloniaObject obj, IImage value) {
    if (value is not null) {
      return value;
    }

    string imageKey;
    var control = obj as UserPromptControl;
    if (control is not null) {
      switch (control.StandardStatusImage) {
        case MessageBoxImage.Information: imageKey = "QuaneniaSharedImageInformation"; break;
        case MessageBoxImage.None: imageKey = null; break;
        case MessageBoxImage.Question: imageKey = "QuaneniaSharedImageQuestion"; break;
        case MessageBoxImage.Warning: imageKey = "QuaneniaSharedImageWarning"; break;
        case MessageBoxImage.Error: imageKey = "QuaneniaSharedImageError"; break;
        default: imageKey = null; break;
      }
    }
    else {
      imageKey = null;
    }

    // StandardStatusImage maps to a shared image key. None, unknown values or a missing
    // ImageProvider give no image. An explicit StatusImage always wins over the standard one.
    return imageKey is not null ? ImageProvider.Default?.GetImageSource(imageKey) : default(IImage);
  }

  /// <summary>
  /// Returns the text to use for copying the specified content to the clipboard.
  /// </summary>
  /// <param name="content">The content.</param>
  /// <returns>The text, or <see langword="null" /> if there is none.</returns>
  private static string GetContentText(object content) {
    switch (content) {
      case string text:
        return text;
      case AccessText accessText:
        return FormatText(accessText.Text);
      case Button button:
        // A button's text comes first from its attached clipboard text, then from its content, and
        // last from the standard text of its result with access-key markers removed.
        return GetButtonClipboardText(button)
          ?? GetContentText(button.Content)
          ?? FormatText(UserPromptExtensions.ToUIButtonText(GetButtonResult(button)));
      case TextBlock textBlock:
        return textBlock.Text;
      default:
        // Content of any other type falls back to ToString, which may be a type name for controls.
        return content?.ToString();
    }
  }

  /// <summary>
  /// Removes access key markers from the specified text, keeping escaped underscores.
  /// </summary>
  /// <param name="text">The text to format.</param>
  /// <returns>The formatted text.</returns>
  internal static string FormatText(string text) => text?.Replace("__", "<<ESCAPED>>").Replace("_", string.Empty).Replace("<<ESCAPED>>", "_");

  /// <summary>
  /// Tries to focus the button container at the specified index.
  /// </summary>
  /// <param name="index">The index of the button.</param>
  /// <returns><c>true</c> if the button received focus; otherwise, <c>false</c>.</returns>
  private bool TryFocusButton(int index) {
    var isFocused = false;
    if (this.buttonItemsControl?.ContainerFromIndex(index) is InputElement containerElement && containerElement.Focusable) {
      // Focus can be refused, so success is read back from IsFocused instead of being assumed.
      containerElement.Focus();
      isFocused = containerElement.IsFocused;
    }

    return isFocused;
  }
}
