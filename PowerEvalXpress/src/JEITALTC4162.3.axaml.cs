/*
 * Static Avalonia templates for drawing a chart grid by hand: value-axis captions, gray horizontal
 * and vertical grid lines and their hosting canvases, and temperature-step captions. Being static,
 * each template is built once and shared by every instance of the control, and each call creates
 * fresh controls per item. The value captions bind to the item itself, while temperature captions
 * read its TempLbl property.
 */
using System.Text.Json;
using System.Threading.Channels;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LiveChartsCore;
using LiveChartsCore.Defaults;
using LiveChartsCore.SkiaSharpView;
using Material.Icons;
using Power_EvalXpress.OBDEREN4162.ViewModels;
using Power_EvalXpress.Register_Common;
using SkiaSharp;
using static System.Net.Mime.MediaTypeNames;

namespace Power_EvalXpress;

public partial class JEITALTC4162 : UserControl
{
    // Caption for each row of the value axis.
    private static readonly IDataTemplate RowValueLabelTemplate = new FuncDataTemplate<object>((item, scope) => new Label
    {
        Height = 23,
        Margin = new Thickness(0),
        [!ContentControl.ContentProperty] = new Binding()
    });

    // One horizontal grid line per row.
    private static readonly IDataTemplate HorizontalGridLineTemplate = new FuncDataTemplate<object>((item, scope) => new Line
    {
        Margin = new Thickness(0, 0, 0, 23),
        Stroke = Brushes.Gray,
        StrokeThickness = 1,
        StartPoint = new Point(0, 0),
        EndPoint = new Point(1120, 0)
    });

    /// <summary>
    /// Canvas host for the horizontal lines; at 1928 by 600 it is wider than each 1120-unit line,
    /// so no line is cut off.
    /// </summary>
    private static readonly ITemplate<Panel> HorizontalGridPanelTemplate = new FuncTemplate<Panel>(() => new Canvas
    {
        Width = 1928,
        Height = 600
    });

    // One vertical grid line per temperature step.
    private static readonly IDataTemplate VerticalGridLineTemplate = new FuncDataTemplate<object>((item, scope) => new Line
    {
        Stroke = Brushes.Gray,
        StrokeThickness = 1,
        StartPoint = new Point(0, 10),
        EndPoint = new Point(0, 470)
    });

    /// <summary>
    /// Same-sized canvas for the vertical lines, each 460 units tall (10 to 470), well inside the
    /// 600 height.
    /// </summary>
    private static readonly ITemplate<Panel> VerticalGridPanelTemplate = new FuncTemplate<Panel>(() => new Canvas
    {
        Width = 1928,
        Height = 600
    });

    // Caption for each temperature step.
    private static readonly IDataTemplate TemperatureLabelTemplate = new FuncDataTemplate<object>((item, scope) => new Label
    {
        Width = 30,
        HorizontalContentAlignment = HorizontalAlignment.Left,
        [!ContentControl.ContentProperty] = new Binding("TempLbl")
    });

    /// <summary>
    /// An empty Binding shows the item itself as the caption, so a plain number or string list
    /// works directly; its 22.5 height differs from the 23 of the row captions.
    /// </summary>
    private static readonly IDataTemplate AxisValueLabelTemplate = new FuncDataTemplate<object>((item, scope) => new Label
    {
        Height = 22.5,
        Margin = new Thickness(0),
        [!ContentControl.ContentProperty] = new Binding()
    });
}
