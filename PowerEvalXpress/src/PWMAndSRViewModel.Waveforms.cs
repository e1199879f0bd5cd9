/*
 * Computes edge timing for the PWM outputs OUTA–OUTD and the SR signals of one channel, and fills
 * that channel's settings controls. The channel index is parsed from Name, and the data lives in
 * shared md_Declarations arrays in two parallel sets: times (_T) and drawing positions (_X).
 * AssignPWMValues fills the times using topology-specific calculations, and PositionsToTimes and
 * TimesToPositions convert between the two sets. UpdateOUTWaveforms and UpdateSR turn the times
 * into the plotted edge coordinates. UpdatePeriod is called before each conversion, and
 * ComboBoxesSetup and SetUpCheckBoxes load list contents and control states from the same arrays.
 */
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using System;
using Avalonia.Collections;
using System.Collections.ObjectModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Power_EvalXpress
{
    /// <summary>
    /// PWM 및 SR 설정 뷰모델
    /// </summary>
    public partial class PWMAndSRViewModel : BaseViewModel
    {
        /// <summary>
        /// Copies the selected frequency into SwitchFreq_Val before calling UpdatePeriod, because
        /// UpdatePeriod reads SwitchFreq_Val. It then loads the dead times for the topology and
        /// computes both edge times of every channel. Topology 3 gets no dead times or edge times;
        /// it only shows the indicator label.
        /// </summary>
        private void AssignPWMValues()
        {
            // Conversions.ToInteger throws if Name is not numeric, so every method here assumes
            // Name holds a valid channel index.
            int name = Conversions.ToInteger(Name);
            md_Declarations.SwitchFreq_Val[name] = md_Declarations.Freq_Val[1, name];
            UpdatePeriod();
            if (SelectedTopology == 0)
            {
                SWDT = md_Declarations.SWDT_FB;
                SRDT = md_Declarations.SRDT_FB;
            }
            else if (SelectedTopology == 1)
            {
                SRDT = md_Declarations.SRDT_HB;
                SWDT = md_Declarations.SWDT_HB;
            }
            else if (SelectedTopology == 2)
            {
                APDT = md_Declarations.APDT;
                PADT = md_Declarations.PADT;
                SRDT_PSFB = md_Declarations.SRDT_PSFB;
            }
            // Topologies 0 and 1 share one set of edge formulas. For OUTA, OUTB, OUTC, OUTD, SR1L
            // and SR2L, the same call fills both slots [0] and [1]. OUTD mirrors OUTA, OUTC
            // mirrors OUTB, SR1L copies the OUTA value and SR2L copies the OUTB value.
            if ((SelectedTopology == 1) || (SelectedTopology == 0))
            {
                md_Declarations.OUTA_T[0, name] = FBCalOUTA_DRisingFallingEdge();
                md_Declarations.OUTA_T[1, name] = FBCalOUTA_DRisingFallingEdge();
                md_Declarations.OUTB_T[0, name] = FBCalOUTB_CRisingFallingEdge();
                md_Declarations.OUTB_T[1, name] = FBCalOUTB_CRisingFallingEdge();
                md_Declarations.OUTC_T[0, name] = FBCalOUTB_CRisingFallingEdge();
                md_Declarations.OUTC_T[1, name] = FBCalOUTB_CRisingFallingEdge();
                md_Declarations.OUTD_T[0, name] = FBCalOUTA_DRisingFallingEdge();
                md_Declarations.OUTD_T[1, name] = FBCalOUTA_DRisingFallingEdge();
                md_Declarations.SR1_T[0, name] = FBCalSR1_SR1LLmRisingEdge();
                // For topologies 0 and 1, SR1's second edge time is fixed at zero rather than
                // computed.
                md_Declarations.SR1_T[1, name] = 0;
                md_Declarations.SR1L_T[0, name] = FBCalOUTA_DRisingFallingEdge();
                md_Declarations.SR1L_T[1, name] = FBCalOUTA_DRisingFallingEdge();
                md_Declarations.SR2_T[0, name] = FBCalSR2_SR2LLmRisingEdge();
                md_Declarations.SR2_T[1, name] = FBCalSR2_SR2LLmFallingEdge();
                md_Declarations.SR2L_T[0, name] = FBCalOUTB_CRisingFallingEdge();
                md_Declarations.SR2L_T[1, name] = FBCalOUTB_CRisingFallingEdge();
            }
            else if (SelectedTopology == 2)
            {
                // For topology 2, the argument 0 or 1 selects which edge of the pair each call
                // returns. SR1 and SR1L receive identical values, and so do SR2 and SR2L.
                md_Declarations.OUTA_T[0, name] = PSFBCalOUTARisingFallingEdge(0);
                md_Declarations.OUTA_T[1, name] = PSFBCalOUTARisingFallingEdge(1);
                md_Declarations.OUTB_T[0, name] = PSFBCalOUTBRisingFallingEdge(0);
                md_Declarations.OUTB_T[1, name] = PSFBCalOUTBRisingFallingEdge(1);
                md_Declarations.OUTC_T[0, name] = PSFBCalOUTCRisingFallingEdge(0);
                md_Declarations.OUTC_T[1, name] = PSFBCalOUTCRisingFallingEdge(1);
                md_Declarations.OUTD_T[0, name] = PSFBCalOUTDRisingFallingEdge(0);
                md_Declarations.OUTD_T[1, name] = PSFBCalOUTDRisingFallingEdge(1);
                md_Declarations.SR1_T[0, name] = PSFBCalOUTSR1RisingFallingEdge(0);
                md_Declarations.SR1_T[1, name] = PSFBCalOUTSR1RisingFallingEdge(1);
                md_Declarations.SR1L_T[0, name] = PSFBCalOUTSR1RisingFallingEdge(0);
                md_Declarations.SR1L_T[1, name] = PSFBCalOUTSR1RisingFallingEdge(1);
                md_Declarations.SR2_T[0, name] = PSFBCalOUTSR2RisingFallingEdge(0);
                md_Declarations.SR2_T[1, name] = PSFBCalOUTSR2RisingFallingEdge(1);
                md_Declarations.SR2L_T[0, name] = PSFBCalOUTSR2RisingFallingEdge(0);
                md_Declarations.SR2L_T[1, name] = PSFBCalOUTSR2RisingFallingEdge(1);
            }
            if (SelectedTopology == 3)
            {
                IsIndicatorLblVis = true;
            }
        }


        /// <summary>
        /// Converts every stored drawing position of the channel back into a time, for both edges
        /// of all eight signals. It is the inverse of TimesToPositions.
        /// </summary>
        private void PositionsToTimes()
        {
            int name = Conversions.ToInteger(Name);
            UpdatePeriod();
            md_Declarations.OUTA_T[0, name] = X_2_T(md_Declarations.OUTA_X[0, name]);
            md_Declarations.OUTA_T[1, name] = X_2_T(md_Declarations.OUTA_X[1, name]);
            md_Declarations.OUTB_T[0, name] = X_2_T(md_Declarations.OUTB_X[0, name]);
            md_Declarations.OUTB_T[1, name] = X_2_T(md_Declarations.OUTB_X[1, name]);
            md_Declarations.OUTC_T[0, name] = X_2_T(md_Declarations.OUTC_X[0, name]);
            md_Declarations.OUTC_T[1, name] = X_2_T(md_Declarations.OUTC_X[1, name]);
            md_Declarations.OUTD_T[0, name] = X_2_T(md_Declarations.OUTD_X[0, name]);
            md_Declarations.OUTD_T[1, name] = X_2_T(md_Declarations.OUTD_X[1, name]);
            md_Declarations.SR1_T[0, name] = X_2_T(md_Declarations.SR1_X[0, name]);
            md_Declarations.SR1_T[1, name] = X_2_T(md_Declarations.SR1_X[1, name]);
            md_Declarations.SR1L_T[0, name] = X_2_T(md_Declarations.SR1L_X[0, name]);
            md_Declarations.SR1L_T[1, name] = X_2_T(md_Declarations.SR1L_X[1, name]);
            md_Declarations.SR2_T[0, name] = X_2_T(md_Declarations.SR2_X[0, name]);
            md_Declarations.SR2_T[1, name] = X_2_T(md_Declarations.SR2_X[1, name]);
            md_Declarations.SR2L_T[0, name] = X_2_T(md_Declarations.SR2L_X[0, name]);
            md_Declarations.SR2L_T[1, name] = X_2_T(md_Declarations.SR2L_X[1, name]);
        }

        /// <summary>
        /// Converts every stored edge time into a drawing position. T_2_X's result is narrowed to
        /// float because the _X arrays hold floats.
        /// </summary>
        private void TimesToPositions()
        {
            int name = Conversions.ToInteger(Name);
            UpdatePeriod();
            md_Declarations.OUTA_X[0, name] = (float)(T_2_X(md_Declarations.OUTA_T[0, name]));
            md_Declarations.OUTA_X[1, name] = (float)(T_2_X(md_Declarations.OUTA_T[1, name]));
            md_Declarations.OUTB_X[0, name] = (float)(T_2_X(md_Declarations.OUTB_T[0, name]));
            md_Declarations.OUTB_X[1, name] = (float)(T_2_X(md_Declarations.OUTB_T[1, name]));
            md_Declarations.OUTC_X[0, name] = (float)(T_2_X(md_Declarations.OUTC_T[0, name]));
            md_Declarations.OUTC_X[1, name] = (float)(T_2_X(md_Declarations.OUTC_T[1, name]));
            md_Declarations.OUTD_X[0, name] = (float)(T_2_X(md_Declarations.OUTD_T[0, name]));
            md_Declarations.OUTD_X[1, name] = (float)(T_2_X(md_Declarations.OUTD_T[1, name]));
            md_Declarations.SR1_X[0, name] = (float)(T_2_X(md_Declarations.SR1_T[0, name]));
            md_Declarations.SR1_X[1, name] = (float)(T_2_X(md_Declarations.SR1_T[1, name]));
            md_Declarations.SR1L_X[0, name] = (float)(T_2_X(md_Declarations.SR1L_T[0, name]));
            md_Declarations.SR1L_X[1, name] = (float)(T_2_X(md_Declarations.SR1L_T[1, name]));
            md_Declarations.SR2_X[0, name] = (float)(T_2_X(md_Declarations.SR2_T[0, name]));
            md_Declarations.SR2_X[1, name] = (float)(T_2_X(md_Declarations.SR2_T[1, name]));
            md_Declarations.SR2L_X[0, name] = (float)(T_2_X(md_Declarations.SR2L_T[0, name]));
            md_Declarations.SR2L_X[1, name] = (float)(T_2_X(md_Declarations.SR2L_T[1, name]));
        }

        /// <summary>
        /// Period is 1000 divided by the switching frequency. For example, 500 gives 2, the value
        /// that SetupSyncWaveforms labels in us. Because the numerator is floating point, a
        /// frequency of zero yields infinity instead of throwing.
        /// </summary>
        private void UpdatePeriod()
        {
            int name = Conversions.ToInteger(Name);
            Period = 1f / (md_Declarations.SwitchFreq_Val[name]) * 1000f;
            SwitchingPeriod = Period;

        }
        /// <summary>
        /// Rebuilds every combo-box list, then restores each selection from md_Declarations. When
        /// the caller passes true, as the frequency combo's change handler is expected to do, the
        /// frequency list and its selected index are left untouched.
        /// </summary>
        private void ComboBoxesSetup(bool Cmbx_PWMFrequency_SelectedIndexChanged = false)
        {
            int name = Conversions.ToInteger(Name);

            int j;
            PWMFrequencyArray = new ObservableCollection<string>();
            ObservableCollection<string> FillArray = new ObservableCollection<string> { };
            // The frequency list always has 1391 entries, taken from Freq_Switch[1, 0..1390] and
            // rounded to 3 decimals.
            for (j = 0; j <= 1390; j++)
            {
                PWMFrequencyArray.Add(Math.Round(md_Declarations.Freq_Switch[1, j], 3).ToString());

            }

            md_Declarations.SwitchFreq_Val[name] = md_Declarations.Freq_Val[1, name];
            // In full-bridge mode each modulation value is halved (k = 2); otherwise k = 1.
            int k = Convert.ToInt32(md_Declarations.Full_Bridge[name] ? 2 : 1);
            // Builds 128 modulation-limit entries, one for each index 0..127, converted at the
            // current switching frequency.
            for (j = 0; j <= 127; j++)
                FillArray.Add(Math.Round(md_Conversion.Mod_Conversion(j, md_Declarations.SwitchFreq_Val[name]) / k, 3).ToString());


            // ModH[1] holds the selected index and ModH[0] its converted value. The value goes
            // through Math.Round and a string before being parsed back to float, so it matches the
            // 3-decimal text shown in the list.
            md_Declarations.ModH[0, name] = Convert.ToSingle(Math.Round(md_Conversion.Mod_Conversion((int)Math.Round(md_Declarations.ModH[1, name]), md_Declarations.SwitchFreq_Val[name]) / k, 3).ToString());
            // All three branches set the same text, so the topology does not change the limit
            // label.
            if ((SelectedTopology == 1) || (SelectedTopology == 0))
            {
                ModulationLimittxt = md_Declarations.ModH[0, name].ToString();
            }

            else if (SelectedTopology == 2)
            {
                ModulationLimittxt = md_Declarations.ModH[0, name].ToString();
            }
            else
            {
                ModulationLimittxt = md_Declarations.ModH[0, name].ToString();
            }

            // Sixteen step weights feed the phase-in speed list, one entry per weight.
            int[] Spw = { 1, 2, 4, 8, 16, 32, 64, 128, 256, 384, 512, 640, 768, 832, 960, 1024 };
            Cmbx_PhaseInSpeed.Clear();

            Cmbx_SRDelay.Clear();
            double temp;

            for (int i = 0; i <= 15; i++)
            {
                // Each entry is ModH[0] × weight / (5 × frequency). For example, ModH[0] = 50 at
                // frequency 100 with weight 1 gives 0.1, shown as "0.1s". At frequency 500 the
                // result is 0.02, which is 0.09 or less, so it is scaled by 1000 and shown as
                // "20ms".
                temp = md_Declarations.ModH[0, name] * Spw[i] / (5f * md_Declarations.SwitchFreq_Val[name]);
                if (temp > 0.09)
                {
                    Cmbx_PhaseInSpeed.Add(Math.Round(temp, 2).ToString() + "s");
                }
                else
                {
                    Cmbx_PhaseInSpeed.Add(Math.Round(temp * 1000, 2).ToString() + "ms");
                }
            }
            // The SR delay list has 64 entries from 0 to 315 in steps of 5.
            for (int i = 0; i <= 63; i++)
                Cmbx_SRDelay.Add((i * 5).ToString());


            Cmbx_ModulationHighLimit.Clear();
            foreach (var item in FillArray)
            {
                Cmbx_ModulationHighLimit.Add(item);
            }
            if (Cmbx_PWMFrequency_SelectedIndexChanged == false)
            {
                Cmbx_PWMFrequencyItems.Clear();
                foreach (var item in PWMFrequencyArray)
                {
                    Cmbx_PWMFrequencyItems.Add(item);

                }
                // Freq_Val[4] must round to an index within 0..1390; otherwise the
                // PWMFrequencyArray lookup on the next line throws.
                Cmbx_PWMFrequencyIndex = Convert.ToInt32(Math.Round(md_Declarations.Freq_Val[4, name]));
            SelectFreqTxt = PWMFrequencyArray[Cmbx_PWMFrequencyIndex];
            }
            // The selections are restored after the lists are refilled, because clearing a list
            // does not keep its selected index.
            Cmbx_ModulationHighLimitIndex = Convert.ToInt32(Math.Round(md_Declarations.ModH[1, name]));
            Cmbx_PhaseInSpeedIndex = md_Declarations.SR_PhaseSpeed[name];
            Cmbx_SRDelayIndex = md_Declarations.SR_Delay[name];
            Cmbx_InverseGainIndex = md_Declarations.DBG[name];
            Cmbx_GroupIDIndex = md_Declarations.Group_ID[name];
            Cmbx_NumberInGroupIndex = md_Declarations.No_in_group[name];
            CopyFrom = 0;
            CopyTo = 0;
            CopyType = 0;
        }
        /// <summary>
        /// Loads every checkbox from the channel's flags. Some flags are stored as integers where
        /// only 1 means checked, others are booleans. SR transition is shown inverted.
        /// </summary>
        private void SetUpCheckBoxes()
        {
            int name = Conversions.ToInteger(Name);
            Chkbx_PWMFullBridgeMode = md_Declarations.Full_Bridge[name];
            Chkbx_DoubleUpdate = Convert.ToBoolean(md_Declarations.DUpdate[name] == 1 ? true : false);
            Chkbx_PulseSkipping = md_Declarations.PulseSkip[name];
            Chkbx_EndOfCycleShutdown = md_Declarations.EOC_shutdown[name];
            Chkbx_PWM0 = md_Declarations.PulseSkipZ[name];
            Chkbx_PulseKiller = md_Declarations.PULSE_KILL[name];
            Chkbx_DutyBalance = Convert.ToBoolean(md_Declarations.DBE[name] == 1 ? true : false);
            Chkbx_SRPhaseIn = Convert.ToBoolean(md_Declarations.SR_Phase[name] == 1 ? true : false);
            Chkbx_SRTransition = !md_Declarations.SR_trans[name];
            Chkbx_FastPhaseIn = md_Declarations.Fast_Phase_In[name];
            Chkbx_EnableOCPDuty = Convert.ToBoolean(md_Declarations.OCP_Duty[name] == 1 ? true : false);
            Chkbx_DisableSync = Convert.ToBoolean(md_Declarations.Sy_E[name] == 1 ? true : false);
            // The sync area is greyed out while sync is disabled and transparent otherwise.
            if (Chkbx_DisableSync)
            {
                SyncBg = new SolidColorBrush(Colors.LightGray, 1.0);


            }
            else
            {
                SyncBg = new SolidColorBrush(Colors.Transparent, 1.0);
            }
            Chkbx_EnableJitter = Convert.ToBoolean(md_Declarations.Sy_J[name] == 1 ? true : false);
            Rdbtn_5nsResolution = Convert.ToBoolean(md_Declarations.Sy_R[name] == 1 ? true : false);
        }
        /// <summary>
        /// Recomputes label visibility for six rows. Each row has two flags, one per edge, and a
        /// flag is set when modulation edges, voltage-second balance or the matching side arrow
        /// enables it. Row i reads side arrows 2i and 2i+1, so SideArrowItems needs at least 12
        /// items.
        /// </summary>
        private void ChangeVisofLbl()
        {
            for (int i = 0; i <= 5; i++)
            {
                ObservableCollection<bool> temp = ModVsbAdtValVis[i];
                // The single | evaluates all three sources; none is skipped once one is true.
                temp[0] = ModulatinEdges[i].TREnb | VoltageSecondBalance[i].TREnb | SideArrowItems[2 * i].TrEnb;
                temp[1] = ModulatinEdges[i].TFEnb | VoltageSecondBalance[i].TFEnb | SideArrowItems[2 * i + 1].TfEnb;
                // temp is the row object itself, so its flags change in place, and the row is
                // stored back at index i.
                ModVsbAdtValVis[i] = temp;
            }
        }
        /// <summary>
        /// Formats the four dead-time labels to 3 decimals in us, then redraws OUTA to OUTD. Each
        /// channel follows the same steps: convert both edge times to positions, tell
        /// ChangeXAxisYAxis* whether the first edge lies to the right of the second, then call
        /// AssignWhileMove*. Label visibility is refreshed last, after all four channels.
        /// </summary>
        private void UpdateOUTWaveforms()
        {
            int name = Conversions.ToInteger(Name);
            SWDTDelay = Math.Round(SWDT, 3).ToString() + "us";
            SRDTPSFBDelay = Math.Round(SRDT_PSFB, 3).ToString() + "us";
            APDTDelay = Math.Round(APDT, 3).ToString() + "us";
            PADTDelay = Math.Round(PADT, 3).ToString() + "us";

            OUTA1 = T_2_X(md_Declarations.OUTA_T[0, name]);
            OUTA2 = T_2_X(md_Declarations.OUTA_T[1, name]);
            // For example, positions 300 and 100 pass true, while 100 and 300 pass false. Equal
            // positions also pass false.
            if (OUTA1 > OUTA2)
            {
                ChangeXAxisYAxis(true);
            }
            else
            {
                ChangeXAxisYAxis(false);

            }
            AssignWhileMove();

            OUTB1 = T_2_X(md_Declarations.OUTB_T[0, name]);
            OUTB2 = T_2_X(md_Declarations.OUTB_T[1, name]);
            if (OUTB1 > OUTB2)
            {
                ChangeXAxisYAxisB(true);
            }
            else
            {
                ChangeXAxisYAxisB(false);
            }
            AssignWhileMoveB();

            OUTC1 = T_2_X(md_Declarations.OUTC_T[0, name]);
            OUTC2 = T_2_X(md_Declarations.OUTC_T[1, name]);

            if (OUTC1 > OUTC2)
            {
                ChangeXAxisYAxisC(true);
            }
            else
            {
                ChangeXAxisYAxisC(false);

            }
            AssignWhileMoveC();

            OUTD1 = T_2_X(md_Declarations.OUTD_T[0, name]);
            OUTD2 = T_2_X(md_Declarations.OUTD_T[1, name]);
            if (OUTD1 > OUTD2)
            {
                ChangeXAxisYAxisD(true);
            }
            else
            {
                ChangeXAxisYAxisD(false);
            }
            AssignWhileMoveD();

            ChangeVisofLbl();
        }

        /// <summary>
        /// Redraws the two SR waveforms with the same compare-then-assign steps used for the
        /// outputs, then calls VariableChange. The SR1L/SR2L times are used when Rdbtn_Normal is
        /// set, and the SR1/SR2 times otherwise.
        /// </summary>
        private void UpdateSR()
        {
            int name = Conversions.ToInteger(Name);
            SWRTDelay = Math.Round(SRDT, 3).ToString() + "us";

            if (!Rdbtn_Normal)
            {
                SR11 = T_2_X(md_Declarations.SR1_T[0, name]);
                SR12 = T_2_X(md_Declarations.SR1_T[1, name]);
                SR21 = T_2_X(md_Declarations.SR2_T[0, name]);
                SR22 = T_2_X(md_Declarations.SR2_T[1, name]);
            }
            else
            {
                SR11 = T_2_X(md_Declarations.SR1L_T[0, name]);
                SR12 = T_2_X(md_Declarations.SR1L_T[1, name]);
                SR21 = T_2_X(md_Declarations.SR2L_T[0, name]);
                SR22 = T_2_X(md_Declarations.SR2L_T[1, name]);
            }

            if (SR11 > SR12)
            {
                ChangeXAxisYAxisSR1(true);
            }
            else
            {
                ChangeXAxisYAxisSR1(false);

            }
            AssignWhileMoveSR1();
            if (SR21 > SR22)
            {
                ChangeXAxisYAxisSR2(true);
            }
            else
            {
                ChangeXAxisYAxisSR2(false);
            }
            AssignWhileMoveSR2();
            // ChangeVisofLbl indexes SideArrowItems, so it is skipped while that collection is
            // null.
            if (SideArrowItems != null) ChangeVisofLbl();
            VariableChange();
        }


        /// <summary>
        /// Index_2_X 인덱스 기반 x 좌표 계산 메서드
        /// </summary>
        private float Index_2_X(int val)
        {
            // Each index step is 22.5 units wide, so index 16 maps to 360.
            float koef = 22.5f;
            return koef * val;
        }

        /// <summary>
        /// X_2_Index 인덱스로 변환 메서드
        /// </summary>
        private int X_2_Index(float val)
        {
            // The cast truncates toward zero. For example, 40 gives 1 (40 / 22.5 ≈ 1.78), and any
            // position between -22.5 and 22.5 gives 0.
            float koef = 22.5f;
            return (int)(val / koef);

        }
        /// <summary>
        /// Sync 동기화 파형 설정 메서드
        /// </summary>
        private void SetupSyncWaveforms()
        {
            // The arrow is placed 16 − Interleave_Order steps from the left. With order 4 that is
            // 12 steps, or 270.
            int name = Conversions.ToInteger(Name);
            SyncArrowLeft = Index_2_X(16 - md_Declarations.Interleave_Order[name]);
            // The delay is one sixteenth of the period times Interleave_Order. For example,
            // frequency 500 and order 4 give 2 / 16 × 4 = 0.5, shown as "Sync Delay = 0.5000us".
            Lbl_SyncDelay = "Sync Delay = " + Strings.FormatNumber(Math.Round((1000f / md_Declarations.SwitchFreq_Val[name]) / 16 * md_Declarations.Interleave_Order[name], 4), 4, TriState.UseDefault, TriState.UseDefault, TriState.UseDefault) + "us";
        }
        /// <summary>
        /// Returns ∓20 × 2^(3 − index) divided by 1000, where Pos gives the negative value and wins
        /// if both flags are set. Index 0 gives −0.16 for Pos and 0.16 for neg, and index 3 gives
        /// ±0.02. Each index above 3 halves the magnitude again, so index 4 gives ±0.01. With
        /// neither flag set the result is 0.
        /// </summary>
        private float CalcullateTrTf_VSB(bool Pos, bool neg)
        {
            float CalculatedTrTf = 0;
            if (Pos)
            {
                CalculatedTrTf = (float)(-20d * Math.Pow(2, (3 - ComboBoxVSBModulationValueSelectedIndex)));
            }
            else if (neg)
            {
                CalculatedTrTf = (float)(20d * Math.Pow(2, (3 - ComboBoxVSBModulationValueSelectedIndex)));
            }
            return (CalculatedTrTf / 1e3f);
        }
    }
}
