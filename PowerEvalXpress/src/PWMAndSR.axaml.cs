/*
 * Code-behind for a user control that binds to a PWMAndSRViewModel built from the product instance
 * of the first entry in DataContextLocator.windows, and turns pointer gestures into canvas moves
 * or view-model calls. Twelve edge lines on six canvases, plus dragverticle on GraphCanvas, are
 * dragged horizontally. A press stores the element's Canvas.Left and the pointer's canvas position
 * and sets a flag; each move while the flag is set shifts the element by the pointer's horizontal
 * travel, within a fixed range; a release clears the flag. Feedback arrow handles drive the view
 * model's StartDrag, Drag and EndDrag in that order, and step buttons forward their
 * CommandParameter to view-model methods.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.VisualTree;

namespace Power_EvalXpress;

public partial class PWMAndSR : UserControl
{
    //COMMON
    private PWMAndSRViewModel pWM;

    /// <summary>
    /// Builds the view model before the control is shown and makes it the DataContext, so every
    /// binding in the markup and every handler below works against the same pWM instance.
    /// </summary>
    public PWMAndSR()
    {

        InitializeComponent();


        // Both casts use as, so a type mismatch gives null: a null viewModel throws at the
        // ProductInstance access on the next line, while a null data is passed on to the
        // PWMAndSRViewModel constructor as is.
        var viewModel = DataContextLocator.windows[0] as MainWindowViewModel;
        RootViewModelADP1055 data = viewModel.ProductInstance as RootViewModelADP1055;
        pWM = new PWMAndSRViewModel(data);
        this.DataContext = pWM;
        // Loaded fires after construction, so the view model sees first_load set to false only
        // once the control has been attached and laid out.
        this.Loaded += PWMAndSR_Loaded;
    }

    private void PWMAndSR_Loaded(object sender, RoutedEventArgs e)
    {
        // Runs on every Loaded event, so re-attaching the control sets the flag to false again.
        pWM.first_load = false;
    }

    //LEFT SIDE

    private double initialPos = 0, initialPos1 = 0, initialPos2 = 0, initialPos3 = 0, initialPos4 = 0, initialPos5 = 0, initialPos6 = 0, initialPos7 = 0, initialPos8 = 0, initialPos9 = 0, initialPos10 = 0, initialPos11 = 0, initialPos12 = 0, initialPos13 = 0;


    /// <summary>
    /// Each suffix ties one flag, one initialPos and one Canvas_position to one draggable element:
    /// none is OutA_line1 (shared with dragverticle), 1 OutA_line2, 2 and 3 the OutB lines, 4 and 5
    /// the OutC lines, 6 and 7 the OutD lines, 8 and 9 the SR1 lines, 10 and 11 the SR2 lines.
    /// </summary>
    bool isdrag = false, isdrag1 = false, isdrag3 = false, isdrag2 = false, isdrag4 = false, isdrag5 = false, isdrag6 = false, isdrag7 = false, isdrag8 = false, isdrag9 = false, isdrag10 = false, isdrag11 = false, isdrag12 = false, isdrag13 = false;

    /// <summary>
    /// Pointer positions at press time, each measured in the canvas that holds its element, so the
    /// later move delta is taken in the same coordinate frame.
    /// </summary>
    Point Canvas_position = new Point(), Canvas_position1 = new Point(), Canvas_position2 = new Point(), Canvas_position3 = new Point(), Canvas_position4 = new Point(), Canvas_position5 = new Point(), Canvas_position6 = new Point(), Canvas_position7 = new Point(), Canvas_position8 = new Point(), Canvas_position9 = new Point(), Canvas_position10 = new Point(), Canvas_position11 = new Point(), Canvas_position12 = new Point(), Canvas_position13 = new Point();

    /// <summary>
    /// Starts a drag of OutA_line1 by recording where it sits and where the pointer went down; the
    /// move handler needs both values to compute the new left edge.
    /// </summary>
    private void OutA_line1_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {

       
        var rect = Main_Canvas1.GetTransformedBounds();
        // If Canvas.Left was never set on the element, GetLeft yields NaN, every range test in the
        // move handler then fails, and the element never moves.
        initialPos = Canvas.GetLeft(OutA_line1);

        Canvas_position = new Point();
        Canvas_position = e.GetPosition(Main_Canvas1);
        isdrag = true;

    }

    private void OutA_line1_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag = false;
    }

    /// <summary>
    /// Moves the element by the pointer's horizontal travel since the press. For example,
    /// initialPos 100 and a press at X 50, then a move to X 120, give delta 70 and a new left of
    /// 170. The vertical position is not used.
    /// </summary>
    private void OutA_line1_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        // The hand cursor is set on every move over a Canvas sender, whether or not a drag is
        // active.
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag)
        {
            Point pos = e.GetPosition(Main_Canvas1);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos;
            double delta = relativeX - Canvas_position.X;


            // Positions at or beyond the open range 0 to 344 are dropped, not clamped: with
            // initialPos 100 and delta 250 the sum 350 fails the test, so the element stays at the
            // last accepted position.
            if (delta + initialPos > 0 &&  delta + initialPos < 344)
            {
                // Unlike the other line handlers, this one moves whichever element raised the
                // event rather than a named element.
                Canvas.SetLeft((AvaloniaObject)sender, delta + initialPos);
            }
        }
    }

    /// <summary>
    /// Same press pattern as OutA_line1, using the suffix 1 fields so the two lines on Main_Canvas1
    /// can be dragged independently.
    /// </summary>
    private void OutA_line2_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        var rect = Main_Canvas1.GetTransformedBounds();
        initialPos1 = Canvas.GetLeft(OutA_line2);

        Canvas_position1 = new Point();
        Canvas_position1 = e.GetPosition(Main_Canvas1);
        isdrag1 = true;
    }

    private void OutA_line2_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag1 = false;
    }

    /// <summary>
    /// Shifts OutA_line2 by the pointer's travel in Main_Canvas1, within the same open range 0 to
    /// 344.
    /// </summary>
    private void OutA_line2_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag1)
        {
            Point pos = e.GetPosition(Main_Canvas1);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos1;
            double delta = relativeX - Canvas_position1.X;

			if (delta + initialPos1 > 0 && delta + initialPos1 < 344)
			{
				Canvas.SetLeft(OutA_line2, delta + initialPos1);
            }
        }
    }


    /// <summary>
    /// Starts dragging OutB_line1, measuring the pointer in Main_Canvas2, which holds both OutB
    /// lines.
    /// </summary>
    private void OutB_line1_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        initialPos2 = Canvas.GetLeft(OutB_line1);

        Canvas_position2 = new Point();
        Canvas_position2 = e.GetPosition(Main_Canvas2);
        isdrag2 = true;
    }

    private void OutB_line1_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag2 = false;
    }

    /// <summary>
    /// Shifts OutB_line1 by the pointer's travel since the press; if an update falls outside the
    /// range it is skipped and the line keeps its previous position.
    /// </summary>
    private void OutB_line1_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag2)
        {
            Point pos = e.GetPosition(Main_Canvas2);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos2;
            double delta = relativeX - Canvas_position2.X;


            if (delta + initialPos2 > 0 && delta + initialPos2 < 344)
            Canvas.SetLeft(OutB_line1, delta + initialPos2);
        }
    }


    /// <summary>
    /// Starts dragging OutB_line2 with the suffix 3 fields, separate from OutB_line1's suffix 2
    /// fields.
    /// </summary>
    private void OutB_line2_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        var rect = Main_Canvas2.GetTransformedBounds();
        initialPos3 = Canvas.GetLeft(OutB_line2);

        Canvas_position3 = new Point();
        Canvas_position3 = e.GetPosition(Main_Canvas2);
        isdrag3 = true;
    }

    private void OutB_line2_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag3 = false;
    }

    /// <summary>
    /// Shifts OutB_line2 within 0 to 344 in Main_Canvas2 coordinates.
    /// </summary>
    private void OutB_line2_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag3)
        {
            Point pos = e.GetPosition(Main_Canvas2);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos3;
            double delta = relativeX - Canvas_position3.X;


            if (delta + initialPos3 > 0 && delta + initialPos3 < 344)
            Canvas.SetLeft(OutB_line2, delta + initialPos3);
        }
    }


    /// <summary>
    /// Starts dragging OutC_line1, with positions taken from Main_Canvas3.
    /// </summary>
    private void OutC_line1_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        initialPos4 = Canvas.GetLeft(OutC_line1);

        Canvas_position4 = new Point();
        Canvas_position4 = e.GetPosition(Main_Canvas3);
        isdrag4 = true;
    }

    private void OutC_line1_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag4 = false;
    }

    /// <summary>
    /// Shifts OutC_line1 by delta plus its stored start, keeping it strictly between 0 and 344.
    /// </summary>
    private void OutC_line1_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag4)
        {
            Point pos = e.GetPosition(Main_Canvas3);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos4;
            double delta = relativeX - Canvas_position4.X;


            if (delta + initialPos4 > 0 && delta + initialPos4 < 344)
            Canvas.SetLeft(OutC_line1, delta + initialPos4);
        }
    }


    /// <summary>
    /// Starts dragging OutC_line2 with the suffix 5 fields on Main_Canvas3.
    /// </summary>
    private void OutC_line2_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        var rect = Main_Canvas3.GetTransformedBounds();
        initialPos5 = Canvas.GetLeft(OutC_line2);

        Canvas_position5 = new Point();
        Canvas_position5 = e.GetPosition(Main_Canvas3);
        isdrag5 = true;
    }

    private void OutC_line2_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag5 = false;
    }

    /// <summary>
    /// Shifts OutC_line2 within the same range as the other OutC line.
    /// </summary>
    private void OutC_line2_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag5)
        {
            Point pos = e.GetPosition(Main_Canvas3);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos5;
            double delta = relativeX - Canvas_position5.X;


            if (delta + initialPos5 > 0 && delta + initialPos5 < 344)
            Canvas.SetLeft(OutC_line2, delta + initialPos5);
        }
    }


    /// <summary>
    /// Starts dragging OutD_line1 with the suffix 6 fields; both OutD lines are measured in
    /// Main_Canvas4.
    /// </summary>
    private void OutD_line1_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        var rect = Main_Canvas4.GetTransformedBounds();
        initialPos6 = Canvas.GetLeft(OutD_line1);

        Canvas_position6 = new Point();
        Canvas_position6 = e.GetPosition(Main_Canvas4);
        isdrag6 = true;
    }

    private void OutD_line1_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag6 = false;
    }

    /// <summary>
    /// Shifts OutD_line1; the range test and new position use initialPos6 captured at press time.
    /// </summary>
    private void OutD_line1_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag6)
        {
            Point pos = e.GetPosition(Main_Canvas4);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos4;
            double delta = relativeX - Canvas_position6.X;

			if(delta + initialPos6 > 0 && delta + initialPos6 < 344)
                Canvas.SetLeft(OutD_line1, delta + initialPos6);
        }
    }


    /// <summary>
    /// Starts dragging OutD_line2 with the suffix 7 fields.
    /// </summary>
    private void OutD_line2_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        initialPos7 = Canvas.GetLeft(OutD_line2);

        Canvas_position7 = new Point();
        Canvas_position7 = e.GetPosition(Main_Canvas4);
        isdrag7 = true;
    }

    private void OutD_line2_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag7 = false;
    }

    /// <summary>
    /// Shifts OutD_line2 within 0 to 344 in Main_Canvas4 coordinates.
    /// </summary>
    private void OutD_line2_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag7)
        {
            Point pos = e.GetPosition(Main_Canvas4);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos7;
            double delta = relativeX - Canvas_position7.X;


            if (delta + initialPos7 > 0 && delta + initialPos7 < 344)
            Canvas.SetLeft(OutD_line2, delta + initialPos7);
        }
    }
    

    /// <summary>
    /// Starts dragging SR1_line1, with positions taken from Main_Canvas5, which holds both SR1
    /// lines.
    /// </summary>
    private void SR1_line1_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        initialPos8 = Canvas.GetLeft(SR1_line1);

        Canvas_position8 = new Point();
        Canvas_position8 = e.GetPosition(Main_Canvas5);
        isdrag8 = true;
    }

    private void SR1_line1_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag8 = false;
    }

    /// <summary>
    /// Shifts SR1_line1 by the pointer's travel; a move that would reach 0 or 344 is ignored.
    /// </summary>
    private void SR1_line1_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag8)
        {
            Point pos = e.GetPosition(Main_Canvas5);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos8;
            double delta = relativeX - Canvas_position8.X;


            if (delta + initialPos8 > 0 && delta + initialPos8 < 344)
            Canvas.SetLeft(SR1_line1, delta + initialPos8);
        }
    }


    /// <summary>
    /// Starts dragging SR1_line2 with the suffix 9 fields.
    /// </summary>
    private void SR1_line2_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        initialPos9 = Canvas.GetLeft(SR1_line2);

        Canvas_position9 = new Point();
        Canvas_position9 = e.GetPosition(Main_Canvas5);
        isdrag9 = true;
    }

    private void SR1_line2_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag9 = false;
    }

    /// <summary>
    /// Shifts SR1_line2 within the same range on Main_Canvas5.
    /// </summary>
    private void SR1_line2_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag9)
        {
            Point pos = e.GetPosition(Main_Canvas5);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos9;
            double delta = relativeX - Canvas_position9.X;


            if (delta + initialPos9 > 0 && delta + initialPos9 < 344)
            Canvas.SetLeft(SR1_line2, delta + initialPos9);
        }
    }


    /// <summary>
    /// Starts dragging SR2_line1, with positions taken from Main_Canvas6.
    /// </summary>
    private void SR2_line1_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        initialPos10 = Canvas.GetLeft(SR2_line1);

        Canvas_position10 = new Point();
        Canvas_position10 = e.GetPosition(Main_Canvas6);
        isdrag10 = true;
    }

    private void SR2_line1_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag10 = false;
    }

    /// <summary>
    /// Shifts SR2_line1 by delta plus initialPos10 while the sum stays strictly between 0 and 344.
    /// </summary>
    private void SR2_line1_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag10)
        {
            Point pos = e.GetPosition(Main_Canvas6);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos10;
            double delta = relativeX - Canvas_position10.X;


            if (delta + initialPos10 > 0 && delta + initialPos10 < 344)
            Canvas.SetLeft(SR2_line1, delta + initialPos10);
        }
    }
    

    /// <summary>
    /// Starts dragging SR2_line2 with the suffix 11 fields on Main_Canvas6.
    /// </summary>
    private void SR2_line2_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        initialPos11 = Canvas.GetLeft(SR2_line2);

        Canvas_position11 = new Point();
        Canvas_position11 = e.GetPosition(Main_Canvas6);
        isdrag11 = true;
    }

    private void SR2_line2_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag11 = false;
    }

    /// <summary>
    /// Shifts SR2_line2; like every line handler, it reads only its own flag, so other lines are
    /// unaffected.
    /// </summary>
    private void SR2_line2_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        Canvas canvas = sender as Canvas;
        if (canvas != null)
            canvas.Cursor = new Cursor(StandardCursorType.Hand);


        if (isdrag11)
        {
            Point pos = e.GetPosition(Main_Canvas6);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos11;
            double delta = relativeX - Canvas_position11.X;

			if (delta + initialPos11 > 0 && delta + initialPos11 < 344)
			{
				Canvas.SetLeft(SR2_line2, delta + initialPos11);
            }
        }
    }


    private void Sync_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
    }

    private void Sync_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        // Release clears the flag only when it is set; otherwise nothing changes.
        if (isdrag12)
        {
            isdrag12 = false;
        }
    }

    private void Sync_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
    }


    //FeedBack
    private void EdgeHandle_PointerPressed(object sender, PointerPressedEventArgs e)
    {

		// Only a Rectangle whose DataContext is an ArrowData starts a feedback drag; any other
		// sender is ignored and the view model is not told.
		if (sender is Rectangle rect && rect.DataContext is ArrowData arrow)
		{
            // Coordinates are taken relative to the whole user control, not to a canvas, so
            // StartDrag and Drag receive positions in the same frame.
            var point = e.GetCurrentPoint(this);
			pWM.StartDrag(arrow, point.Position.X, point.Position.Y);
		}


    }

    private void EdgeHandle_PointerMoved(object sender, PointerEventArgs e)
    {
        // Forwards moves only while the left button is held, so hovering over a handle sends
        // nothing to the view model.
        if (e.GetCurrentPoint(this).Properties.IsLeftButtonPressed)
        {
            var point = e.GetCurrentPoint(this);

            pWM.Drag(point.Position.X, point.Position.Y);
        }
    }

    private void EdgeHandle_PointerReleased(object sender, PointerReleasedEventArgs e)
    {
        // EndDrag is called on every release, including one that follows a press ignored by the
        // type check above.
        pWM.EndDrag();
    }



    //RIGHT SIDE

    bool _isMouseOverButton = true;

    /// <summary>
    /// Drags the vertical marker on GraphCanvas. It shares isdrag, initialPos and Canvas_position
    /// with OutA_line1, so whichever element was pressed last sets the values this handler reads.
    /// </summary>
    private void dragverticle_PointerMoved(object sender, Avalonia.Input.PointerEventArgs e)
    {
        if (isdrag)
        {
            Point pos = e.GetPosition(GraphCanvas);
            double relativeX = pos.X;
            double relativeY = pos.Y;

            double width = initialPos;
            double delta = relativeX - Canvas_position.X;


            // The marker's allowed range is 0 to 467, exclusive at both ends, wider than the 344
            // used for the edge lines.
            if (delta + initialPos > 0 && delta + initialPos <467)
			{
                Canvas.SetLeft(dragverticle, delta + initialPos);
            }
            
        }

    }

    /// <summary>
    /// Records the marker's Canvas.Left and the press point in GraphCanvas coordinates, overwriting
    /// any values left by OutA_line1.
    /// </summary>
    private void dragverticle_PointerPressed(object sender, Avalonia.Input.PointerPressedEventArgs e)
    {
        initialPos = Canvas.GetLeft(dragverticle);

        Canvas_position = new Point();
        Canvas_position = e.GetPosition(GraphCanvas);
        isdrag = true;
    }

    private void dragverticle_PointerReleased(object sender, Avalonia.Input.PointerReleasedEventArgs e)
    {
        isdrag = false;

    }

    private void FBSRStep_Click(object sender, RoutedEventArgs e)
    {
        // The direct cast throws InvalidCastException if the sender is not a Button; the
        // CommandParameter is passed through unchanged for the view model to interpret.
        pWM.LeftRightBtnClickFBSR(((Button)sender).CommandParameter);
    }

    private void SyncCanvas_PointerMoved(object sender, PointerEventArgs e)
    {
    }

    /// <summary>
    /// _isMouseOverButton starts true; the exit handlers set it to false and the entry handler back
    /// to true.
    /// </summary>
    private void SWDTLeft_PointerExited(object sender, PointerEventArgs e)
    {
        _isMouseOverButton = false;
    }

    /// <summary>
    /// Entering the button with the pointer only records that the pointer is over it; the step is
    /// applied by FBOUTStep_Click.
    /// </summary>
    private void Button_PointerEntered_17(object sender, PointerEventArgs e)
    {
        _isMouseOverButton = true;
    }

    /// <summary>
    /// Forwards the clicked button's CommandParameter unchanged to the view model's FBOUT step
    /// method.
    /// </summary>
    private void FBOUTStep_Click(object sender, RoutedEventArgs e)
    {
        pWM.LeftRightBtnFBOUTlick(((Button)sender).CommandParameter);
    }

    /// <summary>
    /// Leaving this button clears the same shared _isMouseOverButton flag as the other exit
    /// handlers.
    /// </summary>
    private void SWDTRight_PointerExited(object sender, PointerEventArgs e)
    {
        _isMouseOverButton = false;
    }

    /// <summary>
    /// PADT, APDT and SRDT step buttons each forward their CommandParameter to their own view-model
    /// method, using the same cast as FBSRStep_Click.
    /// </summary>
    private void PADTStep_Click(object sender, RoutedEventArgs e)
    {
        pWM.LeftRightBtnPADTOUTlick(((Button)sender).CommandParameter);
    }

    private void APDTStep_Click(object sender, RoutedEventArgs e)
    {
        pWM.LeftRightBtnAPDTOUTlick(((Button)sender).CommandParameter);
    }

    private void SRDTStep_Click(object sender, RoutedEventArgs e)
    {
        pWM.LeftRightBtnSRDTOUTlick(((Button)sender).CommandParameter);
    }

    /// <summary>
    /// Snubber delay and on-time buttons forward their CommandParameter in the same way to separate
    /// view-model methods.
    /// </summary>
    private void SnubberDelayClick(object sender, RoutedEventArgs e)
    {
        pWM.SnubberDelatClickedBtn(((Button)sender).CommandParameter);
    }

    private void SnubberOnTimeClick(object sender, RoutedEventArgs e)
    {
        pWM.SnubberOnTimeClickedBtn(((Button)sender).CommandParameter);
    }

    /// <summary>
    /// Exit handlers for several buttons all write one flag, so it reflects only the most recent
    /// enter or exit event, not which button was involved.
    /// </summary>
    private void Button_PointerExited_21(object sender, PointerEventArgs e)
    {
        _isMouseOverButton = false;
    }

    private void Button_PointerExited_22(object sender, PointerEventArgs e)
    {
        _isMouseOverButton = false;
    }

	/// <summary>
	/// A press on GraphCanvas itself changes nothing; only dragverticle's own handlers start a
	/// marker drag.
	/// </summary>
	private void GraphCanvas_PointerPressed(object? sender, PointerPressedEventArgs e)
	{
		
	}
}
