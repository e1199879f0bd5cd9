/*
 * Derives the controller's output, input, current, power and temperature limits, the
 * switching-frequency entries and the wizard board values, all for the device whose index is Name
 * converted to an integer. The relay commands drive a four-panel setup wizard and several auto-set
 * buttons. Each calculation stores its results in the shared md_Declarations arrays, then pushes
 * them through md_Conversion.Set_Val; a final "Go All" call uses md_Declarations.Selected_ID
 * rather than Name. The buttons chain the calculations in a fixed order, so a later step reads
 * arrays an earlier one filled.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;


namespace Power_EvalXpress
{
    public partial class AutoSetupViewModel : BaseViewModel
    {
        /// <summary>
        /// Builds every protection threshold from one working voltage, VOUT_Command_Use, and the
        /// ceiling Output_Voltage[2, Name], which becomes VOUT_MAX. Each limit is a fixed multiple
        /// of the working voltage. Most limits are replaced by VOUT_MAX when they would exceed it.
        /// Each value is written to its array first and pushed with Set_Val afterwards, so the
        /// pushes see the finished numbers.
        /// </summary>
        public void thres_calcuation()
        {
            // Get_Val runs for both names before any of the arrays below are read or overwritten.
            md_Conversion.Get_Val("VOUT_COMMAND", Conversions.ToInteger(Name));
            md_Conversion.Get_Val("VOUT_MAX", Conversions.ToInteger(Name));

            // A positive wizard voltage overrides whatever VOUT_COMMAND held; zero or negative
            // leaves it unchanged.
            if (md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)] > 0.0d)
            { md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)] = (float)md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)]; }

            float VOUT_Command_Use;

            // With a wizard voltage, the working voltage drops to 80% of the ceiling when 1.2
            // times the command would pass the ceiling. Example: ceiling 12, wizard 11 gives 13.2
            // > 12, so the working voltage is 9.6; wizard 5 gives 6 < 12, so it stays 5. Without a
            // wizard voltage the command is used unclamped here.
            if (md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)] > 0.0d)
            {
                if (md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)] * 1.2d > md_Declarations.Output_Voltage[2, Conversions.ToInteger(Name)])
                { VOUT_Command_Use = (float)(md_Declarations.Output_Voltage[2, Conversions.ToInteger(Name)] * 0.8d); }
                else { VOUT_Command_Use = (float)md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)]; }
            }
            else { VOUT_Command_Use = md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)]; }

            // The stored VOUT_COMMAND gets the same 80% clamp, whether or not a wizard voltage was
            // given.
            if (md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)] * 1.2d > md_Declarations.Output_Voltage[2, Conversions.ToInteger(Name)])
            { md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)] = (float)(md_Declarations.Output_Voltage[2, Conversions.ToInteger(Name)] * 0.8d); }

            md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)] = (float)md_Declarations.Output_Voltage[2, Conversions.ToInteger(Name)];


            // Overvoltage fault is 1.2 times the working voltage, capped at VOUT_MAX: working 5
            // gives 6; working 9.6 gives 11.52, under a ceiling of 12.
            if ((double)VOUT_Command_Use * 1.2d > (double)md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)])
            { md_Declarations.VOUT_OV_FAULT_LIMIT[Conversions.ToInteger(Name)] = md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)]; }
            else { md_Declarations.VOUT_OV_FAULT_LIMIT[Conversions.ToInteger(Name)] = (float)(VOUT_Command_Use * 1.2d); }


            // The fast overvoltage setting is VOUT_MAX when the working voltage itself exceeds it.
            // Otherwise it is the larger of 1.25 times the working voltage and the value
            // VOUT_OV_FAST_SETTING_Conv returns for 0. That second value acts as a floor, and it
            // is requested twice.
            if ((double)VOUT_Command_Use > (double)md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)])
            { md_Declarations.VOUT_OV_FAST_SETTING[2, Conversions.ToInteger(Name)] = md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)]; }
            else if ((double)VOUT_Command_Use * 1.25d < (double)md_Conversion.VOUT_OV_FAST_SETTING_Conv(0.0f, Conversions.ToInteger(Name), Conversions.ToString(Strings.ChrW(71))))
            { md_Declarations.VOUT_OV_FAST_SETTING[2, Conversions.ToInteger(Name)] = md_Conversion.VOUT_OV_FAST_SETTING_Conv(0.0f, Conversions.ToInteger(Name), Conversions.ToString(Strings.ChrW(71))); }
            else { md_Declarations.VOUT_OV_FAST_SETTING[2, Conversions.ToInteger(Name)] = (float)(VOUT_Command_Use * 1.25d); }


            // The cap applies only when the working voltage itself exceeds VOUT_MAX, not when its
            // 1.15 multiple does; working 5 gives a warning at 5.75.
            if ((double)VOUT_Command_Use > (double)md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)])
            { md_Declarations.VOUT_OV_WARN_LIMIT[Conversions.ToInteger(Name)] = md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)]; }
            else { md_Declarations.VOUT_OV_WARN_LIMIT[Conversions.ToInteger(Name)] = (float)(VOUT_Command_Use * 1.15d); }


            // Undervoltage fault at 75% and warning at 80% of the working voltage, each capped at
            // VOUT_MAX: working 5 gives 3.75 and 4.
            if ((double)VOUT_Command_Use * 0.75d > (double)md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)])
            { md_Declarations.VOUT_UV_FAULT_LIMIT[Conversions.ToInteger(Name)] = md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)]; }
            else { md_Declarations.VOUT_UV_FAULT_LIMIT[Conversions.ToInteger(Name)] = (float)(VOUT_Command_Use * 0.75d); }


            if ((double)VOUT_Command_Use * 0.8d > (double)md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)])
            { md_Declarations.VOUT_UV_WARN_LIMIT[Conversions.ToInteger(Name)] = md_Declarations.VOUT_MAX[Conversions.ToInteger(Name)]; }
            else { md_Declarations.VOUT_UV_WARN_LIMIT[Conversions.ToInteger(Name)] = (float)(VOUT_Command_Use * 0.8d); }

            md_Declarations.IOUT_OC_LV_FAULT_LIMIT[Conversions.ToInteger(Name)] = 0.0f;


            md_Conversion.Set_Val("VOUT_OV_FAULT_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("VOUT_OV_WARN_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("VOUT_UV_WARN_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("VOUT_UV_FAULT_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("VOUT_OV_FAST_SETTING", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("IOUT_OC_LV_FAULT_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("VOUT_MAX", Conversions.ToInteger(Name));



            // Input overvoltage fault follows Input_Voltage[2, Name]; the undervoltage fault,
            // turn-on and turn-off levels are all forced to 0.
            md_Declarations.VIN_OV_FAULT_LIMIT[2, Conversions.ToInteger(Name)] = md_Declarations.Input_Voltage[2, Conversions.ToInteger(Name)];
            md_Declarations.VIN_UV_FAULT_LIMIT[2, Conversions.ToInteger(Name)] = 0.0f;
            md_Declarations.VIN_ON[2, Conversions.ToInteger(Name)] = 0.0f;
            md_Declarations.VIN_OFF[2, Conversions.ToInteger(Name)] = 0.0f;

            md_Conversion.Set_Val("VIN_OV_FAULT_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("VIN_UV_FAULT_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("VIN_ON", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("VIN_OFF", Conversions.ToInteger(Name));

            // Current limits scale from Board[4, Name]: warning 1.15, fault 1.2, undercurrent 0.8,
            // fast 1.25. Example: 10 gives 11.5, 12, 8 and 12.5. Board must already hold the board
            // values, which copy_board_value provides.
            md_Declarations.IOUT_OC_WARN_LIMIT[2, Conversions.ToInteger(Name)] = (float)((double)md_Declarations.Board[4, Conversions.ToInteger(Name)] * 1.15d);
            md_Declarations.IOUT_OC_FAULT_LIMIT[2, Conversions.ToInteger(Name)] = (float)((double)md_Declarations.Board[4, Conversions.ToInteger(Name)] * 1.2d);
            md_Declarations.IOUT_UC_FAULT_LIMIT[2, Conversions.ToInteger(Name)] = (float)((double)md_Declarations.Board[4, Conversions.ToInteger(Name)] * 0.8d);
            md_Declarations.IOUT_OC_FAST_SETTING[2, Conversions.ToInteger(Name)] = (float)((double)md_Declarations.Board[4, Conversions.ToInteger(Name)] * 1.25d);

            md_Conversion.Set_Val("IOUT_OC_FAULT_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("IOUT_OC_WARN_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("IOUT_UC_FAULT_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("IOUT_OC_FAST_SETTING", Conversions.ToInteger(Name));

            var __I_Otg_nom = (float)(md_Declarations.Output_Power[1, Conversions.ToInteger(Name)] * 0.95d / md_Declarations.Input_Voltage[1, Conversions.ToInteger(Name)]);

            // Input overcurrent fault is 80% of the fast input overcurrent fault already stored at
            // row 2.
            md_Declarations.IIN_OC_FAULT_LIMIT[2, Conversions.ToInteger(Name)] = (float)(md_Declarations.IIN_FAST_OC_FAULT_LIMIT[2, Conversions.ToInteger(Name)] * 0.8d);

            md_Conversion.Set_Val("IIN_OC_FAULT_LIMIT", Conversions.ToInteger(Name));

            // Output overpower fault is 110% of Output_Power[1, Name]; 100 gives 110.
            md_Declarations.POUT_OP_FAULT_LIMIT[2, Conversions.ToInteger(Name)] = md_Declarations.Output_Power[1, Conversions.ToInteger(Name)] / 100f * 110f;

            md_Conversion.Set_Val("POUT_OP_FAULT_LIMIT", Conversions.ToInteger(Name));

            // Temperature warning and fault are fixed at 65 and 80 regardless of board data.
            md_Declarations.OT_WARN_LIMIT[2, Conversions.ToInteger(Name)] = 65.0f;
            md_Declarations.OT_FAULT_LIMIT[2, Conversions.ToInteger(Name)] = 80.0f;

            md_Conversion.Set_Val("OT_WARN_LIMIT", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("OT_FAULT_LIMIT", Conversions.ToInteger(Name));

            md_Conversion.Set_Val("VOUT_MAX", Conversions.ToInteger(Name));
            md_Conversion.Set_Val("VOUT_COMMAND", Conversions.ToInteger(Name));

            // Sends everything staged above using Selected_ID, which can differ from the Name
            // index used for the values.
            md_Conversion.Set_Val("Go All", md_Declarations.Selected_ID);

        }

        /// <summary>
        /// The rounded wiz_frequency[0] is used as a column index into the Freq_Switch table. That
        /// column's four rows fill Freq_Val rows 0–3, and the index itself is kept in row 4.
        /// Example: wiz_frequency[0] of 3 copies Freq_Switch[0..3, 3]. The index must fall within
        /// the table's columns. The switching frequency itself comes from wiz_frequency[1] and is
        /// the only value pushed.
        /// </summary>
        public void frequency_calculation()
        {

            md_Declarations.Freq_Val[4, Conversions.ToInteger(Name)] = (float)md_Declarations.wiz_frequency[0, Conversions.ToInteger(Name)];
            md_Declarations.Freq_Val[0, Conversions.ToInteger(Name)] = md_Declarations.Freq_Switch[0, (int)Math.Round((double)md_Declarations.Freq_Val[4, Conversions.ToInteger(Name)])];
            md_Declarations.Freq_Val[1, Conversions.ToInteger(Name)] = md_Declarations.Freq_Switch[1, (int)Math.Round((double)md_Declarations.Freq_Val[4, Conversions.ToInteger(Name)])];
            md_Declarations.Freq_Val[2, Conversions.ToInteger(Name)] = md_Declarations.Freq_Switch[2, (int)Math.Round((double)md_Declarations.Freq_Val[4, Conversions.ToInteger(Name)])];
            md_Declarations.Freq_Val[3, Conversions.ToInteger(Name)] = md_Declarations.Freq_Switch[3, (int)Math.Round((double)md_Declarations.Freq_Val[4, Conversions.ToInteger(Name)])];

            md_Declarations.SwitchFreq_Val[Conversions.ToInteger(Name)] = (float)md_Declarations.wiz_frequency[1, Conversions.ToInteger(Name)];
            md_Conversion.Set_Val("SwitchFreq", Conversions.ToInteger(Name));


        }

        /// <summary>
        /// Runs the four scale routines in the same order the buttons use: input current, output
        /// current, input voltage, output voltage.
        /// </summary>
        public void cmd_calculation()
        {
            IIN_Scale();
            IOUT_Scale();
            VIN_Scale();
            VOUT_Scale();
        }


        /// <summary>
        /// Calls store_current_register before loading, then reads the "Cmd" entries of the misc
        /// wizard file. Both calls act on Selected_ID, not on the id argument.
        /// </summary>
        public void load_misc_reg_settings(int id)
        {

            md_Load_Save.store_current_register(md_Declarations.Selected_ID);

            string baseDir = System.AppContext.BaseDirectory;


            // The file is found relative to the application's base directory, so the
            // Restricted/Wizard folder must be deployed next to the executable.
            string filePath = Path.Combine(baseDir, "Restricted", "Wizard", "wizard_settings_misc.55s");
            md_Load_Save.Load_Settings_wizard(filePath, md_Declarations.Selected_ID, "Cmd");
        }


        /// <summary>
        /// Loads the "Brd" entries from the same default wizard file that load_def_reg_settings
        /// reads for "Cmd". Unlike the misc loader, it calls no store_current_register first.
        /// </summary>
        public void load_def_brd_settings(int id)
        {
            string baseDir = System.AppContext.BaseDirectory;

            string filePath = Path.Combine(baseDir, "Restricted", "Wizard", "wizard_settings.55s");
            md_Load_Save.Load_Settings_wizard(filePath, md_Declarations.Selected_ID, "Brd");
        }


        public void load_def_reg_settings(int id)
        {

            string baseDir = System.AppContext.BaseDirectory;

            string filePath = Path.Combine(baseDir, "Restricted", "Wizard", "wizard_settings.55s");
            md_Load_Save.Load_Settings_wizard(filePath, md_Declarations.Selected_ID, "Cmd");
        }


        /// <summary>
        /// Runs the complete automatic setup. Default register settings are loaded first, so the
        /// scaling, PWM, threshold and frequency steps start from known values. Next the raw wizard
        /// voltage is restored, the scales are recomputed with cmd_calculation, and everything is
        /// sent. Finally the switch is cycled, the filter gains are cleared and the filter setting
        /// view opens.
        /// </summary>
        [RelayCommand]
        private void AllButton()
        {
            load_def_reg_settings(Conversions.ToInteger(Name));
            IIN_Scale();
            IOUT_Scale();
            VIN_Scale();
            VOUT_Scale();

            PWM_calcuation();
            thres_calcuation();

            frequency_calculation();
            // When a positive wizard voltage was entered, this sets VOUT_COMMAND back to the raw
            // wizard voltage, replacing the clamped value thres_calcuation left in the array.
            if (md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)] > 0.0d)
            {
                md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)] = (float)md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)];

                md_Conversion.Set_Val("VOUT_COMMAND", Conversions.ToInteger(Name));
            }

            // Scaling runs again here because VOUT_COMMAND may have changed since the first pass.
            cmd_calculation();

            md_Conversion.Set_Val("Go All", md_Declarations.Selected_ID);

            // The switch state is pushed twice, first as 0 and then as 2, so the device receives
            // both writes in that order.
            md_Declarations.SW_On_Off[Conversions.ToInteger(Name)] = 0;
            md_Conversion.Set_Val("SW On/Off", Conversions.ToInteger(Name));
            md_Declarations.SW_On_Off[Conversions.ToInteger(Name)] = 2;
            md_Conversion.Set_Val("SW On/Off", Conversions.ToInteger(Name));

            // All four nonlinear gain entries, the doubled gain and FTE are zeroed and sent under
            // their own Set_Val names.
            md_Declarations.NL_Gain[0,Conversions.ToInteger(Name)] = 0;
            md_Declarations.NL_Gain[1,Conversions.ToInteger(Name)] = 0;
            md_Declarations.NL_Gain[2,Conversions.ToInteger(Name)] = 0;
            md_Declarations.NL_Gain[3,Conversions.ToInteger(Name)] = 0;
            md_Conversion.Set_Val("NL Gain", Conversions.ToInteger(Name));

            md_Declarations.Double_NLGain[Conversions.ToInteger(Name)] = 0;
            md_Conversion.Set_Val("Double NL Gain", Conversions.ToInteger(Name));

            md_Declarations.FTE[Conversions.ToInteger(Name)] = 0;
            md_Conversion.Set_Val("FTS", Conversions.ToInteger(Name));

            // Whatever Num_Dev is, the filter wizard flag is set and the view switches to the
            // filter setting feature.
            if (md_Declarations.Num_Dev > 1)
            {
                md_Declarations.open_filter_wiz = true;
                aDP1055.Feature = FeatureList.ADP1055FilterSetting;
            }
            else
            {
                md_Declarations.open_filter_wiz = true;
                aDP1055.Feature = FeatureList.ADP1055FilterSetting;
            }

        }

        [RelayCommand]
        private void AutoSetPWMButton()
        {

            PWM_calcuation();

        }

        [RelayCommand]
        private void AutoSetThreButton()
        {
            // Cal_Nom runs before the threshold calculation, which reads the nominal arrays it may
            // fill.
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            thres_calcuation();

        }

        /// <summary>
        /// Repeats the filter reset done at the end of AllButton without recalculating anything
        /// else.
        /// </summary>
        [RelayCommand]
        private void AutoSetFilterButton()
        {
            md_Declarations.NL_Gain[0, Conversions.ToInteger(Name)] = 0;
            md_Declarations.NL_Gain[1, Conversions.ToInteger(Name)] = 0;
            md_Declarations.NL_Gain[2, Conversions.ToInteger(Name)] = 0;
            md_Declarations.NL_Gain[3, Conversions.ToInteger(Name)] = 0;
            md_Conversion.Set_Val("NL Gain", Conversions.ToInteger(Name));

            md_Declarations.Double_NLGain[Conversions.ToInteger(Name)] = 0;
            md_Conversion.Set_Val("Double NL Gain", Conversions.ToInteger(Name));

            md_Declarations.FTE[Conversions.ToInteger(Name)] = 0;
            md_Conversion.Set_Val("FTS", Conversions.ToInteger(Name));

            md_Declarations.open_filter_wiz = true;
            aDP1055.Feature = FeatureList.ADP1055FilterSetting;
        }

        [RelayCommand]
        private void AutoSetGenSetButton()
        {

            load_misc_reg_settings(Conversions.ToInteger(Name));


        }

        /// <summary>
        /// Removes the first footer entry whose button is the auto-setup feature. The view then
        /// shows the last remaining footer feature, or InvalidateFeature when the footer is empty.
        /// </summary>
        [RelayCommand]
        private void CloseBtn()
        {
            FeatureList selectedfeature = FeatureList.ADP1055AutoSetup;
            EntityStruct selectedentity = null;
            int FooterItemsCount;

            foreach (EntityStruct item in aDP1055.FooterItems)
            {
                if (item.BtnName == selectedfeature)
                {
                    selectedentity = item;
                    break;
                }
            }

            aDP1055.FooterItems.Remove(selectedentity);

            FooterItemsCount = aDP1055.FooterItems.Count;

            if (FooterItemsCount > 0)
                aDP1055.Feature = aDP1055.FooterItems[FooterItemsCount - 1].BtnName;
            else
                aDP1055.Feature = FeatureList.InvalidateFeature;
        }

        [RelayCommand]
        private void FirstPanelNext()
        {
            // Advances only when all three text fields are non-null and non-empty; whitespace
            // still counts as filled. Otherwise it raises the panel 1 alert.
            if (Txtbx_InputVoltage != null && Txtbx_OutputCurrent != null && Txtbx_OutputVoltage != null && Txtbx_InputVoltage.Length > 0 && Txtbx_OutputCurrent.Length > 0 && Txtbx_OutputVoltage.Length > 0)
            {
                IsAdditionalVisible = false;
                SecondPanel = true;
                Panel1Alert = false;
            }
            else
            {
                Panel1Alert = true;
            }
        }

        [RelayCommand]
        private void SecondPanelNext()
        {
            // Requires both turns fields to be non-null and non-empty before moving to the third
            // panel.
            if (Txtbx_PrimarySideTurns != null && Txtbx_SecondarySideTurns != null && Txtbx_PrimarySideTurns.Length > 0 && Txtbx_SecondarySideTurns.Length > 0)
            {
                SecondPanel = false;
                ThirdPanel = true;
                Panel2Alert = false;
            }
            else
            {
                Panel2Alert = true;
            }
        }

        [RelayCommand]
        private void SecondPanelPrev()
        {

            IsAdditionalVisible = true;
            SecondPanel = false;

        }

        [RelayCommand]
        private void ThirdPanelNext()
        {
            // For topology 0 the switch selections must differ in four pairs: SW0 from SW2, SW0
            // from SW1, SW3 from SW1 and SW3 from SW2. SW0 versus SW3 and SW1 versus SW2 are not
            // compared. The non-short-circuit & evaluates every comparison.
            if (
     (Cmbx_SW0 != Cmbx_SW2) &
     (Cmbx_SW0 != Cmbx_SW1) &
     (Cmbx_SW3 != Cmbx_SW1) &
     (Cmbx_SW3 != Cmbx_SW2) &
     (Cmbx_Topology == 0)
 )
            {
                if (Panel3Alert != false)
                {
                    Panel3Alert = false;
                }
            }
            else
            {
                if (Panel3Alert != true)
                {
                    Panel3Alert = true;
                }
            }

            // For any nonzero topology the first test always raises the alert. This second test
            // then clears it when SW0 differs from SW2, the only pair checked there. Example:
            // topology 1 with SW0 = SW1 = 0 and SW2 = 1 passes.
            if ((Cmbx_SW0 != Cmbx_SW2) & (Cmbx_Topology != 0))
                if (Panel3Alert == true)
                    Panel3Alert = false;

            if (Panel3Alert == false)
            {
                ThirdPanel = false;
                FourthPanel = true;
            }

        }

        [RelayCommand]
        private void ThirdPanelPrev()
        {

            ThirdPanel = false;
            SecondPanel = true;

        }

        [RelayCommand]
        private void FourthPanelPrev()
        {

            FourthPanel = false;
            ThirdPanel = true;
        }

        [RelayCommand]
        private void PanelClose()
        {
            IsAdditionalVisible = false;
            SecondPanel = false;
            ThirdPanel = false;
            FourthPanel = false;

        }

        [RelayCommand]
        private void FourthPanelSubmit()
        {
            // Accepts when the two SR selections differ, or whenever TopoSelect2 is 1, regardless
            // of the selections.
            if ((!(Cmbx_SR0 == Cmbx_SR1)) | (TopoSelect2 == 1))
            {
                Panel4Alert = false;

            }
            else
            {
                Panel4Alert = true;
            }




            if (Panel4Alert == false)
            {

                IsAdditionalVisible = false;
                SecondPanel = false;
                ThirdPanel = false;
                FourthPanel = false;


                // The board defaults are loaded and copied into Board before the resistor and
                // inductor routines run. Those routines write new rows into Board_wiz, so the
                // second copy_board_value carries them into Board and Board_trim.
                load_def_brd_settings(Conversions.ToInteger(Name));
                copy_board_value();
                resistor_value_calc();
                calc_induct();
                copy_board_value();

                IIN_Scale();
                IOUT_Scale();
                VIN_Scale();
                VOUT_Scale();

                // As in AllButton, a positive wizard voltage becomes VOUT_COMMAND and is sent
                // before the full "Go All" write.
                if (md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)] > 0.0d)
                {
                    md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)] = (float)md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)];
                    md_Conversion.Set_Val("VOUT_COMMAND", Conversions.ToInteger(Name));
                }
                md_Conversion.Set_Val("Go All", md_Declarations.Selected_ID);

                md_Declarations.wizard_open = false;

                Form_Setup();



            }

        }

        /// <summary>
        /// Copies rows 0–37 of Board_wiz into Board for the Name column. Board_trim rows 0–4 are
        /// then taken from Board_wiz rows 11, 29, 3, 5 and 5. For example, Board_trim[1] receives
        /// Board_wiz[29], and trim rows 3 and 4 both receive row 5.
        /// </summary>
        public void copy_board_value()
        {
            string[] ar = Strings.Split("11,29,3,5,5", ",");
            for (int n = 0; n <= 37; n++)
            {
                md_Declarations.Board[n, Conversions.ToInteger(Name)] = md_Declarations.Board_wiz[n, Conversions.ToInteger(Name)];
            }

            for (int n = 0; n <= 4; n++)
            {
                md_Declarations.Board_trim[n, Conversions.ToInteger(Name)] = md_Declarations.Board_wiz[Conversions.ToInteger(ar[n]), Conversions.ToInteger(Name)];
            }

        }
        /// <summary>
        /// Fills Board_wiz rows 11, 6, 5, 29 and 3 from other Board_wiz rows and the wizard
        /// voltage. Because the arithmetic is double, a zero divisor gives infinity or NaN instead
        /// of an exception.
        /// </summary>
        public void resistor_value_calc()
        {

            md_Declarations.Board_wiz[11, Conversions.ToInteger(Name)] = (0.8d * md_Declarations.Board_wiz[0, Conversions.ToInteger(Name)] * md_Declarations.Board_wiz[10, Conversions.ToInteger(Name)]) / (md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)] * md_Declarations.Board_wiz[9, Conversions.ToInteger(Name)] * md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)]);

            // Row 6 is fixed at 1 and row 5 takes the rest of the wizard voltage: 12 gives 11 and
            // 1.
            md_Declarations.Board_wiz[6, Conversions.ToInteger(Name)] = 1.0d;
            md_Declarations.Board_wiz[5, Conversions.ToInteger(Name)] = md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)] - md_Declarations.Board_wiz[6, Conversions.ToInteger(Name)];

            // Row 29 is row 0 times the ratio row 2 / row 1, minus one: 48 × (1 / 4) − 1 = 11.
            md_Declarations.Board_wiz[29, Conversions.ToInteger(Name)] = md_Declarations.Board_wiz[0, Conversions.ToInteger(Name)] * (md_Declarations.Board_wiz[2, Conversions.ToInteger(Name)] / md_Declarations.Board_wiz[1, Conversions.ToInteger(Name)]) - 1.0d;

            // With CS2_Sense at 0, the device's CS2_Range_Reg picks the CS_Range_Usable entry, so
            // that register must be a valid index. Any other sense value uses entry 2. Either way
            // the result is divided by row 4.
            if (md_Declarations.CS2_Sense[Conversions.ToInteger(Name)] == 0)
            {
                md_Declarations.Board_wiz[3, Conversions.ToInteger(Name)] = md_Declarations.CS_Range_Usable[md_Declarations.CS2_Range_Reg[Conversions.ToInteger(Name)]] / md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)];
            }
            else
            {
                md_Declarations.Board_wiz[3, Conversions.ToInteger(Name)] = md_Declarations.CS_Range_Usable[2] / md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)];
            }


        }

        /// <summary>
        /// Derives Board_wiz rows 12–15 from the wizard voltage, row 4 and wiz_frequency[1, Name].
        /// Each result is rounded to one decimal; Math.Round uses round-half-to-even.
        /// </summary>
        public void calc_induct()
        {
            // Duty is the wizard voltage divided by row 0 × row 2 / row 1, the same ratio used for
            // row 29. Example: 5 / (48 × 1 / 4) ≈ 0.417. If the duty exceeds 1, the (1 − duty)
            // factor below turns the result negative.
            float duty = (float)(md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)] / (md_Declarations.Board_wiz[0, Conversions.ToInteger(Name)] * md_Declarations.Board_wiz[2, Conversions.ToInteger(Name)] / md_Declarations.Board_wiz[1, Conversions.ToInteger(Name)]));
            // Half of one switching period: 100000 gives 5e-6.
            float time = (float)(1.0d / md_Declarations.wiz_frequency[1, Conversions.ToInteger(Name)] / 2.0d);

            float L;
            L = (float)(1000 * (0.5 * (1 - duty) * time * md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)]) / (0.30 * md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)]));
            md_Declarations.Board_wiz[13, Conversions.ToInteger(Name)] = Math.Round(L, 1);

            float CP;
            float t2 = (float)(0.5d * md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)]);
            // Row 14 uses duty, the half period and half of row 4.
            CP = (float)(1000 * (duty * time * t2 * 10f) / 0.2);
            md_Declarations.Board_wiz[14, Conversions.ToInteger(Name)] = Math.Round(CP, 1);

            float TS_T;
            // The same value goes to rows 12 and 15: 200 divided by half of row 4, so row 4 of 10
            // gives 40.
            TS_T = (float)(200.0d / (0.5d * md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)]));
            md_Declarations.Board_wiz[12, Conversions.ToInteger(Name)] = Math.Round(TS_T, 1);

            md_Declarations.Board_wiz[15, Conversions.ToInteger(Name)] = Math.Round(TS_T, 1);




        }





    }
}
