/*
 * Code-behind for an Avalonia user control that builds its view model from the main window's
 * OBDEREN4162 product instance and sets it as the DataContext. Enter key presses in text boxes are
 * passed on to that view model. It also holds a fixed set of five sample points and methods that
 * draw onto the canvas named GraphCanvas. DrawGraph clears that canvas, draws the three axes with
 * DrawAxes, then plots each point with DrawPoint.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Platform;
using Avalonia.Layout;
using System.Collections.Generic;
using Power_EvalXpress.OBDEREN4162;

namespace Power_EvalXpress
{
    public partial class JEITALTC4162 : UserControl
    {
        /// <summary>
        /// Sample points in which X picks a column, while Y and Z are pixel heights measured up
        /// from the baseline at y 350.
        /// </summary>
        private List<DataPoint> _dataPoints;
        private RootViewModelOBDEREN4162 obderen4162;
        private JEITALTC4162ViewModel jEITALTC4162ViewMode;
        public JEITALTC4162()
        {
            InitializeComponent();

            // Takes the product instance from the first registered window's view model; this
            // assumes that window is a MainWindowViewModel holding an OBDEREN4162 root, otherwise
            // obderen4162 ends up null.
            obderen4162 = ((DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelOBDEREN4162);
            // The view model is built before DataContext is assigned, so the XAML bindings resolve
            // against this instance.
            jEITALTC4162ViewMode = new JEITALTC4162ViewModel(obderen4162);
            DataContext = jEITALTC4162ViewMode;

            // X runs from 0 to 4, which maps to pixels 50 to 450, inside the axes that span 50 to
            // 550.
            _dataPoints = new List<DataPoint>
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
            // Clearing first stops repeated calls from stacking duplicate shapes on the canvas.
            canvas.Children.Clear();

            // Draw X, Y, Z Axes
            DrawAxes(canvas);

            // Draw points
            foreach (var point in _dataPoints)
            {
                DrawPoint(canvas, point);
            }
        }

        /// <summary>
        /// All coordinates are fixed pixels and do not scale with the canvas size. The baseline
        /// runs from x 50 to 550 at y 350, and the vertical axes stand at x 50 and x 550, spanning
        /// y 50 to 350.
        /// </summary>
        private void DrawAxes(Canvas canvas)
        {
            // Draw X Axis
            var xAxis = new Line
            {
                StartPoint = new Point(50, 350),
                EndPoint = new Point(550, 350),
                Stroke = Brushes.Black,
                StrokeThickness = 2
            };
            canvas.Children.Add(xAxis);
            DrawLabel(canvas, "X Axis", new Point(300, 370));

            // Draw Y Axis
            var yAxis = new Line
            {
                StartPoint = new Point(50, 50),
                EndPoint = new Point(50, 350),
                Stroke = Brushes.Black,
                StrokeThickness = 2
            };
            canvas.Children.Add(yAxis);
            DrawLabel(canvas, "Y Axis", new Point(10, 200));

            // Draw Z Axis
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
            // The label is placed by a Margin offset from the canvas's top-left corner, so the
            // given position is its top-left corner.
            var textBlock = new TextBlock
            {
                Text = text,
                Foreground = Brushes.Black,
                FontSize = 14,
                Margin = new Thickness(position.X, position.Y, 0, 0)
            };
            canvas.Children.Add(textBlock);
        }

        private void DrawPoint(Canvas canvas, DataPoint point)
        {
            // For example, X=1, Y=70, Z=90 gives x=150, yTop=280 and yBottom=260, so the red line
            // rises 20 pixels above the dot because Z exceeds Y.
            var x = 50 + point.X * 100;
            var yTop = 350 - point.Y;
            var yBottom = 350 - point.Z;

            // Draw point on X-Y plane
            var ellipse = new Ellipse
            {
                Width = 5,
                Height = 5,
                Fill = Brushes.Blue,
                Margin = new Thickness(x - 2.5, yTop - 2.5, 0, 0)
            };
            // Subtracting 2.5 from each margin, half the 5-pixel size, centres the dot on (x,
            // yTop).
            canvas.Children.Add(ellipse);

            // Draw vertical line for Z-axis
            var zLine = new Line
            {
                StartPoint = new Point(x, yTop),
                EndPoint = new Point(x, yBottom),
                Stroke = Brushes.Red,
                StrokeThickness = 1
            };
            canvas.Children.Add(zLine);
        }

        private void Binding(object sender, KeyEventArgs e)
        {
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            
            // Only Enter is handled here, and every other key is ignored.
            if (e.Key == Key.Enter)
            {
                // Cast sender to TextBox if you need to update specific TextBox
                if (sender is TextBox textBox)
                {
                    // The text box's Name tells the view model which field was committed.
                    jEITALTC4162ViewMode.EnterKey(textBox.Name);
                }
            }

        }
    }
}
