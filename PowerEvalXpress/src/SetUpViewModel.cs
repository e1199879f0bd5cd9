/*
 * Holds the state behind the board setup page for board column 0. It copies slots of the shared
 * md_Declarations.Board table into bindable string, int and bool properties. Each generated change
 * hook writes an edited value back into Board, recomputes the derived scale registers through
 * md_Conversion and pushes them with Set_Val. Construction clears md_Declarations.isTabLoaded,
 * loads or marks the board data, fills the properties through Form_Setup and Form_Setup_VB, and
 * only then sets isTabLoaded, so the topology hook stays quiet while loading. Relay commands
 * either move the root view model's Feature to another page or set flags that open topology
 * dialogs, while CheckWarnings keeps two warning flags in step with the six switch selections.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Avalonia.Media.Imaging;
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Data.Converters;
using Avalonia.Data;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using Avalonia.Controls.ApplicationLifetimes;
using MsBox.Avalonia;
using Avalonia.Media;

namespace Power_EvalXpress
{
    public partial class SetUpViewModel : BaseViewModel
    {
        /// <summary>
        /// Root view model shared with the other pages; the commands here write its Feature, the
        /// constructor writes DeviceAdd, and CloseBtn edits its FooterItems.
        /// </summary>
        private RootViewModelADP1055 aDP1055;
        #region [Properties]

        /// <summary>
        /// Board index as text; Conversions.ToInteger turns "0" into 0, and the per-board
        /// md_Declarations arrays in this class are indexed with that value, so every edit here
        /// lands in board column 0.
        /// </summary>
        string Name = "0";
        public bool isloaded = false;

        /// <summary>
        /// Main topology index, mirrored in Board slot 31; ChangeSVG indexes PathArray with it, so
        /// it must be 0 to 3 whenever ChangeSVG runs.
        /// </summary>
        [ObservableProperty]
        public int _topoSelect1;

        /// <summary>
        /// Second-stage topology index, mirrored in Board slot 23; 1 enables the fifth and sixth
        /// switch combo boxes and the sync-switch warning check, 0 disables both.
        /// </summary>
        [ObservableProperty]
        public int _topoSelect2;

        /// <summary>
        /// Current-sense location index, mirrored in CS2_Sense; the value 1 sets IsHighSide and
        /// forces CS2_Range_Reg to 0 in the change hook.
        /// </summary>
        [ObservableProperty]
        public int _senseLocIndex;

        /// <summary>
        /// Rounded Input_Voltage[1] followed by "V", rebuilt on load and after R6 or R7 edits.
        /// </summary>
        [ObservableProperty]
        public string _vinLbl;

        /// <summary>
        /// Built after R1 or R2 edits from VOUT_COMMAND rounded to two places, e.g. 12.004 shows as
        /// "12V".
        /// </summary>
        [ObservableProperty]
        public string _voutLbl;

        /// <summary>
        /// Full file path of the diagram image, built by ChangeSVG from the working directory, the
        /// resource folder and a PathArray entry.
        /// </summary>
        [ObservableProperty]
        public string _setupImgSrc;

        /// <summary>
        /// Diagram file names indexed by TopoSelect1; with four entries, indices 0 to 3 are the
        /// valid range.
        /// </summary>
        private string[] PathArray = new string[] { "Untitled Diagram.drawio (8).svg", "HalfBridgeSwitch.drawio.svg", "Untitled Diagram.drawio (8).svg", "Untitled Diagram.drawio (8).svg" };
        int i = 0;
        /// <summary>
        /// Gates the confirmation prompt in OnTopoSelect1Changed; it is false only for the moment
        /// TopoMessageBax puts the previous index back.
        /// </summary>
        private bool askOnTopologyChange = true;

        #endregion [Properties]


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="adp1055">Instance of the Root View Model.</param>
        public SetUpViewModel(RootViewModelADP1055 adp1055)
        {
            aDP1055 = adp1055;

            // Cleared first so that property assignments made while loading, above all
            // TopoSelect1, do not run the PWM rewrite and confirmation prompt in
            // OnTopoSelect1Changed.
            md_Declarations.isTabLoaded = false;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            string a = Directory.GetCurrentDirectory();
            IsTopo = false;
            // Board slot 31 is a double and the cast truncates, so 2.0 becomes index 2; the hook
            // does not prompt here because isTabLoaded is still false.
            TopoSelect1 = (int)md_Declarations.Board[31, Conversions.ToInteger(Name)];
            // A new instance already holds 0 here, so the generated setter sees no change and
            // OnTopoSelect2Changed does not run; Form_Setup_VB later sets the stored value from
            // slot 23.
            TopoSelect2 = 0;
            // Must follow the TopoSelect1 assignment, since ChangeSVG picks the PathArray entry
            // from it.
            ChangeSVG();
            

            // With at least one device found, the first device's address entries are shown; with
            // none, the label reads Simulation Mode.
            if (md_Declarations.Num_Dev > 0)
            {
                // Conversion.Str puts a leading space before a non-negative number and
                // Conversion.Hex gives upper-case hex digits, so entries 5 and 88 produce ".. 5
                // -58 h".
                this.aDP1055.DeviceAdd = ".." + Conversion.Str(md_Declarations.Device_Address[0, 3]) + " -" + Conversion.Hex(md_Declarations.Device_Address[0, 2]) + " h";
            }
            else
            {
                this.aDP1055.DeviceAdd = "Simulation Mode";
            }

            // Loads board data and fills every bound property; it has to finish before isTabLoaded
            // is set on the next line.
            frm_Setup_Main_Load();
            // From here on a TopoSelect1 change coming from the view is treated as a user edit and
            // goes through the PWM rewrite and prompt.
            md_Declarations.isTabLoaded = true;
        }

        #region [Methods..]
        /// <summary>
        /// Brings the shared board data up to date for the selected device, resets board 0 through
        /// Force_to_default, then fills the page.
        /// </summary>
        private void frm_Setup_Main_Load()
        {
            byte[] tempConfigBytes;
            byte[] tempTransferFuncBytes;
            tempConfigBytes = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            tempTransferFuncBytes = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            // Loads the board settings from the device EEPROM the first time, unless in simulation mode
            if ((md_Declarations.Simulation_Mode == false))
            {
                // A board already loaded from file also skips the read, and setting First_Board
                // right after keeps later openings of the page from reading the EEPROM again.
                if ((md_Declarations.BoardFileLoad[md_Declarations.Selected_ID] == false) & (md_Declarations.First_Board[md_Declarations.Selected_ID] == false))
                {
                    md_Load_Save.Load_Board_EEPROM(md_Declarations.Selected_ID);
                    md_Declarations.First_Board[md_Declarations.Selected_ID] = true;
                }
            }
            else
            {
                // In simulation mode the device is only marked as read, without any EEPROM access.
                md_Declarations.First_Board[md_Declarations.Selected_ID] = true;
            }

            // Runs for board 0 whichever branch was taken above, before any property is filled.
            md_Conversion.Force_to_default(Conversions.ToInteger(Name));

            // The flag is cleared once seen; no later step of this method reads it.
            if (md_Declarations.open_topology[Conversions.ToInteger(Name)])
            {
                md_Declarations.open_topology[Conversions.ToInteger(Name)] = false;
            }

            // Runs before Form_Setup, so it sees TopoSelect2 still at 0 from the constructor and
            // clears IsCmb5 and IsCmb6; Form_Setup_VB sets them again from slot 23.
            updateBackgroundImage();
            Form_Setup();
        }
        #region [Form Setup]
        /// <summary>
        /// Sets the first current-sense range, runs Get_Val for the two CS2 settings, then reloads
        /// all page properties; TopoMessageBax also calls it after a confirmed topology change.
        /// </summary>
        public  void Form_Setup()
        {
            md_Declarations.CS1_V_Range = 1.6F;
            md_Conversion.Get_Val("CS2 Sensing", Conversions.ToInteger(Name));
            md_Conversion.Get_Val("CS2_Range_Reg", Conversions.ToInteger(Name));
            Form_Setup_VB();
        }

        #endregion [Form Setup]
        #endregion [Methods..]

        #region [Command Methods..]
        /// <summary>
        /// Every command in this region only stores one FeatureList value in the root view model's
        /// Feature; no property of this view model changes.
        /// </summary>
        [RelayCommand]
        private void SoftStart()
        {
            aDP1055.Feature = FeatureList.ADP1055SoftStart;
        }

        [RelayCommand]
        private void FaultResponse()
        {
            aDP1055.Feature = FeatureList.ADP1055FaultResponse;
        }

        [RelayCommand]
        private void SoftStop()
        {
            aDP1055.Feature = FeatureList.ADP1055SoftStop;
        }

        // CTRL Additional
        [RelayCommand]
        private void CtrlAdditional()
        {
            aDP1055.Feature = FeatureList.ADP1055CTRLAdd;
        }

        [RelayCommand]
        private void CommandMasking()
        {
            aDP1055.Feature = FeatureList.ADP1055CommandMasking;
        }
        // I Share
        [RelayCommand]
        private void IShare()
        {
            aDP1055.Feature = FeatureList.ADP1055IShare;
        }
        // Temp
        [RelayCommand]
        private void Temp()
        {
            aDP1055.Feature = FeatureList.ADP1055Temp;
        }
        // SMBAlert
        [RelayCommand]
        private void SMBAlert()
        {
            aDP1055.Feature = FeatureList.ADP1055SMBAlert;
        }
        // PGOOD
        [RelayCommand]
        private void PGOOD()
        {
            aDP1055.Feature = FeatureList.ADP1055PGOOD;
        }
        // Pout

        [RelayCommand]
        private void Pout()
        {
            aDP1055.Feature = FeatureList.ADP1055POUT;
        }
        // INN and OUT
        [RelayCommand]
        private void INNOUT()
        {
            // INNOUT stores the input-current feature value; the separate IOUT command below
            // stores the output-current one.
            aDP1055.Feature = FeatureList.ADP1055IIN;
        }
        // VOUT

        [RelayCommand]
        private void Vout()
        {
            aDP1055.Feature = FeatureList.ADP1055VOUT;
        }
        // GPIO
        [RelayCommand]
        private void GPIO()
        {
            aDP1055.Feature = FeatureList.ADP1055GPIO;
        }
        // VIIN
        [RelayCommand]
        private void VIIN()
        {
            aDP1055.Feature = FeatureList.ADP1055VIN;
        }
        // PWM and SR
        [RelayCommand]
        private void PWMAndSR()
        {
            aDP1055.Feature = FeatureList.ADP1055PWM;
        }
        // TEST
        [RelayCommand]
        private void Test()
        {
            aDP1055.Feature = FeatureList.ADP1055test;
        }


        // IOUT
        [RelayCommand]
        private void IOUT()
        {
            aDP1055.Feature = FeatureList.ADP1055IOUT;
        }

        // Trim Setting
        [RelayCommand]
        private void TrimSetting()
        {
            aDP1055.Feature = FeatureList.ADP1055Trim;
        }
        [RelayCommand]
        private void FilterSetting()
        {
            aDP1055.Feature = FeatureList.ADP1055FilterSetting;

        }

        #endregion [Command Methods..]


        #region [Topology MODAL Methods]
        /// <summary>
        /// Dialog flags: TopologyClick and the other click commands set one of them to open its
        /// view, and TopoClose clears them together.
        /// </summary>
        [ObservableProperty]
        public bool _isTopo;

        [ObservableProperty]
        public bool _isHWRect;

        [ObservableProperty]
        public bool _isRR1;

        [ObservableProperty]
        public bool _isRR2;

        [ObservableProperty]
        public bool _isLR;

        [ObservableProperty]
        public bool _isRRc;

        [ObservableProperty]
        public bool _isSenseRes;

        /// <summary>
        /// Unlike the dialog flags around them, IsCapEnable and Is2ndStageEnable hold board options
        /// stored in Board slots 22 and 24, and TopoClose leaves them alone.
        /// </summary>
        [ObservableProperty]
        public bool _isCapEnable;

        [ObservableProperty]
        public bool _is2ndStageEnable;

        [ObservableProperty]
        public bool _isResCap;

        [ObservableProperty]
        public bool _istranfEnable;

        [RelayCommand]
        private void TopologyClick()
        {     
            IsTopo = true;
        }

        [RelayCommand]
        private void ResCapClick()
        {
            IsResCap = true;
        }

        //close btn
        [RelayCommand]
        private void TopoClose()
        {
            // Clears the main dialog flag and every sub-dialog flag at once, including IsResCap
            // and IstranfEnable, so a sub-dialog left open does not come back when the topology
            // dialog is reopened.
            IsTopo = false;
            IsHWRect = false;
            IsRR1 = false;
            IsRR2 = false;
            IsLR = false;
            IsRRc = false;
            IsSenseRes = false;
            IsResCap = false;
            IstranfEnable = false;
        }

        // Topology select index modification
        private async void TopoMessageBax(int ind, int oldVal)
        {
            // Runs as async void from OnTopoSelect1Changed, so that hook returns at the await
            // below and the answer is handled later; ind is the new index TopoSelect1 already
            // holds and oldVal the one to restore.
            var box = MessageBoxManager
             .GetMessageBoxStandard("Warning",
                 "Changing the topology will change the PWM settings, Do you want to proceed ? ",
                 MsBox.Avalonia.Enums.ButtonEnum.YesNo);
            var result = await box.ShowAsync();
            //yes-clicked
            if (result == MsBox.Avalonia.Enums.ButtonResult.Yes)
            {
                // The confirmed index goes into Board slot 31, which IIN_Scale and VIN_Scale test;
                // index 1 makes both double their gain.
                md_Declarations.Board[31, Conversions.ToInteger(Name)] = ind;

                // Full bridge is set for every topology choice, the same as case 31 of
                // Form_Setup_VB does.
                md_Declarations.Full_Bridge[0] = true;
                md_Conversion.Set_Val("Full Bridge", Conversions.ToInteger(Name), true);
                // ChangeSVG reads TopoSelect1, which already equals ind; Form_Setup then reloads
                // all properties from Board and assigns TopoSelect1 the same value, so its hook
                // does not fire again.
                ChangeSVG();
                Form_Setup();
                askOnTopologyChange = true;
            }
            //no-clicked
            else
            {
                // Setting askOnTopologyChange to false before restoring oldVal lets
                // OnTopoSelect1Changed reapply the reverted value without prompting again.
                askOnTopologyChange = false;
                TopoSelect1 = oldVal;
                askOnTopologyChange = true;
            }
        }

        private void ChangeSVG() {
            // Only TopoSelect1 selects the image, even when called from the TopoSelect2 hook; a
            // value outside 0 to 3, such as -1 for an empty selection, throws
            // IndexOutOfRangeException.
            int ind = TopoSelect1;
            
            // Path.Combine joins the working directory and the resource folder, and the trailing
            // slash lets the file name be appended by plain concatenation, e.g. index 1 appends
            // the second PathArray entry.
            string CurDir = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Resources/ImagesAdp1055/SVGImages/");
            SetupImgSrc = CurDir + PathArray[ind];

        }

        /// <summary>
        /// These click commands only set their flag; clicking again while the dialog is open raises
        /// no change.
        /// </summary>
        [RelayCommand]
        private void HalfWaveRectifier1Click()
        {
            IsHWRect = true;
        }

        [RelayCommand]
        private void RR1Click()
        {
            IsRR1 = true;
        }

        [RelayCommand]
        private void RR2Click()
        {
            IsRR2 = true;
        }

        [RelayCommand]
        private void LoadCurrentClick()
        {
            IsLR = true;
        }

        [RelayCommand]
        private void RRCClick()
        {
            IsRRc = true;
        }

        [RelayCommand]
        private void SenseResClick()
        {
            IsSenseRes = true;
        }

        [RelayCommand]
        private void TransformerClick()
        {
            IstranfEnable = true;
        }

        private void updateBackgroundImage()
        {
            
            // Both sense-location branches apply the same rule, so IsCmb5 and IsCmb6 are true
            // exactly when TopoSelect2 is 1; SenseLocIndex 0 or 1 with TopoSelect2 1 enables both.
            if (SenseLocIndex == 1)
            {
                if(TopoSelect2 == 1)
                {
                    IsCmb5 = true;
                    IsCmb6 = true;
                }
                else
                {
                    IsCmb5 = false;
                    IsCmb6 = false;
                }
            }
            else
            {
                if(TopoSelect2 == 1)
                {
                    IsCmb5 = true;
                    IsCmb6 = true;
                }
                else
                {
                    IsCmb5 = false;
                    IsCmb6 = false;
                }
            }
        }
        /// <summary>
        /// Enable flags for the six switch combo boxes: IsCmb1 to IsCmb4 follow the main topology
        /// in Form_Setup_VB case 31, IsCmb5 and IsCmb6 follow TopoSelect2; the field without an
        /// underscore still generates IsCmb6.
        /// </summary>
        [ObservableProperty]
        public bool isCmb6;

        [ObservableProperty]
        public bool _isCmb4;

        [ObservableProperty]
        public bool _isCmb1;

        [ObservableProperty]
        public bool _isCmb2;

        [ObservableProperty]
        public bool _isCmb3;

        [ObservableProperty]
        public bool _isCmb5;

        /// <summary>
        /// True when SenseLocIndex is 1, set by OnSenseLocIndexChanged.
        /// </summary>
        [ObservableProperty]
        public bool _isHighSide;

        // Form Set up vb 
        public void Form_Setup_VB()
        {
            // Reloads every page property from board column 0. Each assignment goes through the
            // generated setter, so when the value differs its hook writes back into Board, and the
            // stored value becomes the rounded text: Board[5] of 4.7012 shows as "4.7", and 4.7 is
            // then written back to slot 5.
            md_Declarations.CS1_V_Range = 1.6F;
            md_Conversion.Get_Val("CS2 Sensing", Conversions.ToInteger(Name));
            md_Conversion.Get_Val("CS2_Range_Reg", Conversions.ToInteger(Name));

            // When CS2_Sense differs from the current index, this assignment runs
            // OnSenseLocIndexChanged, which writes the CS2 settings and calls IOUT_Scale before
            // the loop starts.
            SenseLocIndex = md_Declarations.CS2_Sense[Conversions.ToInteger(Name)];
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));


            // TopoSelect1 is set here and again in case 31; on the construction path isTabLoaded
            // is still false, so neither assignment prompts.
            TopoSelect1 = (int)md_Declarations.Board[31, Conversions.ToInteger(Name)];

            VinLbl = Math.Round(md_Declarations.Input_Voltage[1, Conversions.ToInteger(Name)], 2).ToString() + "V";

            // Board slots 0 to 37 are read in order, one property per slot; order matters because
            // slot 4 is read before case 20 builds its text from slot 4.
            for (int i = 0; i <= 37; i++)
            {
                switch (i)
                {
                    case 0:
                        {
                            // Vin
                            TopoInputVal = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    // Slots 1 and 2 are the VIN_Scale turns values; their hooks call VIN_Scale on
                    // every change.
                    case 1:
                        {
                            // N1
                            N1input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 2:
                        {
                            // N2
                            N2input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    // The hook for slot 3 reruns IOUT_Scale, and with it POUT_Scale.
                    case 3:
                        {
                            // Sense Resistor
                            SenseRes = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    // The slot 4 hook also rebuilds NrmlModeInput from the same formula as case
                    // 20, so case 20 usually finds equal text and raises no further change.
                    case 4:
                        {
                            // Load Current
                            LoadCurrentInput = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    // Slots 5 and 6 feed VOUT_Scale; the R1 hook also copies slot 5 into
                    // Board_trim entries 3 and 4.
                    case 5:
                        {
                            // R1
                            R1Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 6:
                        {
                            // R2
                            R2Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 7:
                        {
                            // C3
                            C3Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 8:
                        {
                            // C4
                            C4Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 9:
                        {
                            // N1
                            N1Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 10:
                        {
                            // N2
                            N2Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    // The hook copies slot 11 into Board_trim[0], the gain term IIN_Scale
                    // multiplies by.
                    case 11:
                        {
                            // Resistance
                            RTextbox = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 12:
                        {
                            // L1ESR
                            L1ESRInput = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 13:
                        {
                            // L1
                            L1Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 14:
                        {
                            // C1
                            C1Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 15:
                        {
                            // C1ESR
                            C1ESRInput = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 16:
                        {
                            // L2ESR
                            L2ESRnput = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 17:
                        {
                            //  L2
                            L2Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 18:
                        {
                            // C2
                            C2Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 19:
                        {
                            // C2ESR
                            C2ESRInput = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 20:
                        {
                            // Slot 20 is not read: the text is VOUT_COMMAND rounded to two places
                            // divided by the slot 4 load current and rounded to three, e.g. 12
                            // over 20 gives "0.6", and the hook then stores that ratio in slot 20.
                            NrmlModeInput = Math.Round(Math.Round(md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)], 2) / md_Declarations.Board[4, Conversions.ToInteger(Name)], 3).ToString();
                            break;
                        }

                    case 21:
                        {
                            LightLoadInput = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 22:
                        {
                            // Only an exact 1.0 counts as enabled; any other stored value, such as
                            // 0.5, leaves the box unchecked.
                            if (md_Declarations.Board[i, Conversions.ToInteger(Name)] == 1d)
                            {
                                IsCapEnable = true;
                            }
                            else
                            {
                                IsCapEnable = false;
                            }

                            break;
                        }

                    case 23:
                        {
                            // Setting TopoSelect2 runs its hook when the value changes, which
                            // writes slot 23 back and for 0 sets PWMD entries 4 and 5; the enable
                            // flags are also set here directly.
                            if (md_Declarations.Board[i, Conversions.ToInteger(Name)] == 1d)
                            {
                                TopoSelect2 = 1;
                                IsCmb5 = true;
                                IsCmb6 = true;
                            }
                            else 
                            {
                                TopoSelect2 = 0;
                                IsCmb5 = false;
                                IsCmb6 = false;
                            }

                            break;
                        }

                    case 24:
                        {
                            if (md_Declarations.Board[i, Conversions.ToInteger(Name)] == 1d)
                            {
                                Is2ndStageEnable = true;
                            }
                            else
                            {
                                Is2ndStageEnable = false;
                            }

                            break;
                        }

                    case 25:
                        {
                            // R3
                            R3Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 26:
                        {
                            // R4
                            R4Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 27:
                        {
                            // C5
                            C5Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 28:
                        {
                            // C6
                            C6Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 29:
                        {
                            // R6
                            R6Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 30:
                        {
                            // R7
                            R7Input = Math.Round(md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 31:
                        {
                            // Values other than 0 to 3 match no case and leave TopoSelect1 and the
                            // four enable flags as they were; only topology 1 disables the second
                            // and fourth combo boxes.
                            switch (md_Declarations.Board[i, Conversions.ToInteger(Name)])
                            {
                                case 0d:
                                    {
                                        TopoSelect1 = 0;

                                        IsCmb1 = true;
                                        IsCmb2 = true;
                                        IsCmb3 = true;
                                        IsCmb4 = true;
                                        break;
                                    }
                                // Primary Sync
                                case 1d:
                                    {
                                        TopoSelect1 = 1;

                                        IsCmb1 = true;
                                        IsCmb2 = false;
                                        IsCmb3 = true;
                                        IsCmb4 = false;
                                        break;
                                    }
                                // Secondary Sync Fet
                                case 2d:
                                    {
                                        TopoSelect1 = 2;

                                        IsCmb1 = true;
                                        IsCmb2 = true;
                                        IsCmb3 = true;
                                        IsCmb4 = true;
                                        break;
                                    }

                                case 3d:
                                    {
                                        TopoSelect1 = 3;

                                        IsCmb1 = true;
                                        IsCmb2 = true;
                                        IsCmb3 = true;
                                        IsCmb4 = true;
                                        break;
                                    }
                            }

                            // Full bridge is forced on whatever the topology value, written with
                            // the same true argument TopoMessageBax uses.
                            md_Declarations.Full_Bridge[0] = true;
                            md_Conversion.Set_Val("Full Bridge", Conversions.ToInteger(Name), true);
                            
                            break;
                        }

                    case 32:
                        {
                            // The stored double is truncated to an int; CheckWarnings runs after
                            // each slot, so early calls still see the later Cmb values as they
                            // were before this load.
                            Cmb1 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                            CheckWarnings();
                            break;
                        }

                    case 33:
                        {
                            Cmb2 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                            CheckWarnings();
                            break;
                        }

                    case 34:
                        {
                            Cmb3 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                            CheckWarnings();
                            break;
                        }

                    case 35:
                        {
                            Cmb4 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                            CheckWarnings();
                            break;
                        }

                    case 36:
                        {
                            Cmb5 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                            CheckWarnings();
                            break;
                        }

                    case 37:
                        {
                            Cmb6 = (int)md_Declarations.Board[i, Conversions.ToInteger(Name)];
                            CheckWarnings();
                            break;
                        }
                }
            }

            // Scaling runs only after all slots are loaded; IOUT_Scale and VOUT_Scale each end
            // with POUT_Scale, so POUT_Scale runs twice in this sequence.
            IIN_Scale();
            IOUT_Scale();
            VIN_Scale();
            VOUT_Scale();
        }

        public void VOUT_Scale()
        {
            // POUT_Scale follows, so the POUT limit exponent is refreshed after every output
            // voltage scale change.
            md_Conversion.VOUT_Scale_Conv(Conversions.ToInteger(Name));
            POUT_Scale();
        }

        public void POUT_Scale()
        {
            // Cal_Nom runs before Output_Power[2] is read; EXP_Select's exponent for that value
            // becomes POUT_OP_FAULT_LIMIT[0] and is pushed with POUT_LIMITS_EXP.
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Declarations.POUT_OP_FAULT_LIMIT[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select(md_Declarations.Output_Power[2, Conversions.ToInteger(Name)], 1023);
            md_Conversion.Set_Val("POUT_LIMITS_EXP", Conversions.ToInteger(Name), false);
        }

        public void IIN_Scale()
        {
            float Temp2;
            
            // Gain is slot 9 times Board_trim[0] (the slot 11 resistance) over slot 10, e.g. 1 ×
            // 10 / 100 = 0.1; a slot 10 of 0 makes the float division infinite.
            Temp2 = (float)(md_Declarations.Board[9, Conversions.ToInteger(Name)] * md_Declarations.Board_trim[0, Conversions.ToInteger(Name)] / md_Declarations.Board[10, Conversions.ToInteger(Name)]);
            // Topology index 1 doubles the gain, so the example becomes 0.2.
            if (md_Declarations.Board[31, Conversions.ToInteger(Name)] == 1d)
            {
                Temp2 *= 2.0f;
            }

            // The gain is split into an exponent from EXP_Select and a mantissa of gain /
            // 2^exponent rounded to an int; if EXP_Select returned -12, 0.2 would give
            // round(819.2) = 819.
            md_Declarations.IIN_Cal_Gain[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select(Temp2, 1023);
            md_Declarations.IIN_Cal_Gain[1, Conversions.ToInteger(Name)] = (int)Math.Round(Temp2 / Math.Pow(2.0, md_Declarations.IIN_Cal_Gain[0, Conversions.ToInteger(Name)]));
            // The exponent and mantissa pair is pushed before IIN_Scale_Conv runs.
            md_Conversion.Set_Val("IIN_Cal_Gain", Conversions.ToInteger(Name), false);
            md_Conversion.IIN_Scale_Conv(Conversions.ToInteger(Name));
        }

        public void IOUT_Scale()
        {
            // POUT_Scale follows, as in VOUT_Scale.
            md_Conversion.IOUT_Scale_Conv(Conversions.ToInteger(Name));
            POUT_Scale();
        }

        public void VIN_Scale()
        {
            float Temp2;

            // Ratio is slot 1 × (R6 + R7) / R7 / slot 2, with R6 taken from Board_trim[1] and R7
            // from slot 30; e.g. 1 × (100 + 1) / 1 / 1 = 101.
            Temp2 = (float)(md_Declarations.Board[1, Conversions.ToInteger(Name)] * ((md_Declarations.Board_trim[1, Conversions.ToInteger(Name)] + md_Declarations.Board[30, Conversions.ToInteger(Name)]) / md_Declarations.Board[30, Conversions.ToInteger(Name)]) / md_Declarations.Board[2, Conversions.ToInteger(Name)]);
            // The limit exponent is chosen for 1.6 times the ratio, 161.6 in the example, and
            // copied to the under-voltage, on and off exponents, so all four share it.
            md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select((float)(Temp2 * 1.6), 1023);
            md_Declarations.VIN_UV_FAULT_LIMIT[0, Conversions.ToInteger(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)];
            md_Declarations.VIN_ON[0, Conversions.ToInteger(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)];
            md_Declarations.VIN_OFF[0, Conversions.ToInteger(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)];
            md_Conversion.Set_Val("VIN_LIMITS_EXP", Conversions.ToInteger(Name), false);

            // Doubling for topology 1 comes after the limits are pushed, so only the monitor scale
            // uses the doubled ratio.
            if (md_Declarations.Board[31, Conversions.ToInteger(Name)] == 1d)
            {
                Temp2 *= 2.0f;
            }

            // The monitor uses the inverse ratio, 1 / 101 ≈ 0.0099 in the example, split into
            // exponent and rounded mantissa as in IIN_Scale.
            Temp2 = 1.0f / Temp2;
            md_Declarations.VIN_Scale_Monitor[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select(Temp2, 1023);
            md_Declarations.VIN_Scale_Monitor[1, Conversions.ToInteger(Name)] = (int)Math.Round(Temp2 / Math.Pow(2.0, md_Declarations.VIN_Scale_Monitor[0, Conversions.ToInteger(Name)]));
            md_Conversion.Set_Val("VIN_Scale_Monitor", Conversions.ToInteger(Name), false);
        }

        [RelayCommand]
        private void CloseBtn()
        {
            // Removes this page's footer entry, then points Feature at the last footer entry left,
            // or at InvalidateFeature when none remains.
            FeatureList btnType = FeatureList.ADP1055Setup;

            EntityStruct objToBeRemoved = null;
            // The loop stops at the first entry whose BtnName matches, so only that one is
            // removed.
            foreach (var item in aDP1055.FooterItems)
            {
                if (item.BtnName == btnType)
                {
                    objToBeRemoved = item;
                    break;
                }
            }

            aDP1055.FooterItems.Remove(objToBeRemoved);

            int totalItems = aDP1055.FooterItems.Count;

            if (totalItems > 0)
            {
                // With two entries left, the second entry's BtnName becomes the Feature.
                aDP1055.Feature = aDP1055.FooterItems[totalItems - 1].BtnName;
            }
            else
            {
                aDP1055.Feature = FeatureList.InvalidateFeature;
            }

        }

        /// <summary>
        /// Text fields bound to the setup inputs; each has a change hook below that parses the text
        /// into one Board slot.
        /// </summary>
        [ObservableProperty]
        private string _n1Input;

        [ObservableProperty]
        private string _topoInputVal;

        [ObservableProperty]
        private string _n2Input;

        [ObservableProperty]
        private string _rTextbox;

        [ObservableProperty]
        private string _r6Input;

        [ObservableProperty]
        private string _r7Input;

        [ObservableProperty]
        private string _r1Input;

        /// <summary>
        /// The field without an underscore still generates R2Input.
        /// </summary>
        [ObservableProperty]
        private string r2Input;

        [ObservableProperty]
        private string _r4Input;

        [ObservableProperty]
        private string _c4Input;

        [ObservableProperty]
        private string _r3Input;

        [ObservableProperty]
        private string _c3Input;
       
        [ObservableProperty]
        private string _c6Input;

        [ObservableProperty]
        private string _c5Input;

        [ObservableProperty]
        private string _senseRes;

        [ObservableProperty]
        private string _C2ESRInput;

        [ObservableProperty]
        private string _c2Input;

        [ObservableProperty]
        private string _l2ESRnput;

        [ObservableProperty]
        private string _l2Input;

        [ObservableProperty]
        private string _c1ESRInput;

        [ObservableProperty]
        private string _c1Input;

        [ObservableProperty]
        private string _l1ESRInput;

        [ObservableProperty]
        private string _l1Input;

        /// <summary>
        /// N1input and N2input differ from N1Input and N2Input only by case: these two hold slots 1
        /// and 2 for VIN_Scale, the others slots 9 and 10 for IIN_Scale.
        /// </summary>
        [ObservableProperty]
        private string _n1input;

        [ObservableProperty]
        private string _n2input;

        [ObservableProperty]
        private string _loadCurrentInput;

        [ObservableProperty]
        private string _nrmlModeInput;

        [ObservableProperty]
        private string _lightLoadInput;

        /// <summary>
        /// Set by CheckWarnings when the main switch selections conflict for the current topology.
        /// </summary>
        [ObservableProperty]
        public bool _isWarningVis;

        #region [On Property change events STARTS]

        // select combobox Index changed
        partial void OnTopoSelect1Changed(int oldValue, int newValue)
        {
            // The constructor and Form_Setup_VB assign TopoSelect1 while isTabLoaded is false or
            // askOnTopologyChange is set. The isTabLoaded test stops those loads from rewriting
            // PWM settings or opening the confirmation box.
            if(md_Declarations.isTabLoaded)
            {
                // A negative index, which a combo box gives with no selection, skips the PWM
                // rewrite but still reaches the prompt below.
                if (newValue >= 0)
                {
                    // PWMD entries 0, 1, 4 and 5 are cleared for every topology; only entries 2
                    // and 3 depend on the choice.
                    md_Declarations.PWMD[0, Conversions.ToInteger(Name)] = false;
                    md_Declarations.PWMD[1, Conversions.ToInteger(Name)] = false;
                    md_Declarations.PWMD[4, Conversions.ToInteger(Name)] = false;
                    md_Declarations.PWMD[5, Conversions.ToInteger(Name)] = false;

                    switch (newValue)
                    {
                        case 1:
                            {
                                md_Declarations.PWMD[2, Conversions.ToInteger(Name)] = true;
                                md_Declarations.PWMD[3, Conversions.ToInteger(Name)] = true;
                                // Load_Sim gets the same second argument as newValue, just as in
                                // the default branch, so the two branches differ only in PWMD
                                // entries 2 and 3.
                                md_Load_Save.Load_Sim(0, 1);
                                break;
                            }

                        default:
                            {
                                md_Declarations.PWMD[2, Conversions.ToInteger(Name)] = false;
                                md_Declarations.PWMD[3, Conversions.ToInteger(Name)] = false;
                                md_Load_Save.Load_Sim(0, newValue);
                                break;
                            }
                    }

                    // The whole PWMD set for board 0 is written once, after the switch.
                    md_Conversion.Set_Val("PWMD", Conversions.ToInteger(Name), false);
                }

                
                // The PWMD bits and the simulation load above are already applied before the user
                // answers. Choosing No sets askOnTopologyChange to false and restores the old
                // index, so that re-entry reapplies the old PWM settings and fires no second
                // prompt. askOnTopologyChange is set back to true on this path straight after the
                // prompt is started.
                if (askOnTopologyChange && md_Declarations.isTabLoaded) TopoMessageBax(newValue, oldValue);
                // TopoMessageBax is async and returns at its first await. So askOnTopologyChange
                // becomes true here before the user answers; the No branch sets it to false only
                // while it restores the old index.
                askOnTopologyChange = true;
            }
        }
        
        // Select topo for 2 stage
        partial void OnTopoSelect2Changed(int oldValue, int newValue)
        {
            // ChangeSVG runs first but reads TopoSelect1, so the picture only changes with the
            // main topology.
            ChangeSVG();

            switch (newValue)
            {
                case 0:
                    {
                        // Board slot 23 holds the chosen topology 2 index, which Form_Setup_VB
                        // reads back as TopoSelect2.
                        md_Declarations.Board[23, Conversions.ToInteger(Name)] = 0d;

                        // Index 0 turns PWMD entries 4 and 5 back on after OnTopoSelect1Changed
                        // cleared them; index 1 neither touches PWMD nor calls Set_Val.
                        md_Declarations.PWMD[4, Conversions.ToInteger(Name)] = true;
                        md_Declarations.PWMD[5, Conversions.ToInteger(Name)] = true;

                        md_Conversion.Set_Val("PWMD", Conversions.ToInteger(Name), false);
                        break;
                    }
                // Secondary Sync Fet
                case 1:
                    {
                        md_Declarations.Board[23, Conversions.ToInteger(Name)] = 1d;
                        break;
                    }

            }
            // Refreshes IsCmb5 and IsCmb6 for the new value; any value other than 0 and 1 still
            // reaches this but leaves slot 23 alone.
            updateBackgroundImage();
        }

        // Sense loaction index values
        partial void OnSenseLocIndexChanged(int oldValue, int newValue)
        {
            // CS2_Sense is written first because the test below reads it back.
            md_Declarations.CS2_Sense[Conversions.ToInteger(Name)] = newValue;
            updateBackgroundImage();

            if (md_Declarations.CS2_Sense[Conversions.ToInteger(Name)] == 1)
            {
                // High-side sensing forces the CS2 range register to 0 and pushes it before the
                // sensing setting.
                md_Declarations.CS2_Range_Reg[Conversions.ToInteger(Name)] = 0;
                md_Conversion.Set_Val("CS2_Range_Reg", Conversions.ToInteger(Name), true);
            }

            // write to upper only
            md_Conversion.Set_Val("CS2 Sensing", Conversions.ToInteger(Name), true);

            // IOUT_Scale, with its POUT_Scale, runs after both writes.
            IOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));

            if (newValue == 1)
            {
                IsHighSide = true;
            }

            else
            {
                IsHighSide = false;
            }
            
        }

        //chkEnableCapAndReslRespPartial
        partial void OnIsCapEnableChanged(bool oldValue, bool newValue)
        {
            // IIf returns a boxed 1 or 0, so the slot holds 1.0 or 0.0, the exact values
            // Form_Setup_VB compares with 1.
            md_Declarations.Board[22, Conversions.ToInteger(Name)] = Convert.ToDouble(Interaction.IIf(newValue, 1, 0));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        partial void OnIs2ndStageEnableChanged(bool oldValue, bool newValue)
        {
            // Same 1.0 or 0.0 mapping for slot 24.
            md_Declarations.Board[24, Conversions.ToInteger(Name)] = Convert.ToDouble(Interaction.IIf(newValue, 1, 0));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // N1 Input
        partial void OnN1InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[9, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            // Slot 9 is the numerator of the IIN_Scale gain, so the input current exponent and
            // mantissa are recomputed at once.
            IIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // topo text box
        partial void OnTopoInputValChanged(string oldValue, string newValue)
        {
            // Slot 0 is only stored; no scale method here reads it.
            md_Declarations.Board[0, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // N2 Input
        partial void OnN2InputChanged(string oldValue, string newValue)
        {
            // Slot 10 is the IIN_Scale divisor, so any edit changes the gain in inverse
            // proportion.
            md_Declarations.Board[10, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // RTextBox
        partial void OnRTextboxChanged(string oldValue, string newValue)
        {
            // The resistance goes to slot 11 and to Board_trim[0]; IIN_Scale reads only the
            // Board_trim copy.
            md_Declarations.Board[11, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[0, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // R6 Input
        partial void OnR6InputChanged(string oldValue, string newValue)
        {
            // R6 is stored in slot 29 and in Board_trim[1], the copy VIN_Scale adds to R7.
            md_Declarations.Board[29, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[1, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            // VinLbl is rebuilt after VIN_Scale and Cal_Nom, from Input_Voltage as it stands then.
            this.VinLbl = Math.Round(md_Declarations.Input_Voltage[1, Conversions.ToInteger(Name)], 2).ToString() + "V";
        }

        // R7 Input
        partial void OnR7InputChanged(string oldValue, string newValue)
        {
            // R7 feeds VIN_Scale's divider, so the input limits and the monitor scale are
            // recomputed here as well.
            md_Declarations.Board[30, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            this.VinLbl = Math.Round(md_Declarations.Input_Voltage[1, Conversions.ToInteger(Name)], 2).ToString() + "V";
        }

        //R1 Input
        partial void OnR1InputChanged(string oldValue, string newValue)
        {
            // R1 is copied into slot 5 and Board_trim entries 3 and 4 before VOUT_Scale runs.
            md_Declarations.Board[5, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[3, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Declarations.Board_trim[4, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            // VOUT_COMMAND is read again after scaling, and the label is built from that value.
            md_Conversion.Get_Val("VOUT_COMMAND", Conversions.ToInteger(Name));
            this.VoutLbl = Math.Round(md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)], 2).ToString() + "V";
        }

        //R2 Input
        partial void OnR2InputChanged(string oldValue, string newValue)
        {
            // R2 is stored only in slot 6, unlike R1, which also fills Board_trim.
            md_Declarations.Board[6, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Get_Val("VOUT_COMMAND", Conversions.ToInteger(Name));
            this.VoutLbl = Math.Round(md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)], 2).ToString() + "V";
        }

        // R4 Input
        partial void OnR4InputChanged(string oldValue, string newValue)
        {
            // Slots 7, 8 and 25 to 28 are only stored and followed by Cal_Nom; no scale method
            // here reads them.
            md_Declarations.Board[26, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // C4 Input
        partial void OnC4InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[8, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // R3 Input
        partial void OnR3InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[25, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // C3 Input
        partial void OnC3InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[7, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // C6 Input
        partial void OnC6InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[28, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // C5 Input
        partial void OnC5InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[27, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // Sense Resistor Input
        partial void OnSenseResChanged(string oldValue, string newValue)
        {
            // A new sense resistance reruns IOUT_Scale and therefore POUT_Scale.
            md_Declarations.Board[3, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // C2ESR Input
        partial void OnC2ESRInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[19, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // C2 Input
        partial void OnC2InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[18, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // L2ESR Input
        partial void OnL2ESRnputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[16, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // L2 Input
        partial void OnL2InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[17, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // C1ESR Input
        partial void OnC1ESRInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[15, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));           
        }

        // C1 Input
        partial void OnC1InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[14, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // L1ESR Input
        partial void OnL1ESRInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[12, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // L1 Input
        partial void OnL1InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[13, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // N1 Input
        partial void OnN1inputChanged(string oldValue, string newValue)
        {
            // Slot 1 is the VIN_Scale numerator; slot 2 in the next hook is its divisor.
            md_Declarations.Board[1, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // N2 Input
        partial void OnN2inputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[2, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // Load Current Input
        partial void OnLoadCurrentInputChanged(string oldValue, string newValue)
        {
            // Slot 4 must be written before NrmlModeInput is rebuilt from it; when that text
            // changes, OnNrmlModeInputChanged stores the new ratio in slot 20 before IOUT_Scale
            // runs.
            md_Declarations.Board[4, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue); ;
            this.NrmlModeInput =  Math.Round(Math.Round(md_Declarations.VOUT_COMMAND[Conversions.ToInteger(Name)], 2) / md_Declarations.Board[4, Conversions.ToInteger(Name)], 3).ToString();
            IOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // Normal Mode Input
        partial void OnNrmlModeInputChanged(string oldValue, string newValue)
        {
            // Slot 20 receives either a user edit or the ratio derived from VOUT_COMMAND and slot
            // 4.
            md_Declarations.Board[20, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        // Light Load Input
        partial void OnLightLoadInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board[21, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Shown when the second stage is active and the fifth and sixth switch selections match.
        /// </summary>
        [ObservableProperty]
        public bool _isSRWarningVis;

        // Topo combobox
        [ObservableProperty]
        public int _cmb1;

        [ObservableProperty]
        public int _cmb2;

        [ObservableProperty]
        public int _cmb3;

        [ObservableProperty]
        public int _cmb4;

        [ObservableProperty]
        public int _cmb5;

        [ObservableProperty]
        public int _cmb6;

        #region [ Combobox properties change ]
        /// <summary>
        /// Each Cmb hook stores its index in one of Board slots 32 to 37 and rechecks both
        /// warnings, so the flags follow every single change.
        /// </summary>
        partial void OnCmb1Changed(int oldValue, int newValue)
        {
            md_Declarations.Board[32, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));

            CheckWarnings();
        }

        partial void OnCmb2Changed(int oldValue, int newValue)
        {
            md_Declarations.Board[33, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));

            CheckWarnings();
        }

        partial void OnCmb3Changed(int oldValue, int newValue)
        {
            md_Declarations.Board[34, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));

            CheckWarnings();
        }

        partial void OnCmb4Changed(int oldValue, int newValue)
        {
            md_Declarations.Board[35, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));

            CheckWarnings();
        }

        partial void OnCmb5Changed(int oldValue, int newValue)
        {
            md_Declarations.Board[36, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));

            CheckWarnings();
        }

        partial void OnCmb6Changed(int oldValue, int newValue)
        {
            md_Declarations.Board[37, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));

            CheckWarnings();
        }

        #endregion [ Combobox properties change ]

        // plot warning
        private void CheckWarnings()
        {
            // For topology 0 the warning clears only when switches 1 and 4 each differ from both 2
            // and 3: Cmb1=0, Cmb2=1, Cmb3=2, Cmb4=3 clears it, while Cmb4=1 shows it; for any
            // other topology this test sets the warning.
            if ((((Cmb1 != Cmb3 & Cmb1 != Cmb2) & Cmb4 != Cmb2) & Cmb4!=Cmb3) & TopoSelect1==0 )
            {
                if(IsWarningVis == true)
                    IsWarningVis = false;

            }
            else
            {
                if(IsWarningVis == false)
                    IsWarningVis = true;

            }

            // For topologies other than 0, the warning set above clears when switch 1 differs from
            // switch 3, e.g. Cmb1=0 and Cmb3=1, whatever Cmb2 and Cmb4 hold.
            if((Cmb1 != Cmb3) & TopoSelect1 != 0 && IsWarningVis == true)
            {
                    IsWarningVis = false;
            }

                   
            // sync switch warning
            if ((Cmb5 != Cmb6) | TopoSelect2==0)
            {
                // Hidden when the second stage is at 0 or the two sync selections differ;
                // TopoSelect2=1 with Cmb5=Cmb6=2 shows it.
                IsSRWarningVis = false;
            }
            else
            {
                IsSRWarningVis = true;
            }

        }
        #endregion [ On Property change Events END ]
        #endregion [Topology MODAL Methods]


    }
}
