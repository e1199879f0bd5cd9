using System;
using System.Collections.ObjectModel;
using Avalonia;
using Avalonia.Media;
using Microsoft.VisualBasic.CompilerServices;

namespace Power_EvalXpress
{
    /// <summary>
    /// PWM &amp; SR page: reading the chip, the edge calculations of the topologies, the waveform
    /// drawings, and the edge / dead-time / snubber steps that write back to the chip.
    /// Edge k (0..11) is the rising (even) or falling (odd) edge of output k / 2: OUTA, OUTB, OUTC,
    /// OUTD, SR1, SR2, as in ModE, ModS, VSBE, VSBS and DT.
    /// </summary>
    public partial class PWMAndSRViewModel
    {
        private static readonly string[] OutputNames = { "OUTA", "OUTB", "OUTC", "OUTD", "SR1", "SR2" };

        // Low and high level of a waveform row (pixels).
        private const double LowY = 30, HighY = 5;

        private void GetValues()
        {
            int name = Conversions.ToInteger(Name);
            string[] names = { "SwitchFreq", "Full Bridge", "OUTA_R", "OUTA_F", "OUTB_R", "OUTB_F", "OUTC_R", "OUTC_F", "OUTD_R", "OUTD_F",
                "SR1_R", "SR1_F", "SR2_R", "SR2_F", "SR1L_R", "SR1L_F", "SR2L_R", "SR2L_F", "ModH", "ModE", "ModS", "PWMD", "DT",
                "VS Enable", "VS Mod", "VSB Enable", "VSB Gain", "Duty_val_edge", "SR Delay", "SR_PhaseSpeed", "SR_Phase", "DBE", "DBG",
                "DUpdate", "OCP Duty", "Pulse Skip", "Pulse Skip0", "EOC_shutdown", "pulse_kill", "SR_trans", "Fast_phase_in", "Sync",
                "Interleave Order", "Group ID", "No in group", "DTUpdate", "DTAvgT", "ADT_ref", "DTScale", "DTThresh",
                "snub", "Snubber On", "Snubber Delay", "Snubber Select" };
            foreach (string item in names)
            {
                md_Conversion.Get_Val(item, name);
            }
        }

        #region Edge calculations
        // Edge times are kept in 5 ns steps, as the edge registers hold them.
        private static float Snap(double time)
        {
            return (float)Math.Round(Math.Round(time / 0.005) * 0.005, 3);
        }

        // Full bridge (and half bridge): OUTB / OUTC switch SWDT after the period starts, OUTA /
        // OUTD half a period later; the modulation sets the on-time from there. SR1 turns off at
        // the period start and on again SRDT after OUTB; SR2 the same half a period later.
        private float FBCalOUTA_DRisingFallingEdge()
        {
            return Snap(Period / 2 + SWDT);
        }

        private float FBCalOUTB_CRisingFallingEdge()
        {
            return Snap(SWDT);
        }

        private float FBCalSR1_SR1LLmRisingEdge()
        {
            return Snap(SWDT + SRDT);
        }

        private float FBCalSR2_SR2LLmRisingEdge()
        {
            return Snap(Period / 2 + SWDT + SRDT);
        }

        private float FBCalSR2_SR2LLmFallingEdge()
        {
            return Snap(Period / 2);
        }

        // Phase-shifted full bridge, edge 0 rising, 1 falling: each leg's two outputs take turns
        // for half a period, OUTA / OUTB apart by PADT, OUTC / OUTD by APDT; the SRs turn on
        // SRDT_PSFB after the half period that turns the other one off.
        private float PSFBCalOUTARisingFallingEdge(int edge)
        {
            return Snap(edge == 0 ? Period / 2 : Period - PADT);
        }

        private float PSFBCalOUTBRisingFallingEdge(int edge)
        {
            return Snap(edge == 0 ? 0 : Period / 2 - PADT);
        }

        private float PSFBCalOUTCRisingFallingEdge(int edge)
        {
            return Snap(edge == 0 ? Period / 2 + APDT : 0);
        }

        private float PSFBCalOUTDRisingFallingEdge(int edge)
        {
            return Snap(edge == 0 ? APDT : Period / 2);
        }

        private float PSFBCalOUTSR1RisingFallingEdge(int edge)
        {
            return Snap(edge == 0 ? Period / 2 + SRDT_PSFB : 0);
        }

        private float PSFBCalOUTSR2RisingFallingEdge(int edge)
        {
            return Snap(edge == 0 ? SRDT_PSFB : Period / 2);
        }
        #endregion

        #region Edge selections
        private void CreateMOdulatingEdge()
        {
            ModulatinEdges = EdgeSelections(md_Declarations.ModE, md_Declarations.ModS);
        }

        private void CreateVSBMatrix()
        {
            VoltageSecondBalance = EdgeSelections(md_Declarations.VSBE, md_Declarations.VSBS);
        }

        // One row per output: an enabled edge is positive, or negative when its sign bit is set.
        private ObservableCollection<ModulatingData> EdgeSelections(bool[,] enabled, bool[,] negative)
        {
            int name = Conversions.ToInteger(Name);
            var rows = new ObservableCollection<ModulatingData>();
            for (int i = 0; i <= 5; i++)
            {
                int r = 2 * i, f = 2 * i + 1;
                rows.Add(new ModulatingData(OutputNames[i], new SolidColorBrush(i < 4 ? Colors.Blue : Colors.Red),
                    new SolidColorBrush(i % 2 == 0 ? Color.Parse("#EEF1F6") : Colors.Transparent),
                    enabled[r, name] & !negative[r, name], enabled[f, name] & !negative[f, name],
                    enabled[r, name] & negative[r, name], enabled[f, name] & negative[f, name]));
            }
            return rows;
        }
        #endregion

        #region Waveforms
        // The edge times of output i (SR1 / SR2 in light load mode when Rdbtn_Normal, as UpdateSR).
        private float[,] EdgeTimes(int output)
        {
            switch (output)
            {
                case 0: return md_Declarations.OUTA_T;
                case 1: return md_Declarations.OUTB_T;
                case 2: return md_Declarations.OUTC_T;
                case 3: return md_Declarations.OUTD_T;
                case 4: return Rdbtn_Normal ? md_Declarations.SR1L_T : md_Declarations.SR1_T;
                default: return Rdbtn_Normal ? md_Declarations.SR2L_T : md_Declarations.SR2_T;
            }
        }

        private string EdgeRegister(int edge)
        {
            return OutputNames[edge / 2] + (edge >= 8 && Rdbtn_Normal ? "L" : "") + (edge % 2 == 0 ? "_R" : "_F");
        }

        private float EdgeX(int output, int edge)
        {
            return T_2_X(EdgeTimes(output)[edge, Conversions.ToInteger(Name)]);
        }

        // swap: the rising edge lies after the falling one, so the output is high at the start
        // and end of the period. x1 = 1: the middle part starts at the rising edge; y: the level
        // of the outer parts (y1) and of the middle part (y2), 1 low, 0 high.
        private static void SetAxes(bool swap, out double x1, out double x2, out double y1, out double y2)
        {
            x1 = swap ? 0 : 1;
            x2 = 1 - x1;
            y1 = swap ? 0 : 1;
            y2 = 1 - y1;
        }

        private void ChangeXAxisYAxis(bool swap) => SetAxes(swap, out x_axisA1, out x_axisA2, out y_axisA1, out y_axisA2);
        private void ChangeXAxisYAxisB(bool swap) => SetAxes(swap, out x_axisB1, out x_axisB2, out y_axisB1, out y_axisB2);
        private void ChangeXAxisYAxisC(bool swap) => SetAxes(swap, out x_axisC1, out x_axisC2, out y_axisC1, out y_axisC2);
        private void ChangeXAxisYAxisD(bool swap) => SetAxes(swap, out x_axisD1, out x_axisD2, out y_axisD1, out y_axisD2);
        private void ChangeXAxisYAxisSR1(bool swap) => SetAxes(swap, out x_axisSR11, out x_axisSR12, out y_axisSR11, out y_axisSR12);
        private void ChangeXAxisYAxisSR2(bool swap) => SetAxes(swap, out x_axisSR21, out x_axisSR22, out y_axisSR21, out y_axisSR22);

        // The three levels of a row: start to first edge, between the edges, second edge to the
        // period end.
        private static Point[] WavePoints(float rise, float fall, double x1, double y1, double y2)
        {
            float left = x1 == 1 ? rise : fall, right = x1 == 1 ? fall : rise;
            double outer = HighY + (LowY - HighY) * y1, middle = HighY + (LowY - HighY) * y2;
            return new[] { new Point(0, outer), new Point(left, outer), new Point(left, middle), new Point(right, middle), new Point(right, outer), new Point(344, outer) };
        }

        // The range a modulated edge moves over (the modulation limit), to the right of the edge,
        // or to its left when the modulation is negative; null when the edge is not modulated.
        private Geometry ModGeometry(int output, int edge, float x)
        {
            int name = Conversions.ToInteger(Name), k = 2 * output + edge;
            if (!md_Declarations.ModE[k, name])
            {
                return null;
            }
            double width = T_2_X(md_Declarations.ModH[0, name]);
            return new RectangleGeometry(new Rect(md_Declarations.ModS[k, name] ? x - width : x, HighY, width, LowY - HighY));
        }

        private void AssignWhileMove()
        {
            Point[] p = WavePoints(OUTA1, OUTA2, x_axisA1, y_axisA1, y_axisA2);
            Point_outA1Start = p[0]; Point_outA1End = p[1]; Point_Mid1Start = p[2]; Point_Mid1End = p[3]; Point_Last1Start = p[4]; Point_Last1End = p[5];
            MOD_A1 = ModGeometry(0, 0, OUTA1);
            MOD_A2 = ModGeometry(0, 1, OUTA2);
        }

        private void AssignWhileMoveB()
        {
            Point[] p = WavePoints(OUTB1, OUTB2, x_axisB1, y_axisB1, y_axisB2);
            Point_outB1Start = p[0]; Point_outB1End = p[1]; Point_Mid1BStart = p[2]; Point_Mid1BEnd = p[3]; Point_Last1BStart = p[4]; Point_Last1BEnd = p[5];
            MOD_B1 = ModGeometry(1, 0, OUTB1);
            MOD_B2 = ModGeometry(1, 1, OUTB2);
        }

        private void AssignWhileMoveC()
        {
            Point[] p = WavePoints(OUTC1, OUTC2, x_axisC1, y_axisC1, y_axisC2);
            Point_outC1Start = p[0]; Point_outC1End = p[1]; Point_Mid1CStart = p[2]; Point_Mid1CEnd = p[3]; Point_Last1CStart = p[4]; Point_Last1CEnd = p[5];
            MOD_C1 = ModGeometry(2, 0, OUTC1);
            MOD_C2 = ModGeometry(2, 1, OUTC2);
        }

        private void AssignWhileMoveD()
        {
            Point[] p = WavePoints(OUTD1, OUTD2, x_axisD1, y_axisD1, y_axisD2);
            Point_outD1Start = p[0]; Point_outD1End = p[1]; Point_Mid1DStart = p[2]; Point_Mid1DEnd = p[3]; Point_Last1DStart = p[4]; Point_Last1DEnd = p[5];
            MOD_D1 = ModGeometry(3, 0, OUTD1);
            MOD_D2 = ModGeometry(3, 1, OUTD2);
        }

        private void AssignWhileMoveSR1()
        {
            Point[] p = WavePoints(SR11, SR12, x_axisSR11, y_axisSR11, y_axisSR12);
            Point_SR1Start = p[0]; Point_SR1End = p[1]; Point_Mid1SR1Start = p[2]; Point_Mid1SR1End = p[3]; Point_Last1SR1Start = p[4]; Point_Last1SR1End = p[5];
            MOD_SR11 = ModGeometry(4, 0, SR11);
            MOD_SR12 = ModGeometry(4, 1, SR12);
        }

        private void AssignWhileMoveSR2()
        {
            Point[] p = WavePoints(SR21, SR22, x_axisSR21, y_axisSR21, y_axisSR22);
            Point_SR2Start = p[0]; Point_SR2End = p[1]; Point_Mid1SR2Start = p[2]; Point_Mid1SR2End = p[3]; Point_Last1SR2Start = p[4]; Point_Last1SR2End = p[5];
            MOD_SR21 = ModGeometry(5, 0, SR21);
            MOD_SR22 = ModGeometry(5, 1, SR22);
        }

        // One output's waveform over the period drawn scale x 344 pixels wide (flat when the
        // output is disabled).
        private static Geometry WaveGeometry(double rise, double fall, bool enabled, double scale)
        {
            double w = 344 * scale;
            rise *= scale;
            fall *= scale;
            Point[] points = !enabled ? new[] { new Point(0, LowY), new Point(w, LowY) }
                : rise <= fall ? new[] { new Point(0, LowY), new Point(rise, LowY), new Point(rise, HighY), new Point(fall, HighY), new Point(fall, LowY), new Point(w, LowY) }
                : new[] { new Point(0, HighY), new Point(fall, HighY), new Point(fall, LowY), new Point(rise, LowY), new Point(rise, HighY), new Point(w, HighY) };
            var geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(points[0], false);
                for (int i = 1; i < points.Length; i++)
                {
                    context.LineTo(points[i]);
                }
                context.EndFigure(false);
            }
            return geometry;
        }

        // The six waveforms drawn scale wide, each edge moved by shift(edge k) pixels.
        private Geometry[] Waveforms(double scale, Func<int, float> shift)
        {
            int name = Conversions.ToInteger(Name);
            var result = new Geometry[6];
            for (int i = 0; i <= 5; i++)
            {
                result[i] = WaveGeometry(EdgeX(i, 0) + shift(2 * i), EdgeX(i, 1) + shift(2 * i + 1), !md_Declarations.PWMD[i, name], scale);
            }
            return result;
        }

        private void UpdateSyncWavedorm()
        {
            Geometry[] g = Waveforms(SyncWidthFActorX, k => 0);
            SyncOUTA = g[0]; SyncOUTB = g[1]; SyncOUTC = g[2]; SyncOUTD = g[3]; SyncSR1 = g[4]; SyncSR2 = g[5];
        }

        // The waveforms with each edge moved by its adaptive dead time (DT, ns).
        private void UpdateAdaptiveWaves()
        {
            int name = Conversions.ToInteger(Name);
            Geometry[] g = Waveforms(AdaptiveWidthFActorX, k => T_2_X(md_Declarations.DT[k, 0, name] / 1000f));
            AdaptiveOUTA = g[0]; AdaptiveOUTB = g[1]; AdaptiveOUTC = g[2]; AdaptiveOUTD = g[3]; AdaptiveSR1 = g[4]; AdaptiveSR2 = g[5];
        }

        // Snubber pulses (snub: bit 0 on GPIO3, bit 1 on GPIO4): the delay after OUTA's (GPIO3)
        // or OUTB's (GPIO4) rising edge, then the on-time, both in 5 ns steps. Snubber1 is OUTA,
        // Snubber2 / 3 the GPIO3 / GPIO4 pulses, Snubber4 both.
        private void UpdateSnubberWaverform()
        {
            int name = Conversions.ToInteger(Name);
            int mode = md_Declarations.snub[name];
            SnubberSelect = (int)md_Declarations.Snubber_select[name];
            SnubberDelay = (md_Declarations.snub_delay[name] * 5).ToString() + "ns";
            SnubberOnTime = (md_Declarations.snub_on_time[name] * 5).ToString() + "ns";
            Wfrm_GPIO3_Visible = (mode & 1) == 1;
            Wfrm_GPIO4_Visible = (mode & 2) == 2;
            Wfrm_SnubberOR_Visible = mode == 3;
            Btn_SnubberDelay_Visible = mode != 0;
            Btn_SnubberOnTime_Visible = mode != 0;
            firstLineVal = EdgeX(0, 0);
            secondLineVal = EdgeX(1, 0);
            wfrm_GPIO3_SnubberDelay = wfrm_GPIO4_SnubberDelay = wfrm_SnubberOR_SnubberDelay = T_2_X(md_Declarations.snub_delay[name] * 0.005f);
            wfrm_GPIO3_SnubberOnTime = wfrm_GPIO4_SnubberOnTime = wfrm_SnubberOR_SnubberOnTime = T_2_X(md_Declarations.snub_on_time[name] * 0.005f);
            Snubber1 = WaveGeometry(firstLineVal, EdgeX(0, 1), true, 1);
            Snubber2 = SnubberPulse(firstLineVal + wfrm_GPIO3_SnubberDelay, wfrm_GPIO3_SnubberOnTime);
            Snubber3 = SnubberPulse(secondLineVal + wfrm_GPIO4_SnubberDelay, wfrm_GPIO4_SnubberOnTime);
            Snubber4 = new GeometryGroup { Children = { Snubber2, Snubber3 } };
        }

        private static Geometry SnubberPulse(double start, double width)
        {
            return WaveGeometry(start % 344, (start + width) % 344, true, 1);
        }

        // The side labels' values: each edge's voltage second balance step (us) and adaptive
        // dead time (ns).
        private void VariableChange()
        {
            int name = Conversions.ToInteger(Name);
            var vsb = new float[12];
            for (int i = 0; i <= 5; i++)
            {
                vsb[2 * i] = CalcullateTrTf_VSB(VoltageSecondBalance[i].TrP_check, VoltageSecondBalance[i].TrN_check);
                vsb[2 * i + 1] = CalcullateTrTf_VSB(VoltageSecondBalance[i].TfP_check, VoltageSecondBalance[i].TfN_check);
            }
            VSB_A1 = vsb[0]; VSB_A2 = vsb[1]; VSB_B1 = vsb[2]; VSB_B2 = vsb[3]; VSB_C1 = vsb[4]; VSB_C2 = vsb[5];
            VSB_D1 = vsb[6]; VSB_D2 = vsb[7]; VSB_SR11 = vsb[8]; VSB_SR12 = vsb[9]; VSB_SR21 = vsb[10]; VSB_SR22 = vsb[11];
            int[,,] dt = md_Declarations.DT;
            ADT_A1 = dt[0, 0, name]; ADT_A2 = dt[1, 0, name]; ADT_B1 = dt[2, 0, name]; ADT_B2 = dt[3, 0, name];
            ADT_C1 = dt[4, 0, name]; ADT_C2 = dt[5, 0, name]; ADT_D1 = dt[6, 0, name]; ADT_D2 = dt[7, 0, name];
            ADT_SR11 = dt[8, 0, name]; ADT_SR12 = dt[9, 0, name]; ADT_SR21 = dt[10, 0, name]; ADT_SR22 = dt[11, 0, name];
        }
        #endregion

        #region Adaptive dead time
        private void SetupAdaptive()
        {
            int name = Conversions.ToInteger(Name);
            MaxRangeItems = new Collection<string>();
            DTURItems = new Collection<string>();
            for (int i = 0; i <= 7; i++)
            {
                MaxRangeItems.Add(i.ToString());
                DTURItems.Add(i.ToString());
            }
            MaxRangeIndex = md_Declarations.ADS[name];
            DTURIndex = md_Declarations.DTUpdate[name];
            CSIndex = md_Declarations.ADT_ref[name];
            AveragingIndex = md_Declarations.AvgT[name];
            Lbl_CSThreshold = md_Declarations.DTThresh[name].ToString();
            // The threshold line on the 467-pixel graph, over the 8-bit threshold.
            VerticleLine = md_Declarations.DTThresh[name] * 467 / 256.0;
            for (int i = 0; i <= 11; i++)
            {
                ArrowData arrow = SideArrowItems[i];
                int dt = md_Declarations.DT[i, 0, name];
                arrow.Val = dt.ToString();
                arrow.TrEnb = i % 2 == 0 && dt != 0;
                arrow.TfEnb = i % 2 == 1 && dt != 0;
                arrow.Left = EdgeX(i / 2, i % 2);
            }
        }
        #endregion

        #region Moving edges
        public void StartDrag(ArrowData arrow, double x, double y)
        {
            SelectedTile = arrow;
            _initialPointerX = x;
            _initialPointerY = y;
            _initialLeft = arrow.Left;
            _initialTop = arrow.VerticalLine;
        }

        // Moves the dragged edge with the pointer, in 5 ns steps within the period.
        public void Drag(double x, double y)
        {
            if (SelectedTile == null)
            {
                return;
            }
            MoveEdge(SelectedTile, X_2_T((float)Math.Clamp(_initialLeft + x - _initialPointerX, 0, 344)));
        }

        // A row's TR / TF arrow ("TrLeft", "TrRight", "TfLeft", "TfRight"): moves that edge one
        // 5 ns step within the period, as dragging its handle does, and queues it for Apply.
        private void StepEdge(ArrowData arrow, object commandParameter)
        {
            float time = EdgeTimes(arrow.Index / 2)[arrow.Index % 2, Conversions.ToInteger(Name)];
            MoveEdge(arrow, Math.Clamp(Snap(time + StepOf(commandParameter) * 0.005), 0, X_2_T(344)));
            md_Conversion.Set_Val(EdgeRegister(arrow.Index), Conversions.ToInteger(Name), false);
        }

        // Puts the edge of arrow at time and draws the waveforms again.
        private void MoveEdge(ArrowData arrow, float time)
        {
            EdgeTimes(arrow.Index / 2)[arrow.Index % 2, Conversions.ToInteger(Name)] = time;
            TimesToPositions();
            arrow.Left = T_2_X(time);
            if (arrow.Index % 2 == 0)
            {
                arrow.Waveform.RiseTime = time.ToString();
            }
            else
            {
                arrow.Waveform.FallTime = time.ToString();
            }
            arrow.Redraw();
            UpdateSyncWavedorm();
            UpdateAdaptiveWaves();
        }

        // Writes the dragged edge to the chip.
        public void EndDrag()
        {
            if (SelectedTile == null)
            {
                return;
            }
            md_Conversion.Set_Val(EdgeRegister(SelectedTile.Index), Conversions.ToInteger(Name), false);
            SelectedTile = null;
        }

        // A step button's parameter ("Left" / "Right", or the side panels' "TrLeft" …) to -1 / +1.
        private static int StepOf(object commandParameter)
        {
            return Convert.ToString(commandParameter).EndsWith("Left") ? -1 : 1;
        }

        private static double StepDeadTime(double deadTime, object commandParameter)
        {
            return Math.Max(0, Math.Round(deadTime + StepOf(commandParameter) * 0.005, 3));
        }

        // Switch dead time of the full / half bridge.
        public void LeftRightBtnFBOUTlick(object commandParameter)
        {
            if (SelectedTopology == 0)
            {
                md_Declarations.SWDT_FB = StepDeadTime(SWDT, commandParameter);
            }
            else if (SelectedTopology == 1)
            {
                md_Declarations.SWDT_HB = StepDeadTime(SWDT, commandParameter);
            }
            DeadTimeChanged();
        }

        // SR dead time of the full / half bridge.
        public void LeftRightBtnClickFBSR(object commandParameter)
        {
            if (SelectedTopology == 0)
            {
                md_Declarations.SRDT_FB = StepDeadTime(SRDT, commandParameter);
            }
            else if (SelectedTopology == 1)
            {
                md_Declarations.SRDT_HB = StepDeadTime(SRDT, commandParameter);
            }
            DeadTimeChanged();
        }

        public void LeftRightBtnPADTOUTlick(object commandParameter)
        {
            md_Declarations.PADT = StepDeadTime(PADT, commandParameter);
            DeadTimeChanged();
        }

        public void LeftRightBtnAPDTOUTlick(object commandParameter)
        {
            md_Declarations.APDT = StepDeadTime(APDT, commandParameter);
            DeadTimeChanged();
        }

        public void LeftRightBtnSRDTOUTlick(object commandParameter)
        {
            md_Declarations.SRDT_PSFB = StepDeadTime(SRDT_PSFB, commandParameter);
            DeadTimeChanged();
        }

        // The topology's edges again from the dead times, drawn and written to the chip.
        private void DeadTimeChanged()
        {
            AssignPWMValues();
            TimesToPositions();
            AssignValuesToPWM();
            SetupAdaptive();
            UpdateSR();
            UpdateOUTWaveforms();
            UpdateSyncWavedorm();
            UpdateAdaptiveWaves();
            int name = Conversions.ToInteger(Name);
            foreach (string output in OutputNames)
            {
                md_Conversion.Set_Val(output + "_R", name, false);
                md_Conversion.Set_Val(output + "_F", name, false);
            }
            foreach (string output in new[] { "SR1L", "SR2L" })
            {
                md_Conversion.Set_Val(output + "_R", name, false);
                md_Conversion.Set_Val(output + "_F", name, false);
            }
        }

        public void SnubberDelatClickedBtn(object commandParameter)
        {
            int name = Conversions.ToInteger(Name);
            md_Declarations.snub_delay[name] = Math.Clamp(md_Declarations.snub_delay[name] + StepOf(commandParameter), 0, 63);
            md_Conversion.Set_Val("Snubber Delay", name, false);
            UpdateSnubberWaverform();
        }

        public void SnubberOnTimeClickedBtn(object commandParameter)
        {
            int name = Conversions.ToInteger(Name);
            md_Declarations.snub_on_time[name] = Math.Clamp(md_Declarations.snub_on_time[name] + StepOf(commandParameter), 0, 255);
            md_Conversion.Set_Val("Snubber On", name, false);
            UpdateSnubberWaverform();
        }
        #endregion
    }
}
