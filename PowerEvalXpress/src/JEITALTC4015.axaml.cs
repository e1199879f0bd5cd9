/*
 * Builds the view model for this control from the OBDEREN4015 product root of the first registered
 * window, sets it as the DataContext, and passes Enter presses in any text box to it by that box's
 * name. It also holds five sample points and can plot them on the canvas named GraphCanvas. The
 * plot clears the canvas, draws three fixed axes, then draws each point as a blue dot with a red
 * vertical segment to its Z height.
 */
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Controls.Shapes;
using Power_EvalXpress.OBDEREN4015;
using Avalonia;

namespace Power_EvalXpress;

public partial class JEITALTC4015 : UserControl
{
    private List<DataPoint> _dataPoints1;
    private RootViewModelOBDEREN4015 OBDEREN4015;
    private JEITALTC4015ViewModel jEITALTC4015ViewMode;

    public JEITALTC4015()
    {
        InitializeComponent();
        // Assumes the first registered window's view model is a MainWindowViewModel whose product
        // is the OBDEREN4015 root.
        OBDEREN4015 = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as Power_EvalXpress.OBDEREN4015.RootViewModelOBDEREN4015;
        // The view model is built from the resolved root before it becomes the DataContext, so
        // bindings resolve against a view model that already has its root.
        jEITALTC4015ViewMode = new(OBDEREN4015);
        DataContext = jEITALTC4015ViewMode;

 // X values are column indexes, and Y and Z are used directly as pixel offsets above the x-axis.
 _dataPoints1 = new List<DataPoint>
   {
        new DataPoint { X = 0, Y = 50, Z = 100 },
        new DataPoint { X = 1, Y = 70, Z = 90 },
        new DataPoint { X = 2, Y = 60, Z = 80 },
        new DataPoint { X = 3, Y = 90, Z = 70 },
        new DataPoint { X = 4, Y = 100, Z = 60 }
    };
    }

    private void DrawGraph()
    {
        var canvas = this.FindControl<Canvas>("GraphCanvas");
        // Clearing first keeps repeated draws from stacking old shapes, and adding the axes before
        // the points keeps the points on top.
        canvas.Children.Clear();
        DrawAxes(canvas);

        foreach (var point in _dataPoints1)
        {
            DrawPoint(canvas, point);
        }
    }

    private void DrawAxes(Canvas canvas)
    {
        // The plot area spans canvas x 50–550 and y 50–350, and the Z axis on the right edge
        // shares the Y range.
        var xAxis = new Line
        {
            StartPoint = new Point(50, 350), // Bottom-left corner
            EndPoint = new Point(550, 350),
            Stroke = Brushes.Black,
            StrokeThickness = 2
        };
        canvas.Children.Add(xAxis);
        DrawLabel(canvas, "X Axis", new Point(300, 370));

        var yAxis = new Line
        {
            StartPoint = new Point(50, 50),
            EndPoint = new Point(50, 350),
            Stroke = Brushes.Black,
            StrokeThickness = 2
        };
        canvas.Children.Add(yAxis);
        DrawLabel(canvas, "Y Axis", new Point(10, 200));

        var zAxis = new Line
        {
            StartPoint = new Point(550, 50),
            EndPoint = new Point(550, 350),
            Stroke = Brushes.Black,
            StrokeThickness = 2
        };
        canvas.Children.Add(zAxis);
        DrawLabel(canvas, "Z Axis", new Point(560, 200));
    }

    private void DrawLabel(Canvas canvas, string text, Point position)
    {
        // The label is placed by its Margin offset from the canvas origin.
        var label = new TextBlock
        {
            Text = text,
            Margin = new Thickness(position.X, position.Y, 0, 0),
            Foreground = Brushes.Black,
            FontSize = 14,
        };
        canvas.Children.Add(label);
    }

    private void DrawPoint(Canvas canvas, DataPoint point)
    {
        // Scale points to fit the canvas
        double scaledX = 50 + point.X * 100;
        // Y and Z are not scaled. For X=3, Y=90, Z=70: scaledX=350, scaledY=260, scaledZ=280.
        // Values above 300 would fall above the axes.
        double scaledY = 350 - (point.Y);
        double scaledZ = 350 - (point.Z);

        // Draw a point
        var ellipse = new Ellipse
        {
            Width = 5,
            Height = 5,
            Fill = Brushes.Blue,
            Margin = new Thickness(scaledX - 2.5, scaledY - 2.5, 0, 0)
        };

        // Draw a vertical line representing Z
        var line = new Line
        {
            StartPoint = new Point(scaledX, scaledY),
            EndPoint = new Point(scaledX, scaledZ), // Same X, but Z position
            Stroke = Brushes.Red,
            StrokeThickness = 1
        };

        // The ellipse margin subtracts half its 5-pixel size, so the dot is centred on the point.
        canvas.Children.Add(ellipse);
        canvas.Children.Add(line);
    }

    private void Binding(object sender, KeyEventArgs e)
    {

    }

    private void TextBox_KeyDown(object? sender, KeyEventArgs e)
    {

        if (e.Key == Key.Enter)
        {
            if (sender is TextBox ele)
            {

                // Only Enter is handled, and the box's Name tells the view model which field was
                // committed.
                jEITALTC4015ViewMode.EnterKey(ele.Name);

            }
        }
    }
}
