/*
 * Reacts to edits on the auto-setup form by copying each new value into shared static tables in
 * md_Declarations, indexed by the board number parsed from Name. It then recomputes derived values
 * through md_Conversion.Cal_Nom and the scaling helpers. The handlers are CommunityToolkit.Mvvm
 * partial hooks, which run after the backing field is set and only when the value actually
 * changes. Several handlers assign other observable properties, so one edit can cascade: a text
 * box handler sets a mirror property, that property's handler writes its slot and recalculates,
 * and the text box handler then writes and recalculates again. Switch and rectifier selectors also
 * drive Panel3Alert and Panel4Alert to flag conflicting assignments.
 */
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
using static Power_EvalXpress.md_Declarations;

namespace Power_EvalXpress
{
    public partial class AutoSetupViewModel : BaseViewModel
    {
        /// <summary>
        /// Shows the topology message only when handleTopologyChange is set, then re-arms the flag.
        /// Code that clears the flag before assigning TopoSelect1 therefore suppresses exactly one
        /// prompt. TopoMessageBax receives the new value first and the old value second.
        /// </summary>
        partial void OnTopoSelect1Changed(int oldValue, int newValue)
        {
            if (handleTopologyChange)
                TopoMessageBax(newValue, oldValue);
            handleTopologyChange = true;
        }

        /// <summary>
        /// Refreshes the schematic, records the choice in row 23 of Board for this board, then
        /// redraws the background. Only indices 0 and 1 are written, as 0.0 and 1.0; any other
        /// index leaves the previous Board value in place.
        /// </summary>
        partial void OnTopoSelect2Changed(int oldValue, int newValue)
        {
            ChangeSVG();

            switch (newValue)
            {
                case 0:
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

            // Index 1 forces the range register to 0 and sends it with Set_Val before the sensing
            // value itself is sent.
            if (md_Declarations.CS2_Sense[Conversions.ToInteger(Name)] == 1)
            {
                md_Declarations.CS2_Range_Reg[Conversions.ToInteger(Name)] = 0;
                md_Conversion.Set_Val("CS2_Range_Reg", Conversions.ToInteger(Name));
            }
            md_Conversion.Set_Val("CS2 Sensing", Conversions.ToInteger(Name));
            // After both device writes, the output current scale is recomputed and Cal_Nom runs
            // twice, as in the other handlers that rescale.
            IOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));

            // IsHighSide is true only for index 1; 0 or any other index clears it.
            if (newValue == 1)
                IsHighSide = true;
            else
                IsHighSide = false;
        }

        /// <summary>
        /// Mirrors the selection into TopoSelect1, which runs its own handler and may prompt, then
        /// swaps the panel drawing. The new topology is stored in Board_wiz row 31 only when no
        /// footer item is a PWM or filter window. Otherwise Form_Setup is called instead of storing
        /// it.
        /// </summary>
        partial void OnCmbx_TopologyChanged(int oldValue, int newValue)
        {
            TopoSelect1 = Cmbx_Topology;
            ChangePanelSVG();

            bool warning = false;

            // Each matching footer item raises its own warning, so an open PWM window and an open
            // filter window give two boxes. ShowAsync is not awaited, so the boxes open without
            // blocking, and the loop and the check below finish before the user answers.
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

            if (!warning)
                md_Declarations.Board_wiz[31, Conversions.ToInteger(Name)] = Cmbx_Topology;
            else
                Form_Setup();

        }

        /// <summary>
        /// Stores both the selected index (row 0) and the frequency value it names (row 1) for this
        /// board, then rebuilds the 128-entry modulation table from that frequency.
        /// </summary>
        partial void OnCmbxSwitchingFrequencySIChanged(int oldValue, int newValue)
        {
            md_Declarations.wiz_frequency[0, (Conversions.ToInteger(Name))] = CmbxSwitchingFrequencySI;
            md_Declarations.wiz_frequency[1, (Conversions.ToInteger(Name))] = Convert.ToDouble(CmbxSwitchingFrequency[CmbxSwitchingFrequencySI]);
            // Each index from 0 to 127 is converted with Mod_Conversion at the stored frequency
            // (narrowed to float), halved and rounded to three decimals. For example, a conversion
            // result of 1.2346 is stored as 0.617.
            for (int index = 0; index <= 127; index++)
                modulation[index] = Math.Round(md_Conversion.Mod_Conversion(index, (float)md_Declarations.wiz_frequency[1, Conversions.ToInteger(Name)]) / 2.0f, 3);
        }

        partial void OnIsCapEnableChanged(bool oldValue, bool newValue)
        {
            // IIf yields a boxed 1 or 0, so an enabled option stores 1.0 and a disabled one stores
            // 0.0 in Board_wiz row 22.
            md_Declarations.Board_wiz[22, Conversions.ToInteger(Name)] = Conversions.ToDouble(Interaction.IIf(newValue, (object)1, (object)0));

            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnIs2ndStageEnableChanged(bool oldValue, bool newValue)
        {
            // Uses the same encoding as the capacitor flag: enabled stores 1.0, disabled 0.0, here
            // in Board_wiz row 24.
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

        /// <summary>
        /// Writes row 0, the same slot the input voltage text box writes after setting this
        /// property.
        /// </summary>
        partial void OnTopoInputValChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[0, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// An empty box is ignored, so clearing the field keeps the previous values. Otherwise the
        /// text is copied into N1Input and TopoInputVal, and each of their handlers writes its own
        /// slot and runs Cal_Nom. Row 0 is then written and Cal_Nom runs once more. For input 12,
        /// row 9 becomes 12 and IIN_Scale runs, then row 0 becomes 12. If a mirror already held
        /// "12", its handler does not fire.
        /// </summary>
        partial void OnTxtbx_InputVoltageChanged(string oldValue, string newValue)
        {
            if (Txtbx_InputVoltage.Length > 0)
            {
                N1Input = Txtbx_InputVoltage;
                TopoInputVal = Txtbx_InputVoltage;
                md_Declarations.Board_wiz[0, Conversions.ToInteger(Name)] = Convert.ToDouble(Txtbx_InputVoltage);
                md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            }
        }

        /// <summary>
        /// Unlike the other text boxes, this one stores into Board_wiz_voltage and triggers no
        /// rescale or Cal_Nom. Empty text is ignored.
        /// </summary>
        partial void OnTxtbx_OutputVoltageChanged(string oldValue, string newValue)
        {

            if (Txtbx_OutputVoltage.Length > 0)
            {
                md_Declarations.Board_wiz_voltage[Conversions.ToInteger(Name)] = Convert.ToDouble(Txtbx_OutputVoltage);
            }
        }

        partial void OnTxtbx_OutputCurrentChanged(string oldValue, string newValue)
        {
            // Non-empty text is mirrored into LoadCurrentInput, whose handler writes row 4,
            // rescales and runs Cal_Nom twice. Row 4, IOUT_Scale and Cal_Nom are then repeated
            // here, which also covers the case where LoadCurrentInput already held the same text
            // and its handler did not run.
            if (Txtbx_OutputCurrent.Length > 0)
            {
                LoadCurrentInput = Txtbx_OutputCurrent;
                md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)] = Convert.ToDouble(Txtbx_OutputCurrent);
                IOUT_Scale();
                md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            }
        }

        partial void OnTxtbx_PrimarySideTurnsChanged(string oldValue, string newValue)
        {

            // Turns are rounded to a whole number using Math.Round's default round-half-to-even,
            // so 7.6 becomes 8 and 2.5 becomes 2. The rounded value is mirrored as text into
            // N1input, whose handler stores row 1 and rescales, and it is stored in row 1 again
            // here.
            if (Txtbx_PrimarySideTurns.Length > 0)
            {
                N1input = Math.Round(Convert.ToDouble(Txtbx_PrimarySideTurns)).ToString();
                md_Declarations.Board_wiz[1, Conversions.ToInteger(Name)] = Math.Round(Convert.ToDouble(Txtbx_PrimarySideTurns));
                VIN_Scale();
                md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            }
        }

        partial void OnTxtbx_SecondarySideTurnsChanged(string oldValue, string newValue)
        {
            // Works like the primary turns, but for N2input and row 2; for example, 3.5 rounds to
            // 4.
            if (Txtbx_SecondarySideTurns.Length > 0)
            {
                N2input = Math.Round(Convert.ToDouble(Txtbx_SecondarySideTurns)).ToString();
                md_Declarations.Board_wiz[2, Conversions.ToInteger(Name)] = Math.Round(Convert.ToDouble(Txtbx_SecondarySideTurns));
                VIN_Scale();
                md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            }
        }

        /// <summary>
        /// N2Input feeds row 10 and the input current scale, separate from N2input, which feeds row
        /// 2.
        /// </summary>
        partial void OnN2InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[10, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// The value goes both to Board_wiz row 11 and to Board_trim row 0 for this board, followed
        /// by the input current rescale.
        /// </summary>
        partial void OnRTextboxChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[11, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[0, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Stored in Board_wiz row 29 and Board_trim row 1, after which the input voltage scale is
        /// recomputed.
        /// </summary>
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

        /// <summary>
        /// One value fills three slots: Board_wiz row 5 and Board_trim rows 3 and 4, followed by
        /// the output voltage rescale.
        /// </summary>
        partial void OnR1InputChanged(string oldValue, string newValue)
        {

            md_Declarations.Board_wiz[5, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[3, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[4, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Shares the output voltage rescale with R1 but has no Board_trim copy.
        /// </summary>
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

        /// <summary>
        /// Sense resistance goes to row 3 and changes the output current scale, the same rescale
        /// triggered by the load current and the sense location.
        /// </summary>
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

        partial void OnC2InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[18, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnL2ESRnputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[16, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnL2InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[17, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnC1ESRInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[15, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnC1InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[14, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnL1ESRInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[12, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnL1InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[13, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Writes row 1, the same slot as the primary turns text box, which assigns this property.
        /// One turns edit therefore runs VIN_Scale twice and Cal_Nom three times.
        /// </summary>
        partial void OnN1inputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[1, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnN2inputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[2, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Row 4 is shared with the output current text box, which assigns this property before
        /// writing row 4 itself.
        /// </summary>
        partial void OnLoadCurrentInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnNrmlModeInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[20, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnLightLoadInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[21, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Cmb1 to Cmb6 store their combo index in Board_wiz rows 32 to 37 and recalculate. The
        /// switch and rectifier selectors below assign these properties.
        /// </summary>
        partial void OnCmb1Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[32, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnCmb2Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[33, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnCmb3Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[34, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnCmb4Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[35, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnCmb5Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[36, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnCmb6Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[37, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnCmbx_SW0Changed(int oldValue, int newValue)
        {
            // Mirrors the selection into Cmb1, whose handler stores row 32 and runs Cal_Nom, then
            // re-evaluates the switch conflict flag. Row 32 is also written directly below, so it
            // is stored even when Cmb1 already held this index and its handler did not run.
            Cmb1 = Cmbx_SW0;
            // For topology 0, the alert clears only when SW0 differs from SW1 and SW2, and SW3
            // differs from SW1 and SW2. SW0 is not compared with SW3, nor SW1 with SW2. For
            // example, switches 0,1,2,0 clear the alert and 0,1,0,3 raise it. For any other
            // topology this test fails, so the alert is raised first.
            if (Cmbx_SW0 != Cmbx_SW2 & Cmbx_SW0 != Cmbx_SW1 & Cmbx_SW3 != Cmbx_SW1 & Cmbx_SW3 != Cmbx_SW2 & Cmbx_Topology == 0)
            {
                if (Panel3Alert == true)
                {
                    Panel3Alert = false;
                }
            }
            else
            {
                if (Panel3Alert == false)
                {
                    Panel3Alert = true;
                }
            }
            // Because && binds looser than &, this reads (SW0 != SW2 and topology not 0) and alert
            // set. Outside topology 0, only SW0 and SW2 matter: topology 1 with SW0=0 and SW2=1
            // ends with no alert, while SW0=SW2 keeps it raised.
            if (Cmbx_SW0 != Cmbx_SW2 & Cmbx_Topology != 0 && Panel3Alert == true) Panel3Alert = false;
            md_Declarations.Board_wiz[32, Conversions.ToInteger(Name)] = newValue;
        }
        
        partial void OnCmbx_SW1Changed(int oldValue, int newValue)
        {
            // Applies the same conflict rule as SW0, mirroring into Cmb2 and storing row 33.
            Cmb2 = Cmbx_SW1;
            if (Cmbx_SW0 != Cmbx_SW2 & Cmbx_SW0 != Cmbx_SW1 & Cmbx_SW3 != Cmbx_SW1 & Cmbx_SW3 != Cmbx_SW2 & Cmbx_Topology == 0)
            {
                if (Panel3Alert == true)
                {
                    Panel3Alert = false;
                }
            }
            else
            {
                if (Panel3Alert == false)
                {
                    Panel3Alert = true;
                }
            }
            if (Cmbx_SW0 != Cmbx_SW2 & Cmbx_Topology != 0 && Panel3Alert == true) Panel3Alert = false;
            md_Declarations.Board_wiz[33, Conversions.ToInteger(Name)] = newValue;
        }

        partial void OnCmbx_SW2Changed(int oldValue, int newValue)
        {
            // Applies the same rule again, through Cmb3 and row 34.
            Cmb3 = Cmbx_SW2;
            if (Cmbx_SW0 != Cmbx_SW2 & Cmbx_SW0 != Cmbx_SW1 & Cmbx_SW3 != Cmbx_SW1 & Cmbx_SW3 != Cmbx_SW2 & Cmbx_Topology == 0)
            {
                if (Panel3Alert == true)
                {
                    Panel3Alert = false;
                }
            }
            else
            {
                if (Panel3Alert == false)
                {
                    Panel3Alert = true;
                }
            }
            if (Cmbx_SW0 != Cmbx_SW2 & Cmbx_Topology != 0 && Panel3Alert == true) Panel3Alert = false;
            md_Declarations.Board_wiz[34, Conversions.ToInteger(Name)] = newValue;
        }
        
        partial void OnCmbx_SW3Changed(int oldValue, int newValue)
        {
            // Applies the same rule again, through Cmb4 and row 35.
            Cmb4 = Cmbx_SW3;
            if (Cmbx_SW0 != Cmbx_SW2 & Cmbx_SW0 != Cmbx_SW1 & Cmbx_SW3 != Cmbx_SW1 & Cmbx_SW3 != Cmbx_SW2 & Cmbx_Topology == 0)
            {
                if (Panel3Alert == true)
                {
                    Panel3Alert = false;
                }
            }
            else
            {
                if (Panel3Alert == false)
                {
                    Panel3Alert = true;
                }
            }
            if (Cmbx_SW0 != Cmbx_SW2 & Cmbx_Topology != 0 && Panel3Alert == true) Panel3Alert = false;
            
            md_Declarations.Board_wiz[35, Conversions.ToInteger(Name)] = newValue;
        }

        partial void OnCmbx_SR0Changed(int oldValue, int newValue)
        {
            // Panel4Alert is raised when both rectifier selectors hold the same index and cleared
            // when they differ; for example, 0 and 1 clears it, while 1 and 1 raises it. The index
            // flows through Cmb5 to Board_wiz row 36 and is also stored directly in both Board_wiz
            // and Board row 36.
            Cmb5 = Cmbx_SR0;
            if (Cmbx_SR0 != Cmbx_SR1)
            {
                Panel4Alert = false;
            }
            else
            {
                Panel4Alert = true;
            }
            md_Declarations.Board_wiz[36, Conversions.ToInteger(Name)] = newValue;
            md_Declarations.Board[36, Conversions.ToInteger(Name)] = newValue;
        }

        partial void OnCmbx_SR1Changed(int oldValue, int newValue)
        {
            // Applies the same rule for the second rectifier, using Cmb6 and row 37 of Board_wiz
            // and Board.
            Cmb6 = Cmbx_SR1;
            if(Cmbx_SR0 != Cmbx_SR1)
            {
                Panel4Alert = false;
            }
            else
            {
                Panel4Alert = true;
            }
            md_Declarations.Board_wiz[37, Conversions.ToInteger(Name)] = newValue;
            md_Declarations.Board[37, Conversions.ToInteger(Name)] = newValue;
        }
    }
}
