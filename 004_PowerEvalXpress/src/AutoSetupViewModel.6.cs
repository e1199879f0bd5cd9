using Avalonia;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MsBox.Avalonia;
using System;
using System.ComponentModel.Design;
using System.Net.NetworkInformation;
using static md_Declarations;
using static Power_EvalXpress.AutoGenViewModel;

namespace Power_EvalXpress
{
    public partial class AutoSetupViewModel : BaseViewModel
    {
        [ObservableProperty]
        private int _cmb4;

        [ObservableProperty]
        private int _cmb5;

        [ObservableProperty]
        private int _cmb6;

        [ObservableProperty]
        private int _cmbx_SW0;

        [ObservableProperty]
        private int _cmbx_SW1;
        [ObservableProperty]
        private int _cmbx_SW2;
        [ObservableProperty]
        private int _cmbx_SW3;

        [ObservableProperty]
        private int _cmbx_SR0;
        [ObservableProperty]
        private int _cmbx_SR1;

        [ObservableProperty]
        private bool _panel1Alert;

        [ObservableProperty]
        private bool _panel2Alert;

        [ObservableProperty]
        private bool _panel3Alert;

        [ObservableProperty]
        private bool _panel4Alert;

        /// <summary>
        /// The first change after construction only arms the flag, so loading the initial topology
        /// shows no prompt; every later change goes to TopoMessageBax with the new and old values.
        /// </summary>
        partial void OnTopoSelect1Changed(int oldValue, int newValue)
        {
            if (flg)
                TopoMessageBax(newValue, oldValue);
            flg = true;
        }

        partial void OnTopoSelect2Changed(int oldValue, int newValue)
        {
            ChangeSVG();

            switch (newValue)
            {
                case 0:
                    // Board[23] holds the second topology selection as 0.0 or 1.0. Any other index
                    // leaves the stored value unchanged.
                    md_Declarations.Board[23, Conversions.ToInteger(Name)] = 0.0;
                    break;

                case 1:
                    md_Declarations.Board[23, Conversions.ToInteger(Name)] = 1.0;
                    break;
            }
            updateBackgroundImage();
        }

        partial void OnSenseLocIndexChanged(int oldValue, int newValue)
        {
            md_Declarations.CS2_Sense[Conversions.ToInteger(Name)] = newValue;
            updateBackgroundImage();

            // High-side sensing forces the CS2 range register to 0 and writes it to the device
            // before the sensing mode itself is sent.
            if (md_Declarations.CS2_Sense[Conversions.ToInteger(Name)] == 1)
            {
                md_Declarations.CS2_Range_Reg[Conversions.ToInteger(Name)] = 0;
                md_Conversion.Set_Val("CS2_Range_Reg", Conversions.ToInteger(Name));
            }
            md_Conversion.Set_Val("CS2 Sensing", Conversions.ToInteger(Name));
            // The output current scale depends on the sensing location, so it is rescaled after
            // the mode is set and before the nominal values are recomputed.
            IOUT_Scale();
            // Cal_Nom is called twice in a row here and in several handlers below; keep the pair
            // when editing so the results stay the same.
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));

            if (newValue == 1)
                IsHighSide = true;
            else
                IsHighSide = false;
        }

        partial void OnCmbx_TopologyChanged(int oldValue, int newValue)
        {
            // TopoSelect1 is set before the open-window check, so its change handler runs even
            // when the topology change is later refused.
            TopoSelect1 = Cmbx_Topology;
            ChangePanelSVG();

            bool warning = false;

            // Each open dependent window found in the footer gets its own warning, so with both
            // open the user sees two message boxes. ShowAsync is not awaited, so the check
            // finishes before either box is closed.
            foreach (var item in aDP1055.FooterItems)
            {
                if(item.BtnName == FeatureList.ADP1055PWM)
                {
                    warning = true;
                    var msg = MessageBoxManager.GetMessageBoxStandard("Warning", "Please close PWM window before changing topology",
                        MsBox.Avalonia.Enums.ButtonEnum.Ok,
                        MsBox.Avalonia.Enums.Icon.None,
                        WindowStartupLocation.CenterScreen);
                    _ = msg.ShowAsync();
                }
                if (item.BtnName == FeatureList.ADP1055FilterSetting)
                {
                    warning = true;
                    var msg = MessageBoxManager.GetMessageBoxStandard("Warning", "Please close Filter window before changing topology",
                        MsBox.Avalonia.Enums.ButtonEnum.Ok,
                        MsBox.Avalonia.Enums.Icon.None,
                        WindowStartupLocation.CenterScreen);
                    _ = msg.ShowAsync();
                }
            }

            // The topology is written to Board_wiz[31] only when neither the PWM nor the Filter
            // window is open; otherwise Form_Setup reloads the screen from the stored tables, so
            // the refused choice does not stick.
            if (!warning)
                md_Declarations.Board_wiz[31, Conversions.ToInteger(Name)] = Cmbx_Topology;
            else
                Form_Setup();

        }

        partial void OnCmbxSwitchingFrequencySIChanged(int oldValue, int newValue)
        {
            // Row 0 keeps the selected list index and row 1 keeps the frequency value parsed from
            // that entry; the modulation table is built from row 1.
            md_Declarations.wiz_frequency[0, (Conversions.ToInteger(Name))] = CmbxSwitchingFrequencySI;
            md_Declarations.wiz_frequency[1, (Conversions.ToInteger(Name))] = Convert.ToDouble(CmbxSwitchingFrequency[CmbxSwitchingFrequencySI]);
            // All 128 modulation entries are rebuilt for the new frequency, each halved and
            // rounded to 3 decimals.
            for (int index = 0; index <= 127; index++)
                modulation[index] = Math.Round(md_Conversion.Mod_Conversion(index, (float)md_Declarations.wiz_frequency[1, Conversions.ToInteger(Name)]) / 2.0f, 3);
        }

        partial void OnIsCapEnableChanged(bool oldValue, bool newValue)
        {
            // The check box is stored as 1.0 or 0.0 in the numeric board table.
            md_Declarations.Board_wiz[22, Conversions.ToInteger(Name)] = Conversions.ToDouble(Interaction.IIf(newValue, (object)1, (object)0));

            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnIs2ndStageEnableChanged(bool oldValue, bool newValue)
        {
            md_Declarations.Board_wiz[24, Conversions.ToInteger(Name)] = Conversions.ToDouble(Interaction.IIf(newValue, (object)1, (object)0));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnN1InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[9, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnTopoInputValChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[0, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnTxtbx_InputVoltageChanged(string oldValue, string newValue)
        {
            if (Txtbx_InputVoltage.Length > 0)
            {
                // Copying the voltage into N1Input and TopoInputVal fires their own handlers,
                // which write Board_wiz[9] and Board_wiz[0] and recompute, before the direct write
                // and Cal_Nom below.
                N1Input = Txtbx_InputVoltage;
                TopoInputVal = Txtbx_InputVoltage;
                md_Declarations.Board_wiz[0, Conversions.ToInteger(Name)] = Convert.ToDouble(Txtbx_InputVoltage);
                md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            }
        }

        partial void OnTxtbx_OutputVoltageChanged(string oldValue, string newValue)
        {

            if (Txtbx_OutputVoltage.Length > 0)
            {
                md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)] = Convert.ToDouble(Txtbx_OutputVoltage);
            }
        }

        partial void OnTxtbx_OutputCurrentChanged(string oldValue, string newValue)
        {
            if (Txtbx_OutputCurrent.Length > 0)
            {
                // Setting LoadCurrentInput keeps the load-current field in step with the output
                // current written to Board_wiz[4].
                LoadCurrentInput = Txtbx_OutputCurrent;
                md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)] = Convert.ToDouble(Txtbx_OutputCurrent);
                IOUT_Scale();
                md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            }
        }

        partial void OnTxtbx_PrimarySideTurnsChanged(string oldValue, string newValue)
        {

            if (Txtbx_PrimarySideTurns.Length > 0)
            {
                // Turns are rounded to whole numbers both for display and in the table, so 12.6 is
                // stored as 13.
                N1input = Math.Round(Convert.ToDouble(Txtbx_PrimarySideTurns)).ToString();
                md_Declarations.Board_wiz[1, Conversions.ToInteger(Name)] = Math.Round(Convert.ToDouble(Txtbx_PrimarySideTurns));
                VIN_Scale();
                md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            }
        }

        partial void OnTxtbx_SecondarySideTurnsChanged(string oldValue, string newValue)
        {
            if (Txtbx_SecondarySideTurns.Length > 0)
            {
                N2input = Math.Round(Convert.ToDouble(Txtbx_SecondarySideTurns)).ToString();
                md_Declarations.Board_wiz[2, Conversions.ToInteger(Name)] = Math.Round(Convert.ToDouble(Txtbx_SecondarySideTurns));
                VIN_Scale();
                md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            }
        }

        partial void OnN2InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[10, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnRTextboxChanged(string oldValue, string newValue)
        {
            // The same value goes into both the wizard table and trim row 0, so the two stay
            // equal.
            md_Declarations.Board_wiz[11, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[0, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnR6InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[29, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[1, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnR7InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[30, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnR1InputChanged(string oldValue, string newValue)
        {

            // R1 is copied into trim rows 3 and 4 as well as Board_wiz[5].
            md_Declarations.Board_wiz[5, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[3, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[4, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnR2InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[6, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnR4InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[26, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnC4InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[8, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnR3InputChanged(string oldValue, string newValue)
        {

            md_Declarations.Board_wiz[25, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnC3InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[7, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnC6InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[28, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnC5InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[27, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnSenseResChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[3, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnC2ESRInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[19, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }
    }
}
