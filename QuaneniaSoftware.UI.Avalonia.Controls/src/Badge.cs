using System;
using System.Linq;
using Avalonia;
using Avalonia.Automation.Peers;
using Avalonia.Controls;
using Avalonia.Controls.Metadata;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using QuaneniaSoftware.Properties.Fundamentals;
using QuaneniaSoftware.UI.Avalonia;
using QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;
using QuaneniaSoftware.UI.Avalonia.Themes;

namespace QuaneniaSoftware.UI.Avalonia.Controls { 

	/// <summary>
	/// Displays content over another control.
	/// </summary>
	[TemplatePart("PART_RootContent", typeof(Visual))]
	[PseudoClasses(":hide", ":show")]
	[PseudoClasses(":dot")]
	public class Badge : ContentControl{
		// Fields
		private bool? _isAdornedElementVisible;
		// Statics
		/// <summary>
		/// Identifies the <see cref="Badge.DotLength"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<double> DotLengthProperty = AvaloniaProperty.Register<Badge, double>(nameof(DotLength), 8d, false, BindingMode.OneWay);

		/// <summary>
		/// Identifies the <see cref="Badge.IsActive"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<bool> IsActiveProperty = AvaloniaProperty.Register<Badge, bool>(nameof(IsActive), true, false, BindingMode.OneWay);

		/// <summary>
		/// Identifies the <see cref="Badge.Kind"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<BadgeKind> KindProperty = AvaloniaProperty.Register<Badge, BadgeKind>(nameof(Kind), BadgeKind.Default, false, BindingMode.OneWay);

		/// <summary>
		/// Identifies the <see cref="Badge.IsAnimationEnabled"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<bool> IsAnimationEnabledProperty = ThemeProperties.IsAnimationEnabledProperty.AddOwner<Badge>();

		static Badge() {
			// IsVisible is coerced rather than set, so a caller's IsVisible is kept and is shown
			// only while IsActive is true and the adorned element is not known to be hidden.
			IsVisibleProperty.OverrideMetadata(typeof(Badge), new StyledPropertyMetadata<bool>(coerce: CoerceIsVisible));
			KindProperty.Changed.AddClassHandler<Badge>(OnKindChanged);
			// Content and ContentTemplate are watched because, with the Default kind, their
			// presence decides between a dot and a content badge.
			ContentProperty.Changed.AddClassHandler<Badge>(OnKindChanged);
			ContentTemplateProperty.Changed.AddClassHandler<Badge>(OnKindChanged);
			IsActiveProperty.Changed.AddClassHandler<Badge>(OnIsActiveChanged);
		}

		// Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Badge"/> class.
		/// </summary>
		public Badge() {
			AssemblyInfo.Instance.ValidateLicense(this);

			// The dot state is set here so that :dot is correct before any template is applied.
			this.UpdateDimensions();
		}

		private static bool CoerceIsVisible(AvaloniaObject sender, bool value) {
			if (sender is not Badge badge)
				return value;
			// A null visibility means it is not yet known, and it is treated as visible.
			if (!badge.IsAdornedElementVisible.GetValueOrDefault(true))
				return false;
			return value && badge.IsActive;
		}

		/// <summary>
		/// IsVisible is not changed on deactivation; only the :hide state is set, which lets a
		/// style animate the badge out.
		/// </summary>
		private void AutoShowHideOnVisibilityChange() {
			this.PseudoClasses.Set(":hide", true);
			this.PseudoClasses.Set(":show", false);
		}

		/// <summary>
		/// Gets whether the adorned element is visible.
		/// </summary>
		internal bool? IsAdornedElementVisible
		{
			get => this._isAdornedElementVisible;
			set
			{
				if (this._isAdornedElementVisible != value)
				{
					this._isAdornedElementVisible = value;
					// IsVisible is coerced again only on a real change, so assigning the same
					// value adds no extra work.
					this.CoerceValue(IsVisibleProperty);
				}
			}
		}

		private static void OnKindChanged(AvaloniaObject sender, AvaloniaPropertyChangedEventArgs e) {
			if (sender is Badge badge)
				badge.UpdateDimensions();
		}

		private static void OnIsActiveChanged(AvaloniaObject sender, AvaloniaPropertyChangedEventArgs e) {
			if (sender is not Badge badge)
				return;
			// IsVisible is coerced before the show state is set, so the badge is visible again by
			// the time the show animation begins.
			if (e.GetNewValue<bool>()) {
				badge.CoerceValue(IsVisibleProperty);
				badge.PlayAutoShowAnimation();
			}
			else
				badge.AutoShowHideOnVisibilityChange();
		}

		private void PlayAutoShowAnimation() {
			this.PseudoClasses.Set(":show", true);
			this.PseudoClasses.Set(":hide", false);
		}

		private void UpdateDimensions() {
			var isDot = this.Kind switch {
				BadgeKind.Content => false,
				BadgeKind.Dot => true,
				_ => (this.Content == null) && (this.ContentTemplate == null),
			};
			this.PseudoClasses.Set(":dot", isDot);
		}

		/// <summary>
		/// Coerces all of the control's values
		/// </summary>
		protected virtual void CoerceAllProperties() => this.CoerceValue(IsVisibleProperty);


		/// <summary>
		/// Gets or sets the length, in pixels, of the side of the dot badge.
		/// </summary>
		public double DotLength { 
			get => this.GetValue(DotLengthProperty);
			set => this.SetValue(DotLengthProperty, value);
		}

		/// <summary>
		/// Gets or sets whether the badge is active and visible.
		/// </summary>
		public bool IsActive { 
			get => this.GetValue(IsActiveProperty);
			set => this.SetValue(IsActiveProperty, value);
		}

		/// <summary>
		/// Gets or sets whether animations should be enabled upon visibility change.
		/// </summary>
		public bool IsAnimationEnabled {
			get => this.GetValue(IsAnimationEnabledProperty);
			set => this.SetValue(IsAnimationEnabledProperty, value);
		}

		/// <summary>
		/// Gets or sets the badge kind.
		/// </summary>
		public BadgeKind Kind { 
			get => this.GetValue(KindProperty);
			set => this.SetValue(KindProperty, value);
		}

		/// <summary>
		/// Gets the size at which this <see cref="Badge"/> desires to be when measured within the provided <paramref name="availableSize"/>.
		/// </summary>
		/// <returns>The size at which the badge desires to be.</returns>
		protected override Size MeasureOverride(Size availableSize) {
			var size = base.MeasureOverride(availableSize);
			if (!this.PseudoClasses.Contains(":dot"))
				return size;
			// A dot is never narrower than it is tall; a measured 4x8 becomes 8x8, while 12x8
			// stays as it is.
			if (size.Width < size.Height)
				return size.WithWidth(size.Height);
			return size;
		}

		/// <summary>
		/// Applies a visual template.
		/// </summary>
		/// <param name="e">The event arguments</param>
		protected override void OnApplyTemplate(TemplateAppliedEventArgs e) {
			base.OnApplyTemplate(e);

			// Coercion is repeated once the template is applied, because the adorned element's
			// visibility may be known by then.
			this.CoerceAllProperties();
			this.UpdateDimensions();

			// Get throws when PART_RootContent is missing; the handler is never detached in the
			// shown code, so applying a template again adds one more subscription.
			e.NameScope.Get<Visual>("PART_RootContent").PropertyChanged += this.RootVisualPropertyChanged;
		}

		/// <summary>
		/// Returns an <see cref="AutomationPeer"/> class for the <see cref="Badge"/>.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer() => new BadgeAutomationPeer(this);

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
			=> $"{this.GetType().FullName}[{nameof(Kind)}='{this.Kind}']";

		private void RootVisualPropertyChanged(object? sender, AvaloniaPropertyChangedEventArgs e) {
			if (e.Property != Visual.IsVisibleProperty)
				return;

			// Only changes to IsVisible on the root content cause IsVisible to be coerced again.
			this.CoerceValue(IsVisibleProperty);
		}

	}

}
