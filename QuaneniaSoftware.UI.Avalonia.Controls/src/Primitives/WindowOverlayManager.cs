using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Layout;
using Avalonia.VisualTree;

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives
{
	/// <summary>
	/// Shows <see cref="OverlayHost"/> instances over a top level, in its overlay layer, each one
	/// sized to the whole top level; keeps one manager per top level.
	/// </summary>
	public sealed class WindowOverlayManager
	{
		private static readonly ConditionalWeakTable<TopLevel, WindowOverlayManager> managers = new();

		private readonly List<OverlayHost> overlays = new();

		private WindowOverlayManager() { }

		/// <summary>Gets the overlays shown, oldest first.</summary>
		public IReadOnlyList<OverlayHost> Overlays => this.overlays;

		/// <summary>Finds the manager of a top level that has shown an overlay.</summary>
		public static bool TryFind(TopLevel? topLevel, [NotNullWhen(true)] out WindowOverlayManager? manager)
		{
			manager = null;
			return topLevel is not null && managers.TryGetValue(topLevel, out manager);
		}

		/// <summary>Shows the overlay over the top level.</summary>
		public static void Show(TopLevel topLevel, OverlayHost overlayHost)
		{
			var layer = OverlayLayer.GetOverlayLayer(topLevel) ?? throw new System.InvalidOperationException("The top level has no overlay layer.");
			managers.GetValue(topLevel, _ => new WindowOverlayManager()).overlays.Add(overlayHost);
			overlayHost.Bind(Layoutable.WidthProperty, topLevel.GetObservable(Visual.BoundsProperty, b => b.Width));
			overlayHost.Bind(Layoutable.HeightProperty, topLevel.GetObservable(Visual.BoundsProperty, b => b.Height));
			layer.Children.Add(overlayHost);
		}

		/// <summary>Hides an overlay shown over the top level.</summary>
		public static void Hide(TopLevel topLevel, OverlayHost overlayHost)
		{
			if (!TryFind(topLevel, out var manager) || !manager.overlays.Remove(overlayHost))
				return;
			(overlayHost.GetVisualParent() as Panel)?.Children.Remove(overlayHost);
			overlayHost.ClearValue(Layoutable.WidthProperty);
			overlayHost.ClearValue(Layoutable.HeightProperty);
		}
	}
}
