/*
 * Code-behind for a filter-settings view in which four draggable knobs (high-frequency gain/pole,
 * low-frequency gain, EF and zero-frequency) are moved across a shared canvas to reshape filter
 * curves. Pressing a knob records where every knob sits and where the pointer went down, and sets
 * a drag flag. Each move handler then adds the pointer's offset to its knob's recorded position,
 * clamps the result to a range derived from the view model's frequency and dB mappings, moves the
 * knob and passes the clamped point to the view model. The view model draws through the two
 * callbacks given to it in the constructor, and releasing the pointer clears the drag state and
 * the temporary range lines.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Styling;
using Microsoft.VisualBasic.CompilerServices;
using Power_EvalXpress.Views;

namespace Power_EvalXpress
{
    public partial class FilterSettings : UserControl
    {
        /// <summary>
        /// Built in the constructor; supplies the coordinate mappings, the filter mode and the
        /// curve-update methods that all drag handlers use.
        /// </summary>
        private FilterSettingViewModel viewModel;
        /// <summary>
        /// Set on press and cleared on release; every move handler does nothing while it is false.
        /// </summary>
        private bool isdrag;
        /// <summary>
        /// Pointer position in FullCanvas coordinates at press time; each move handler subtracts it
        /// to get the drag offset.
        /// </summary>
        private Point Canvas_position;
        /// <summary>
        /// Top-left positions of the four knobs captured at press time, in the order HF gain/pole,
        /// LF gain, EF and zero frequency.
        /// </summary>
        private Point initialPos;
        private Point initialPos1;
        private Point initialPos2;
        private Point initialPos3;
        /// <summary>
        /// Converted with Conversions.ToInteger wherever it indexes a row of the declaration tables
        /// or is passed to the conversion routines.
        /// </summary>
        private string Name="0";

        public FilterSettings()
        {
            InitializeComponent();
            // Requires windows[0] to be a MainWindowViewModel; otherwise the `as` cast yields null
            // and reading ProductInstance throws.
            RootViewModelADP1055 rootViewModel = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            // Hands the view model callbacks so it can draw onto, and clear, this view's canvases
            // without referencing the controls.
            viewModel = new FilterSettingViewModel(rootViewModel, DrawLines,CleareCanvas);
            DataContext = viewModel;
        }

        /// <summary>
        /// Only the pen's brush and thickness are carried over to the Line shape. A status of 0
        /// targets MainCanvas, 1 targets RangeCanvas, and any other value draws nothing.
        /// </summary>
        private void DrawLines(Point startPoint, Point endPoint, Pen pen, int status)
        {
            if (status == 0)
            {
                Avalonia.Controls.Shapes.Line line = new Avalonia.Controls.Shapes.Line
                {
                    StartPoint = startPoint,
                    EndPoint = endPoint,
                    Stroke = pen.Brush,
                    StrokeThickness = pen.Thickness
                };

                // 将线条添加到 MainCanvas
                MainCanvas.Children.Add(line);
            }
            else if (status == 1)
            {
                Avalonia.Controls.Shapes.Line line = new Avalonia.Controls.Shapes.Line
                {
                    StartPoint = startPoint,
                    EndPoint = endPoint,
                    Stroke = pen.Brush,
                    StrokeThickness = pen.Thickness
                };

                // 将线条添加到 RangeCanvas
                RangeCanvas.Children.Add(line);
            }
        }

        /// <summary>
        /// Clears only MainCanvas; lines drawn on RangeCanvas remain until the pointer is released.
        /// </summary>
        private void CleareCanvas()
        {
            MainCanvas.Children.Clear();
        }

        private void Canvas_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            // 获取按下鼠标左键时的坐标
            initialPos = new Point(Canvas.GetLeft(CndHFGFCanvas), Canvas.GetTop(CndHFGFCanvas));
            // Every knob is captured on each press, whichever knob was hit, so any move handler
            // can compute its offset from the same press.
            initialPos1 = new Point(Canvas.GetLeft(CndLFGCanvas), Canvas.GetTop(CndLFGCanvas));
            initialPos2 = new Point(Canvas.GetLeft(CndEFCanvas), Canvas.GetTop(CndEFCanvas));
            initialPos3 = new Point(Canvas.GetLeft(CndZFCanvas), Canvas.GetTop(CndZFCanvas));

            Canvas_position = new Point(0, 0);
            // 绑定 canvas，是为了获取鼠标在 canvas 内的点击位置的坐标
            Canvas_position = e.GetPosition(FullCanvas);
            // The label is shown only while dragging and hidden again in Canvas_PointerReleased.
            isdrag = true;
            ReadingLbl.IsVisible = true;
        }

        private void Canvas_PointerMoved(object sender, PointerEventArgs e)
        {            
            // 绑定 canvas，是为了获取鼠标在 canvas 内的点击位置的坐标
            Point pos = e.GetPosition(FullCanvas);
            double pos_X = pos.X;
            double pos_Y = pos.Y;

            double CursorInitialPosY = initialPos.Y;
            double CursorInitialPosX = initialPos.X;

            // Offset of the pointer since the press; adding it to the knob's captured position
            // makes the knob follow the pointer.
            double pos_Y_drag = pos_Y - Canvas_position.Y;
            double pos_X_drag = pos_X - Canvas_position.X;

            if (isdrag)
            {
                // 实现跟随鼠标移动
                double final_x = pos_X_drag + initialPos.X;
                double final_y = pos_Y_drag + initialPos.Y;

                // The bounds come from R_2_HG evaluated at codes 255 and 1 for the current filter
                // mode's pole and zero entries, then mapped to canvas Y.
                double Min_Y = viewModel.Db_2_Y(md_Conversion.R_2_HG(Conversions.ToInteger(Name), md_Declarations.Au_PoleFreq[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)], md_Declarations.Bu_ZeroFreq[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)], 255));
                double Max_Y = viewModel.Db_2_Y(md_Conversion.R_2_HG(Conversions.ToInteger(Name), md_Declarations.Au_PoleFreq[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)], md_Declarations.Bu_ZeroFreq[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)], 1));
                double Min_X = viewModel.F_2_X(md_Conversion.R_2_PF(Conversions.ToInteger(Name), 0.9765625F)); // Np

                // Each range Point is used as a (min, max) pair and not as a coordinate.
                // Conversions.ToInteger rounds the start values to whole pixels.
                Point Y_range = new Point(Conversions.ToInteger(viewModel.F_2_X(md_Conversion.R_2_PF(Conversions.ToInteger(Name), 0.9765625F))), Conversions.ToInteger(Min_Y));
                // The width is the X distance between two frequency mappings for row 0, added to
                // this row's starting X.
                Point X_range = new Point(Y_range.X, Y_range.X + viewModel.F_2_X(viewModel.R_2_PF(0, 0.2265625F)) - viewModel.F_2_X(viewModel.R_2_PF(0, 0.9765625F)));  // 计算得到的X范围，即界面上的横坐标
                Point Y_range1 = new Point(Y_range.Y, Y_range.Y + (Max_Y - Min_Y));

                double current_y = pos_Y_drag + initialPos.Y + 28;  // 28是将鼠标点击修改到旋钮的中心
                double current_x = pos_X_drag + initialPos.X + 28;  // 28是将鼠标点击修改到旋钮的中心

                // Example: with X_range (40, 220), a drag giving current_x 250 is clamped to 220,
                // and the knob's Left becomes 192.
                if (current_x < X_range.X) current_x = X_range.X;
                if (current_x > X_range.Y) current_x = X_range.Y;
                if (current_y < Y_range1.X) current_y = Y_range1.X;
                if (current_y > Y_range1.Y) current_y = Y_range1.Y;

                Canvas.SetLeft(CndHFGFCanvas, current_x - 28);
                Canvas.SetTop(CndHFGFCanvas, current_y - 28);

                pos = new Point(current_x, current_y);
                // The view model receives the knob centre, clamped to the range, rather than the
                // raw pointer position.
                viewModel.updateCurvesFromHFGPF(pos);
            }
        }

        private void CndLFGCanvas_PointerMoved(object sender, PointerEventArgs e)
        {
            // 绑定 canvas，是为了获取鼠标在 canvas 内的点击位置的坐标
            Point pos = e.GetPosition(FullCanvas);

            double pos_X = pos.X;
            double pos_Y = pos.Y;

            double CursorInitialPosY = initialPos1.Y;
            double CursorInitialPosX = initialPos1.X;

            double pos_Y_drag = pos_Y - Canvas_position.Y;
            double pos_X_drag = pos_X - Canvas_position.X;

            if (isdrag)
            {
                // 实现跟随鼠标移动
                double initialPosY = Canvas.GetTop(CndLFGCanvas);

                // Only its Y component is used; it is the canvas Y of R_2_LG at code 255.
                Point Y_range = new Point(Conversions.ToInteger(viewModel.F_2_X(10)),
                                            Conversions.ToInteger(viewModel.Db_2_Y(md_Conversion.R_2_LG(Conversions.ToInteger(Name), 255))));

                // The span runs from that Y by the distance between the dB mappings of codes 1 and
                // 255 on row 0.
                Point Y_range1 = new Point(Y_range.Y, Y_range.Y + viewModel.Db_2_Y(viewModel.R_2_LG(0, 1)) - viewModel.Db_2_Y(viewModel.R_2_LG(0, 255)));  // 显示坐标Y向量

                double current_y = pos_Y_drag + initialPos1.Y + 30;  // 30是将鼠标点击修改到旋钮的中心

                if (current_y < Y_range1.X) current_y = Y_range1.X;
                if (current_y > Y_range1.Y) current_y = Y_range1.Y;

                Canvas.SetTop(CndLFGCanvas, current_y - 30);

                // The LF knob moves only vertically, so the raw pointer X is passed on unchanged.
                pos = new Point(pos_X, current_y);
                viewModel.updateCurvesFromLFG(pos);
            }
        }

        private void CndEFCanvas_PointerMoved(object sender, PointerEventArgs e)
        {
            Point pos = e.GetPosition(FullCanvas);

            double pos_X = pos.X;
            double pos_Y = pos.Y;

            double CursorInitialPosY = initialPos2.Y;
            double CursorInitialPosX = initialPos2.X;

            double pos_Y_drag = pos_Y - Canvas_position.Y;
            double pos_X_drag = pos_X - Canvas_position.X;

            if (isdrag)
            {
                // The knob is first moved and the curve updated with the unclamped pointer
                // position. The clamped update below runs afterwards, so the knob and view model
                // end at the clamped position.
                Canvas.SetLeft(CndEFCanvas, pos_X_drag + initialPos2.X);

                viewModel.updateCurvesFromEF(pos);

                // 实现跟随鼠标移动
                double initialPosX = Canvas.GetLeft(CndEFCanvas);
                Point Y_range = new Point(viewModel.F_2_X(md_Conversion.R_2_PF(Conversions.ToInteger(Name), 0.9921875f)), pos_Y);
                // Horizontal range for the EF knob; its Y is never changed, and the pointer's raw
                // Y is passed to the view model.
                Point X_range = new Point(Y_range.X, Y_range.X + viewModel.F_2_X(viewModel.R_2_PF(0, 0.00390625f)) - viewModel.F_2_X(viewModel.R_2_PF(0, 0.9921875f)));

                double current_x = pos_X_drag + initialPos2.X + 30;  // 30是将鼠标点击修改到旋钮的中心

                if (current_x < X_range.X) current_x = X_range.X;
                if (current_x > X_range.Y) current_x = X_range.Y;

                Canvas.SetLeft(CndEFCanvas, current_x - 30);

                pos = new Point(current_x, pos_Y);
                viewModel.updateCurvesFromEF(pos);
            }
        }

        private void CndZFCanvas_PointerMoved(object sender, PointerEventArgs e)
        {
            // 绑定 canvas，是为了获取鼠标在 canvas 内的点击位置的坐标
            Point pos = e.GetPosition(FullCanvas);

            double pos_X = pos.X;
            double pos_Y = pos.Y;

            double CursorInitialPosY = initialPos3.Y;
            double CursorInitialPosX = initialPos3.X;

            double pos_Y_drag = pos_Y - Canvas_position.Y;
            double pos_X_drag = pos_X - Canvas_position.X;

            if (isdrag)
            {
                // X is fixed at the mapped zero frequency for this mode and row, so the
                // zero-frequency knob travels only vertically along that line.
                pos_X = (double)viewModel.F_2_X(md_Declarations.ZeroFreq[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)]);

                double initialPosX = Canvas.GetLeft(CndZFCanvas);
                double initialPosY = Canvas.GetTop(CndZFCanvas);
                // Only ZF_pos.Y, the mapped HF gain, is used below, as the upper bound of the
                // range.
                Point ZF_pos = new Point(Conversions.ToInteger(viewModel.F_2_X(md_Conversion.R_2_PF(Conversions.ToInteger(Name), 0.9921875f))),
                                         Conversions.ToInteger(viewModel.Db_2_Y(md_Declarations.HFGain[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)])));

                double ZF_Move_MaxY = viewModel.calc_ZF_Move_MaxY(md_Conversion.R_2_PF(Conversions.ToInteger(Name), 0.9921875f), md_Declarations.Au_PoleFreq[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)], md_Declarations.Cu_HFGain[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)], md_Declarations.Bu_ZeroFreq[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)]);

                // The lower bound adds the view model's computed maximum travel and subtracts the
                // Y of the HF gain plus one.
                Point Y_range = new Point(ZF_pos.Y, ZF_pos.Y + ZF_Move_MaxY - viewModel.Db_2_Y(md_Declarations.HFGain[Conversions.ToInteger(viewModel.FilterMode), Conversions.ToInteger(Name)] + 1));

                double current_y = pos_Y_drag + initialPos3.Y + 15;  // 15是将鼠标点击修改到旋钮的中心

                if (current_y < Y_range.X) current_y = Y_range.X;
                if (current_y > Y_range.Y) current_y = Y_range.Y;

                Canvas.SetTop(CndZFCanvas, current_y - 15);

                pos = new Point(pos_X, current_y);
                viewModel.updateCurvesFromZF(pos);
            }
        }

        /// <summary>
        /// Runs only while a drag is active. It removes the status-1 range lines and hides the
        /// pole/zero, HF and LF indicators together with the reading label.
        /// </summary>
        private void Canvas_PointerReleased(object sender, PointerReleasedEventArgs e)
        {
            if (isdrag)
            {
                isdrag = false;
                this.RangeCanvas.Children.Clear();
                viewModel.IsPZVis = false;
                viewModel.IsHFVis = false;
                viewModel.IsLFVis = false;
                ReadingLbl.IsVisible = false;
            }
        }
    }
}
