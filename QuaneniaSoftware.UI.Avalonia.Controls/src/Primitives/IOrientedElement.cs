using Avalonia;
using Avalonia.Layout;

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives
{
	/// <summary>
	/// An element that lays out along one axis: the extent runs along <see cref="Orientation"/>,
	/// the ascent across it.
	/// </summary>
	public interface IOrientedElement
	{
		Orientation Orientation { get; }
	}

	/// <summary>
	/// Reads and builds sizes and rects in extent/ascent terms for an <see cref="IOrientedElement"/>.
	/// </summary>
	public static class OrientedElementExtensions
	{
		private static bool IsHorizontal(IOrientedElement element) => element.Orientation == Orientation.Horizontal;

		public static double GetSizeExtent(this IOrientedElement element, Size size) => IsHorizontal(element) ? size.Width : size.Height;

		public static double GetSizeAscent(this IOrientedElement element, Size size) => IsHorizontal(element) ? size.Height : size.Width;

		public static Size CreateSize(this IOrientedElement element, double extent, double ascent)
			=> IsHorizontal(element) ? new Size(extent, ascent) : new Size(ascent, extent);

		public static Rect CreateRect(this IOrientedElement element, double x, double y, double extent, double ascent)
			=> IsHorizontal(element) ? new Rect(x, y, extent, ascent) : new Rect(y, x, ascent, extent);
	}
}
