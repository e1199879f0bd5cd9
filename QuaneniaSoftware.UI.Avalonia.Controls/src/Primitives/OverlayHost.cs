/*
 * Frames overlay content and keeps the frame's shadow in step with four styled properties. The
 * border part is captured when the template is applied, and any change to elevation, the shadow
 * switch, colour or opacity rebuilds its BoxShadow. Changes made before a template supplies
 * PART_Border are skipped, but an update runs right after the template is applied, so values set
 * earlier still take effect.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Metadata;
using Avalonia.Controls.Primitives;
using Avalonia.Media;

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives
{
	/// <summary>
	/// Hosts content shown over a window's other content (see <see cref="WindowOverlayManager"/>):
	/// centred in a framed border (PART_Border in the theme) with an optional shadow.
	/// </summary>
	[TemplatePart("PART_Border", typeof(Border))]
	public class OverlayHost : ContentControl
	{
		public static readonly StyledProperty<int> ElevationProperty = AvaloniaProperty.Register<OverlayHost, int>(nameof(Elevation), 24);

		public static readonly StyledProperty<bool> IsShadowEnabledProperty = AvaloniaProperty.Register<OverlayHost, bool>(nameof(IsShadowEnabled), true);

		public static readonly StyledProperty<Color> ShadowColorProperty = AvaloniaProperty.Register<OverlayHost, Color>(nameof(ShadowColor), Colors.Black);

		/// <summary>
		/// Scales the colour's own alpha rather than replacing it: 0.75 with opaque black (alpha
		/// 255) gives alpha 191.
		/// </summary>
		public static readonly StyledProperty<double> ShadowOpacityProperty = AvaloniaProperty.Register<OverlayHost, double>(nameof(ShadowOpacity), 0.75);

		/// <summary>
		/// Null until a template containing PART_Border is applied; UpdateShadow does nothing while
		/// it is null.
		/// </summary>
		private Border? border;

		/// <summary>Gets or sets the blur of the shadow, in pixels.</summary>
		public int Elevation
		{
			get => this.GetValue(ElevationProperty);
			set => this.SetValue(ElevationProperty, value);
		}

		public bool IsShadowEnabled
		{
			get => this.GetValue(IsShadowEnabledProperty);
			set => this.SetValue(IsShadowEnabledProperty, value);
		}

		public Color ShadowColor
		{
			get => this.GetValue(ShadowColorProperty);
			set => this.SetValue(ShadowColorProperty, value);
		}

		public double ShadowOpacity
		{
			get => this.GetValue(ShadowOpacityProperty);
			set => this.SetValue(ShadowOpacityProperty, value);
		}

		/// <inheritdoc/>
		protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
		{
			base.OnApplyTemplate(e);
			this.border = e.NameScope.Find<Border>("PART_Border");
			this.UpdateShadow();
		}

		/// <inheritdoc/>
		protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
		{
			base.OnPropertyChanged(change);
			if (change.Property == ElevationProperty || change.Property == IsShadowEnabledProperty || change.Property == ShadowColorProperty || change.Property == ShadowOpacityProperty)
				this.UpdateShadow();
		}

		private void UpdateShadow()
		{
			if (this.border is null)
				return;
			var color = this.ShadowColor;
			// The blur is taken from Elevation, and the colour keeps its RGB while its alpha is
			// scaled by ShadowOpacity. When disabled, the default empty BoxShadows is assigned, so
			// no shadow is drawn.
			this.border.BoxShadow = this.IsShadowEnabled
				? new BoxShadows(new BoxShadow { Blur = this.Elevation, Color = Color.FromArgb((byte)(this.ShadowOpacity * color.A), color.R, color.G, color.B) })
				: default;
		}
	}
}
