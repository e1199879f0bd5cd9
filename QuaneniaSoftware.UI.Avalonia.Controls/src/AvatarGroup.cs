using Avalonia;
using Avalonia.Automation.Peers;
using Avalonia.Controls;
using Avalonia.Controls.Metadata;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Utilities;
using QuaneniaSoftware.UI.Avalonia;
using QuaneniaSoftware.UI.Avalonia.Controls.Automation.Peers;
using QuaneniaSoftware.UI.Avalonia.Controls.Primitives;

namespace QuaneniaSoftware.UI.Avalonia.Controls {
	/// <summary>
	/// Displays a list of <see cref="Avatar"/> instances.
	/// </summary>
	[TemplatePart("PART_OverflowButton", typeof(Button))]
	[TemplatePart("PART_OverflowPanel", typeof(Panel))]
	public class AvatarGroup : ItemsControl, IOverflowingItemsControl {
		// Fields
		private bool _isOverflowed;
		// Statics
		/// <summary>
		/// Identifies the <see cref="AvatarGroup.IsOverflowed"/> dependency property.
		/// </summary>
		public static readonly DirectProperty<AvatarGroup, bool> IsOverflowedProperty = AvaloniaProperty.RegisterDirect<AvatarGroup, bool>("IsOverflowed", x => x.IsOverflowed);

		/// <summary>
		/// Identifies the <see cref="AvatarGroup.ItemLength"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<double> ItemLengthProperty = AvaloniaProperty.Register<AvatarGroup, double>(nameof(ItemLength), 40d, false, BindingMode.OneWay);

		/// <summary>
		/// Identifies the <see cref="AvatarGroup.MaxInlineCount"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<int> MaxInlineCountProperty = AvaloniaProperty.Register<AvatarGroup, int>(nameof(MaxInlineCount), int.MaxValue, false, BindingMode.OneWay);

		/// <summary>
		/// Identifies the <see cref="AvatarGroup.OverflowStringFormat"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<string> OverflowStringFormatProperty = AvaloniaProperty.Register<AvatarGroup, string>(nameof(OverflowStringFormat), "+{0}", false, BindingMode.OneWay);

		/// <summary>
		/// Identifies the <see cref="AvatarGroup.OverflowedItemCount"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<int> OverflowedItemCountProperty = OverflowingItemsControlPanelBase.OverflowedItemCountProperty.AddOwner<AvatarGroup>();

		/// <summary>
		/// Identifies the <see cref="AvatarGroup.OverflowKind"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<AvatarGroupOverflowKind> OverflowKindProperty = AvaloniaProperty.Register<AvatarGroup, AvatarGroupOverflowKind>(nameof(OverflowKind), AvatarGroupOverflowKind.Popup, false, BindingMode.OneWay);

		/// <summary>
		/// Identifies the <see cref="AvatarGroup.OverlapPercentage"/> dependency property.
		/// </summary>
		public static readonly StyledProperty<double> OverlapPercentageProperty = AvaloniaProperty.Register<AvatarGroup, double>(nameof(OverlapPercentage), 0.2, false, BindingMode.OneWay);

		/// <summary>
		/// Each layout-affecting property re-measures both panels, so the inline and overflow split
		/// is recomputed whenever length, cap, overlap or kind changes.
		/// </summary>
		static AvatarGroup() {
			ItemLengthProperty.Changed.AddClassHandler<AvatarGroup>((x, e) => x.OnItemLengthChanged(e));
			MaxInlineCountProperty.Changed.AddClassHandler<AvatarGroup>((x, e) => x.OnMaxInlineCountChanged(e));
			OverflowedItemCountProperty.Changed.AddClassHandler<AvatarGroup>((x, e) => x.OnOverflowedItemCountChanged(e));
			OverflowKindProperty.Changed.AddClassHandler<AvatarGroup>((x, e) => x.OnOverflowKindChanged(e));
			OverlapPercentageProperty.Changed.AddClassHandler<AvatarGroup>((x, e) => x.OnOverlapPercentageChanged(e));
		}

		#region IOverflowingItemsControl

		/// <summary>
		/// When the kind is None the control reports that it cannot overflow, so every item is
		/// expected to stay in the items host panel.
		/// </summary>
		bool IOverflowingItemsControl.CanOverflow => this.CanOverflow();

		private bool CanOverflow() => OverflowKind != AvatarGroupOverflowKind.None;

		Panel IOverflowingItemsControl.ItemsHostPanel => this.ItemsPanelRoot;

		Panel IOverflowingItemsControl.OverflowPanel => this._overflowPanel;

		#endregion

		// Instance Properties

		private void InvalidateOverflow() {
			// Either panel can be null before the template is applied or the items panel is
			// created, so each call is null-conditional and changes made before then are a no-op.
			this.ItemsPanelRoot?.InvalidateMeasure();
			this._overflowPanel?.InvalidateMeasure();
		}

		private void OnItemLengthChanged(AvaloniaPropertyChangedEventArgs e) => this.InvalidateOverflow();

		private void OnMaxInlineCountChanged(AvaloniaPropertyChangedEventArgs e) => this.InvalidateOverflow();

		private void OnOverflowedItemCountChanged(AvaloniaPropertyChangedEventArgs e) => this.UpdateIsOverflowed();

		/// <summary>
		/// A change of kind affects both layout and the overflowed flag, and the flag also depends
		/// on the count, so both steps are needed; a count above zero reads as not overflowed while
		/// the kind is None.
		/// </summary>
		private void OnOverflowKindChanged(AvaloniaPropertyChangedEventArgs e) {
			this.InvalidateOverflow();
			this.UpdateIsOverflowed();
		}

		private void OnOverlapPercentageChanged(AvaloniaPropertyChangedEventArgs e) => this.InvalidateOverflow();

		private Panel? _overflowPanelBacking;
		private Panel? _overflowPanel {
			get => _overflowPanelBacking;
			set => _overflowPanelBacking = value;
		}

		/// <summary>
		/// IsOverflowed is derived and never set from outside; with kind None and three items
		/// counted as overflowed it stays false.
		/// </summary>
		private void UpdateIsOverflowed() => this.IsOverflowed = this.CanOverflow() && (this.OverflowedItemCount > 0);

		/// <inheritdoc/>
		protected override void ClearContainerForItemOverride(Control container) {
			// This undoes the Width and Height bindings added in PrepareContainerForItemOverride,
			// so a recycled or released Avatar does not keep following ItemLength.
			if (container is Avatar) {
				container.ClearValue(Layoutable.WidthProperty);
				container.ClearValue(Layoutable.HeightProperty);
			}

			base.ClearContainerForItemOverride(container);
		}

		/// <inheritdoc/>
		protected override Control CreateContainerForItemOverride(object? item, int index, object? recycleKey) => new Avatar();

		/// <summary>
		/// Gets or sets a value indicating whether the panel has overflowed.
		/// </summary>
		public bool IsOverflowed { 
			get => this._isOverflowed;
			private set => this.SetAndRaise(IsOverflowedProperty, ref this._isOverflowed, value);
		}

		/// <summary>
		/// Gets or sets the item length.
		/// </summary>
		public double ItemLength { 
			get => this.GetValue(ItemLengthProperty);
			set => this.SetValue(ItemLengthProperty, value);
		}

		/// <summary>
		/// Gets or sets the maximum number of items to display inline.
		/// </summary>
		public int MaxInlineCount { 
			get => this.GetValue(MaxInlineCountProperty);
			set => this.SetValue(MaxInlineCountProperty, value);
		}

		/// <inheritdoc/>
		protected override bool NeedsContainerOverride(object? item, int index, out object? recycleKey) => base.NeedsContainer<Avatar>(item, out recycleKey);

		/// <inheritdoc/>
		protected override void OnApplyTemplate(TemplateAppliedEventArgs e) {
			base.OnApplyTemplate(e);

			// Get throws if the template has no panel with this name, so any custom template must
			// supply PART_OverflowPanel.
			this._overflowPanel = e.NameScope.Get<Panel>("PART_OverflowPanel");
		}

		/// <inheritdoc/>
		protected override AutomationPeer OnCreateAutomationPeer() => new AvatarGroupAutomationPeer(this);

		/// <summary>
		/// Gets or sets the number of items overflowing the <see cref="Panel"/>.
		/// </summary>
		public int OverflowedItemCount {
			get => this.GetValue(OverflowedItemCountProperty);
			// The private setter never runs in the shown code; the value comes in through the
			// property shared with OverflowingItemsControlPanelBase, and its change handler
			// refreshes IsOverflowed.
			private set => this.SetValue(OverflowedItemCountProperty, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="AvatarGroupOverflowKind"/>.
		/// </summary>
		public AvatarGroupOverflowKind OverflowKind { 
			get => this.GetValue(OverflowKindProperty);
			set => this.SetValue(OverflowKindProperty, value);
		}

		/// <summary>
		/// Gets or sets the string format to apply to the overflow text.
		/// </summary>
		public string OverflowStringFormat { 
			get => this.GetValue(OverflowStringFormatProperty);
			set => this.SetValue(OverflowStringFormatProperty, value);
		}

		/// <summary>
		/// Gets or sets the percentage by which the items overlap.
		/// </summary>
		public double OverlapPercentage { 
			get => this.GetValue(OverlapPercentageProperty);
			set => this.SetValue(OverlapPercentageProperty, value);
		}

		/// <inheritdoc/>
		protected override void PrepareContainerForItemOverride(Control container, object? item, int index) {
			// Both Width and Height are bound to the same ItemLength, so every avatar is square
			// and all are the same size; with the default of 40 each one is 40 by 40.
			if (container is Avatar avatar) {
				avatar.BindToProperty(Layoutable.WidthProperty, this, ItemLengthProperty);
				avatar.BindToProperty(Layoutable.HeightProperty, this, ItemLengthProperty);
			}

			// The size bindings are applied before the base preparation runs.
			base.PrepareContainerForItemOverride(container, item, index);
		}

	}

}
