namespace QuaneniaSoftware.UI.Avalonia.Controls;

using QuaneniaSoftware.Properties.Fundamentals;
using global::Avalonia;
using global::Avalonia.Controls;
using System;

/// <summary>
/// Presents items using a multi-column layout.
/// </summary>
public class MultiColumnPanel : Panel {
  /// <summary>
  /// Identifies the <see cref="CanRemoveEmptyColumns"/> property.
  /// </summary>
  public static readonly StyledProperty<bool> CanRemoveEmptyColumnsProperty = AvaloniaProperty.Register<MultiColumnPanel, bool>(nameof(CanRemoveEmptyColumns), false);

  /// <summary>
  /// Identifies the <see cref="HorizontalSpacing"/> property.
  /// </summary>
  public static readonly StyledProperty<double> HorizontalSpacingProperty = AvaloniaProperty.Register<MultiColumnPanel, double>(nameof(HorizontalSpacing), 0);

  /// <summary>
  /// Identifies the <see cref="MinColumnWidth"/> property.
  /// </summary>
  public static readonly StyledProperty<double> MinColumnWidthProperty = AvaloniaProperty.Register<MultiColumnPanel, double>(nameof(MinColumnWidth), 0);

  /// <summary>
  /// Identifies the <see cref="MaxColumnCount"/> property.
  /// </summary>
  public static readonly StyledProperty<int> MaxColumnCountProperty = AvaloniaProperty.Register<MultiColumnPanel, int>(nameof(MaxColumnCount), 2);

  /// <summary>
  /// Identifies the <see cref="VerticalSpacing"/> property.
  /// </summary>
  public static readonly StyledProperty<double> VerticalSpacingProperty = AvaloniaProperty.Register<MultiColumnPanel, double>(nameof(VerticalSpacing), 0);

  /// <summary>
  /// Initializes the <see cref="MultiColumnPanel"/> class.
  /// </summary>
  static MultiColumnPanel() {
    // Any change to these properties can alter the column count and desired height, so each one
    // invalidates measure rather than only arrange.
    AffectsMeasure<MultiColumnPanel>(
      CanRemoveEmptyColumnsProperty,
      HorizontalSpacingProperty,
      MinColumnWidthProperty,
      MaxColumnCountProperty,
      VerticalSpacingProperty);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="MultiColumnPanel"/> class.
  /// </summary>
  public MultiColumnPanel() {
    AssemblyInfo.Instance.ValidateLicense(this);

    // Layout rounding keeps the rounded column X offsets and the right-aligned last column from
    // landing on fractional pixels.
    this.UseLayoutRounding = true;
  }

  #region Private Methods

  /// <summary>
  /// Returns the ideal number of columns given the specified width.
  /// </summary>
  /// <param name="width">The width.</param>
  /// <param name="maxColumnCount">The maximum column count.</param>
  private int GetIdealColumnCount(double width, int maxColumnCount) {
    // MaxColumnCount is clamped to at least 1, so a zero or negative setting still yields a single
    // column and never a division by zero in GetColumnWidth.
    var resultColumnCount = Math.Max(1, this.MaxColumnCount);
    // When empty columns may be removed, the child count also caps the columns, e.g. 3 children
    // with MaxColumnCount 5 give at most 3; with no children the cap is still 1.
    if (this.CanRemoveEmptyColumns)
      resultColumnCount = Math.Min(resultColumnCount, Math.Max(1, maxColumnCount));
    var minColumnWidth = this.MinColumnWidth;
    if (minColumnWidth > 0) {
      // Starting at 2 keeps one column available however narrow the width, and the first count
      // whose column would fall below the minimum stops the search at the previous count.
      for (var colCount = 2; colCount <= resultColumnCount; colCount++) {
        if (this.GetColumnWidth(width, colCount) < minColumnWidth)
          return colCount - 1;
      }
    }
    return resultColumnCount;
  }

  /// <summary>
  /// Returns the width to use for each column with the specified configuration.
  /// </summary>
  /// <param name="width">The width.</param>
  /// <param name="columnCount">The column count.</param>
  private double GetColumnWidth(double width, int columnCount) {
    // Spacing only sits between columns, e.g. width 310, 3 columns, spacing 5 gives (310 - 10) / 3
    // = 100; the result is floored at 0 when spacing exceeds the width.
    return Math.Max(0, (width - ((columnCount - 1) * this.HorizontalSpacing)) / columnCount);
  }

  /// <summary>
  /// Returns the size required by the panel.
  /// </summary>
  /// <param name="width">The width.</param>
  /// <param name="children">The children.</param>
  /// <param name="columnCount">The column count.</param>
  /// <param name="horizontalSpacing">The horizontal spacing.</param>
  /// <param name="verticalSpacing">The vertical spacing.</param>
  private Size GetSizeForColumnCount(double width, Controls children, int columnCount, double horizontalSpacing, double verticalSpacing) {
    var columnWidth = this.GetColumnWidth(width, columnCount);

    // Determine the minimum width of a column
    var minColumnWidth = this.MinColumnWidth;
    // Children are measured at the column width with unbounded height, so wrapping content reports
    // the height it needs inside one column.
    foreach (Control child in children) {
      child.Measure(new Size(columnWidth, double.PositiveInfinity));
      minColumnWidth = Math.Max(minColumnWidth, child.DesiredSize.Width);
    }

    // A child wider than the column raises every column's width, so the panel may ask for more
    // width than it was offered.
    var calcWidth = (minColumnWidth * columnCount) + (horizontalSpacing * Math.Max(0, columnCount - 1));

    // Determine the height based off of a total divided among columns
    var totalChildHeight = 0d;
    foreach (Control child in children)
      totalChildHeight += child.DesiredSize.Height;
    // With one column the height is simply the stacked children plus the spacing between them;
    // zero children give a negative result that the layout system is left to handle.
    var calcHeight = totalChildHeight + (verticalSpacing * (children.Count - 1));
    if (columnCount > 1) {
      calcHeight = 0;
      var columnIndex = 0;
      var columnHeight = 0d;
      // The target per-column height counts one spacing per child and is at least 1, e.g. heights
      // totalling 300, 4 children, spacing 10, 2 columns give (300 + 40) / 2 = 170.
      var totalHeight = Math.Max(1, (totalChildHeight + (verticalSpacing * children.Count)) / columnCount);
      for (var index = 0; index < children.Count; index++) {
        var child = children[index];
        // A column breaks once it reaches the target, or before the last child while a later
        // column is still free, so a trailing item is not left alone at the bottom of a column
        // that could spill into the next.
        if ((columnHeight >= totalHeight) || ((index > 0) && (columnIndex < columnCount - 1) && (index == children.Count - 1))) {
          // The trailing spacing added after the final child of a column is removed before
          // comparing heights.
          calcHeight = Math.Max(calcHeight, Math.Max(0, columnHeight - verticalSpacing));
          if (columnIndex < columnCount - 1) {
            columnIndex++;
            columnHeight = 0;
          }
        }
        // Each child contributes its height plus a spacing, and the last column absorbs every
        // remaining child.
        columnHeight += child.DesiredSize.Height + verticalSpacing;
      }
      calcHeight = Math.Max(calcHeight, Math.Max(0, columnHeight - verticalSpacing));
    }

    return new Size(calcWidth, calcHeight);
  }

  /// <summary>
  /// Arranges the children.
  /// </summary>
  /// <param name="size">The size.</param>
  /// <param name="children">The children.</param>
  /// <param name="columnCount">The column count.</param>
  /// <param name="horizontalSpacing">The horizontal spacing.</param>
  /// <param name="verticalSpacing">The vertical spacing.</param>
  /// <param name="childBounds">The rectangle for each child.</param>
  private int PerformArrange(Size size, Controls children, int columnCount, double horizontalSpacing, double verticalSpacing, Rect[]? childBounds) {
    var columnWidth = this.GetColumnWidth(size.Width, columnCount);

    var columnIndex = 0;
    var columnHeight = 0d;
    for (var index = 0; index < children.Count; index++) {
      var child = children[index];
      // A column breaks only when it already holds something and the next child would overflow the
      // given height, so an oversized child still gets placed and the last column takes all
      // leftovers.
      if ((columnHeight > 0) && ((columnIndex < columnCount - 1) && (columnHeight + child.DesiredSize.Height > size.Height))) {
        columnIndex++;
        columnHeight = 0;
      }
      // The last column is pinned to the right edge so rounding never leaves a gap there; the
      // others are rounded away from zero to whole units.
      var x = (columnIndex == columnCount - 1 ? size.Width - columnWidth : Math.Round(columnIndex * (columnWidth + horizontalSpacing), MidpointRounding.AwayFromZero));
      if (childBounds != null)
        childBounds[index] = new Rect(x, columnHeight, columnWidth, child.DesiredSize.Height);
      columnHeight += child.DesiredSize.Height + verticalSpacing;
    }

    // Returns the number of columns actually used, which can be below columnCount when the
    // children fit in fewer columns.
    return columnIndex + 1;
  }

  #endregion

  #region Public Properties

  /// <summary>
  /// Gets or sets a value indicating whether empty columns should be removed.
  /// </summary>
  /// <value><see langword="true"/> if empty columns should be removed; otherwise, <see langword="false"/>.</value>
  public bool CanRemoveEmptyColumns {
    get => GetValue<bool>(CanRemoveEmptyColumnsProperty);
    set => SetValue<bool>(CanRemoveEmptyColumnsProperty, value);
  }

  /// <summary>
  /// Gets or sets the amount of horizontal spacing between columns.
  /// </summary>
  /// <value>The amount of horizontal spacing between columns.</value>
  public double HorizontalSpacing {
    get => GetValue<double>(HorizontalSpacingProperty);
    set => SetValue<double>(HorizontalSpacingProperty, value);
  }

  /// <summary>
  /// Gets or sets the amount of minimum width for each column.
  /// </summary>
  /// <value>The minimum width of each column.</value>
  public double MinColumnWidth {
    get => GetValue<double>(MinColumnWidthProperty);
    set => SetValue<double>(MinColumnWidthProperty, value);
  }

  /// <summary>
  /// Gets or sets the maximum number of columns allowed.
  /// </summary>
  /// <value>The maximum number of columns allowed.</value>
  public int MaxColumnCount {
    get => GetValue<int>(MaxColumnCountProperty);
    set => SetValue<int>(MaxColumnCountProperty, value);
  }

  /// <summary>
  /// Gets or sets the amount of vertical spacing between rows.
  /// </summary>
  /// <value>The amount of vertical spacing between rows.</value>
  public double VerticalSpacing {
    get => GetValue<double>(VerticalSpacingProperty);
    set => SetValue<double>(VerticalSpacingProperty, value);
  }

  #endregion

  #region Base Class Property/Method Overrides

  /// <summary>
  /// Arranges the content of a <see cref="Panel"/>.
  /// </summary>
  /// <param name="finalSize">The size that this panel should use to arrange its child elements.</param>
  protected override Size ArrangeOverride(Size finalSize) {
    var children = this.Children;

    // The child count is passed as the cap so removal of empty columns never plans more columns
    // than children.
    var maxColumnCount = this.GetIdealColumnCount(finalSize.Width, children.Count);
    var horizontalSpacing = this.HorizontalSpacing;
    var verticalSpacing = this.VerticalSpacing;

    var childBounds = new Rect[children.Count];

    // The first pass finds how many columns the children really fill at this height.
    var columnCount = this.PerformArrange(finalSize, children, maxColumnCount, horizontalSpacing, verticalSpacing, childBounds);

    // Only remove empty columns if allowed and we actually used fewer columns than allowed
    if ((this.CanRemoveEmptyColumns) && (columnCount < maxColumnCount))
      this.PerformArrange(finalSize, children, columnCount, horizontalSpacing, verticalSpacing, childBounds);

    // Children are arranged only after any second pass, so the bounds from the reduced column
    // count replace those from the first pass.
    for (var index = 0; index < children.Count; index++)
      children[index].Arrange(childBounds[index]);

    return finalSize;
  }

  /// <summary>
  /// Measures the children of a <see cref="Panel"/> in anticipation of arranging them during the <see cref="Panel.ArrangeOverride"/> pass.
  /// </summary>
  /// <param name="availableSize">The size that this method should use to measure child elements.</param>
  protected override Size MeasureOverride(Size availableSize) {
    var children = this.Children;

    var maxColumnCount = this.GetIdealColumnCount(availableSize.Width, children.Count);
    var horizontalSpacing = this.HorizontalSpacing;
    var verticalSpacing = this.VerticalSpacing;

    // The first size is computed against the full planned column count to learn the height a
    // balanced flow needs.
    var size1 = this.GetSizeForColumnCount(availableSize.Width, children, maxColumnCount, horizontalSpacing, verticalSpacing);

    // A dry run with no bounds array tests the flow at that height to count the columns actually
    // used.
    var columnCount = this.PerformArrange(new Size(availableSize.Width, size1.Height), children, maxColumnCount, horizontalSpacing, verticalSpacing, null);

    // Only remove empty columns if allowed and we actually used fewer columns than allowed
    if ((this.CanRemoveEmptyColumns) && (columnCount < maxColumnCount)) {
      // With fewer columns in use, remeasuring widens each column and recomputes both width and
      // height for that count.
      var size2 = this.GetSizeForColumnCount(availableSize.Width, children, columnCount, horizontalSpacing, verticalSpacing);
      return size2;
    }

    return size1;
  }

  #endregion
}
