/*
 * Fills a monitor setup page from the shared board and device tables in md_Declarations, then
 * recomputes scaling and limit values and writes them back through md_Conversion. The constructor
 * sets the device address text, loads board EEPROM data when not simulating, resets defaults and
 * runs Form_Setup. Form_Setup copies table entries into bindable properties, picks a schematic SVG
 * from two topology indices, and calls the current, voltage and power scale routines. Table reads
 * use the device index parsed from Name and a row chosen by mode, which Form_Setup sets first.
 * Click commands raise flags that TopoClose clears together, and CloseBtn removes this page's
 * footer entry.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MsBox.Avalonia;
using MsBox.Avalonia.Dto;
using MsBox.Avalonia.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using static System.Net.Mime.MediaTypeNames;


#nullable disable

namespace Power_EvalXpress
{
    public partial class MonitorViewModel : BaseViewModel
    {
        // Reference
        RootViewModelADP1055 ADP1055;
        
        /// <summary>
        /// Name starts as "0", and every table access converts it with Conversions.ToInteger, so at
        /// that value all reads and writes go to device column 0.
        /// </summary>
        private string Name = "0";
        public bool isloaded = false;
        /// <summary>
        /// Row selector for the Input_Current, Input_Voltage, Output_Current and Output_Voltage
        /// tables. Form_Setup sets it to 1 in simulation mode and 0 otherwise before calling
        /// Form_Setup_VB, which reads it; called on its own beforehand, Form_Setup_VB would read
        /// row 0.
        /// </summary>
        private int mode = 0;


        //images
        [ObservableProperty]
        public int _topoSelect1;
        [ObservableProperty]
        public int _topoSelect2;
        [ObservableProperty]
        public int _senseLocIndex;
        [ObservableProperty]
        public string _setupImgSrc;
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
        [ObservableProperty]
        public bool _isCapEnable;
        [ObservableProperty]
        public bool _is2ndStageEnable;
        [ObservableProperty]
        public bool _isResCap;
        [ObservableProperty]
        public bool _istranfEnable;
        [ObservableProperty]
        private string n1Input;
        [ObservableProperty]
        private string topoInputVal;
        [ObservableProperty]
        private string n2Input;
        [ObservableProperty]
        private string rTextbox;

        /// <summary>
        /// Set in Form_Setup, not in the loop. It is "0" when the output is off; otherwise it is
        /// the Input_Current value for the mode row, without rounding.
        /// </summary>
        [ObservableProperty]
        private string iTextbox;
        [ObservableProperty]
        private string r6Input;
        [ObservableProperty]
        private string r7Input;
        [ObservableProperty]
        private string r1Input;
        [ObservableProperty]
        private string r2Input;
        [ObservableProperty]
        private string r4Input;
        [ObservableProperty]
        private string c4Input;
        [ObservableProperty]
        private string r3Input;
        [ObservableProperty]
        private string c3Input;
        [ObservableProperty]
        private string c6Input;
        [ObservableProperty]
        private string c5Input;
        [ObservableProperty]
        private string senseRes;
        [ObservableProperty]
        private string _C2ESRInput;
        [ObservableProperty]
        private string c2Input;
        [ObservableProperty]
        private string l2ESRnput;
        [ObservableProperty]
        private string l2Input;
        [ObservableProperty]
        private string c1ESRInput;
        [ObservableProperty]
        private string c1Input;
        [ObservableProperty]
        private string l1ESRInput;
        [ObservableProperty]
        private string l1Input;
        /// <summary>
        /// Generates N1input, which differs from N1Input above only by letter case; Form_Setup_VB
        /// fills it from Board row 1.
        /// </summary>
        [ObservableProperty]
        private string n1input;
        [ObservableProperty]
        private string n2input;
        /// <summary>
        /// Loop index 4 fills this from Output_Current, or with "0" while the output is off.
        /// </summary>
        [ObservableProperty]
        private string loadCurrentInput;
        [ObservableProperty]
        private string nrmlModeInput;
        /// <summary>
        /// Filled from the Output_Voltage row for mode at loop index 21, not from Board.
        /// </summary>
        [ObservableProperty]
        private string lightLoadInput;

        /// <summary>
        /// The entries are bare file names resolved under Resources/ImagesAdp1055/SVGImages in the
        /// working directory. Their order decides which schematic each topology pair shows.
        /// </summary>
        private string[] PathArray = { "fulbridgediode.svg", "HalfBridgediode.svg", "twoswitchdiode.drawio.svg", "activeclampldiode.drawio.svg", "Untitled Diagram.drawio (8).svg", "HalfBridgeSwitch.drawio.svg", "twoswitchforwardswitch.drawio (1).svg", "activeclampswitch.drawio.svg" };

        /// <summary>
        /// IsCmb1 to IsCmb4 are set from Board row 31. IsCmb5 and IsCmb6 are set alongside
        /// TopoSelect2 from row 23, and again by updateBackgroundImage.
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
        [ObservableProperty]
        public bool _isHighSide;
        /// <summary>
        /// Cmb1 to Cmb4 take Board rows 32 to 35, converted to integers in Form_Setup_VB.
        /// </summary>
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

        /// <summary>
        /// Runs the whole load in order before returning: device label, EEPROM step, defaults,
        /// bindable values and scale registers.
        /// </summary>
        public MonitorViewModel(RootViewModelADP1055 adp1055)
        {
            ADP1055 = adp1055;
            // Cleared here and set again at the end, so the shared flag reads true only after this
            // page's setup has finished.
            md_Declarations.isTabLoaded = false;
            // Cal_Nom runs once here, before the EEPROM load and defaults. POUT_Scale calls it
            // again after the values are rebuilt.
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            String process = Directory.GetCurrentDirectory();
            // Both topology indices start at 0, so updateBackgroundImage sees TopoSelect2 = 0
            // because it runs before Form_Setup_VB reads the board rows.
            IsTopo = false;
            TopoSelect1 = 0;
            TopoSelect2 = 0;
            // With at least one device, the label joins two Device_Address entries of the first
            // device. VB's Str puts a leading space before non-negative numbers and Hex gives
            // uppercase digits, so entries 1 and 75 read ".. 1 -4B h".
            if (md_Declarations.Num_Dev > 0)
            {
                ADP1055.DeviceAdd = ".." + Conversion.Str(md_Declarations.Device_Address[0, 3]) + " -" + Conversion.Hex(md_Declarations.Device_Address[0, 2]) + " h";
            }
            else
            {
                // With no device counted, the label shows simulation text instead of an address.
                ADP1055.DeviceAdd = "Simulation Mode";
            }

            frm_Setup_Main_Load();
            md_Declarations.isTabLoaded = true;
        }

        /// <summary>
        /// Prepares the shared board data before the page is filled, in this order: EEPROM load,
        /// defaults, topology flag, first image flags, then Form_Setup.
        /// </summary>
        private void frm_Setup_Main_Load()
        {
            // EEPROM Files Download
            if (!md_Declarations.Simulation_Mode)
            {
                // The EEPROM is read only when neither BoardFileLoad nor First_Board is set for
                // the selected board. Setting First_Board afterwards stops later page loads from
                // reading it again.
                if (((md_Declarations.BoardFileLoad[md_Declarations.Selected_ID] == false) && (md_Declarations.First_Board[md_Declarations.Selected_ID] == false)))
                {
                    md_Load_Save.Load_Board_EEPROM(md_Declarations.Selected_ID);
                    md_Declarations.First_Board[md_Declarations.Selected_ID] = true;
                }
            }
            else
            {
                // In simulation the board is marked as loaded without any EEPROM read. Because
                // First_Board stays true, a later load outside simulation skips the read for this
                // board as well.
                md_Declarations.First_Board[md_Declarations.Selected_ID] = true;
            }

            // EEPROM END ---------------
            md_Conversion.Force_to_default(Conversions.ToInteger(Name));
            // A pending open_topology entry for this device is cleared here; nothing else in this
            // method reads it.
            if (md_Declarations.open_topology[Conversions.ToInteger(Name)])
            {
                md_Declarations.open_topology[Conversions.ToInteger(Name)] = false;
            }
            // Runs before Form_Setup, so it sees TopoSelect2 from the constructor. Case 23 of
            // Form_Setup_VB then sets IsCmb5 and IsCmb6 again from the board.
            updateBackgroundImage();
            Form_Setup();
        }

        public void Form_Setup()
        {
            // CS1_V_Range is fixed at 1.6 before the CS2 values are fetched; Form_Setup_VB repeats
            // these same three steps.
            md_Declarations.CS1_V_Range = 1.6f;
            md_Conversion.Get_Val("CS2 Sensing", Conversions.ToInteger(Name));
            md_Conversion.Get_Val("CS2_Range_Reg", Conversions.ToInteger(Name));

            if (md_Declarations.Simulation_Mode)
                mode = 1;
            else
                mode = 0;
            Form_Setup_VB();
            // Must follow Form_Setup_VB, because ChangeSVG indexes PathArray with the topology
            // indices the loop has just loaded.
            ChangeSVG();
            int uaa;
            double N2 = Convert.ToDouble(N2Input);
            double N1 = Convert.ToDouble(N1Input);
            double R = Convert.ToDouble(RTextbox);
            if (md_Declarations.IsOutputOff)
            {
                ITextbox = "0";
            }
            else
                ITextbox = md_Declarations.Input_Current[mode, Conversions.ToInteger(Name)].ToString();
        }



        [RelayCommand]
        public void FlagAndReadings()
        {
            // Switches the root view model to the flags-and-readings feature; FooterItems is left
            // as it is.
            ADP1055.Feature = FeatureList.ADP1055FlagsAndReadings;
        }

        /// <summary>
        /// Each click command below only raises its own flag, and TopoClose is the one place that
        /// lowers them.
        /// </summary>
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

        [RelayCommand]
        private void TopoClose()
        {
            // Clears all nine flags the click commands raise, so one close action resets whichever
            // of them is set.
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

        private void ChangeSVG()
        {
            
            int i = TopoSelect1;
            int j = TopoSelect2;
            // The file index is TopoSelect1 + 4 * TopoSelect2, so PathArray holds four
            // diode-rectified schematics followed by four switch-rectified ones, matching its file
            // names; e.g. TopoSelect1 = 2, TopoSelect2 = 1 gives index 6. TopoSelect1 must stay in
            // 0..3 and TopoSelect2 in 0..1, or the index falls outside the eight entries.
            string path = Path.Combine(Directory.GetCurrentDirectory(), "Resources/ImagesAdp1055/SVGImages/") + PathArray[i + 4 * j];
            // The path is built from the process working directory, not the executable's folder.
            // The app must therefore start in the folder holding Resources for the file to exist
            // at this path.
            SetupImgSrc = path;
        }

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

        /// <summary>
        /// Both outer branches reach the same outcome: IsCmb5 and IsCmb6 are true exactly when
        /// TopoSelect2 is 1, whatever SenseLocIndex holds.
        /// </summary>
        private void updateBackgroundImage()
        {
            if (SenseLocIndex == 1)
            {
                if (TopoSelect2 == 1)
                {
                    IsCmb5 = true;
                    IsCmb6 = true;
                }
                else
                {
                    IsCmb5 = false;
                    IsCmb6 = false;
                }
            } else if (TopoSelect2 == 1) {
                IsCmb5 = true;
                IsCmb6 = true;
            } else
            {
                IsCmb5 = false;
                IsCmb6 = false;
            }
        }

        /// <summary>
        /// Walks loop indices 0 to 37 and maps each to one bindable value. Most cases read Board[i,
        /// device], so the index doubles as the Board row. Indices 0, 4 and 21 read the mode row of
        /// other tables instead, and 36 and 37 do nothing.
        /// </summary>
        public void Form_Setup_VB()
        {
            md_Declarations.CS1_V_Range = 1.6f;
            md_Conversion.Get_Val("CS2 Sensing", Conversions.ToInteger(Name));
            md_Conversion.Get_Val("CS2_Range_Reg", Conversions.ToInteger(Name));
            SenseLocIndex = md_Declarations.CS2_Sense[Conversions.ToInteger(Name)];
            for (int i = 0; i <= 37; i++)
            {
                switch (i)
                {
                    case 0:
                        {
                            // Values shown in text boxes are rounded to two decimals and formatted
                            // with the current culture; for example, 12.3456 becomes "12.35".
                            TopoInputVal = Math.Round((double)md_Declarations.Input_Voltage[mode, Conversions.ToInteger(Name)], 2).ToString();

                            break;
                        }
                    case 1:
                        {
                            N1input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 2:
                        {
                            N2input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 3:
                        {
                            SenseRes = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 4:
                        {
                            // While the output is off, the load current shows 0 whatever the table
                            // holds.
                            if (md_Declarations.IsOutputOff)
                            {
                                LoadCurrentInput = "0";
                            }
                            else
                                LoadCurrentInput = Math.Round((double)md_Declarations.Output_Current[mode, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 5:
                        {
                            R1Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 6:
                        {
                            R2Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 7:
                        {
                            C3Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString(); 
                            break;
                        }
                    case 8:
                        {
                            C4Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 9:
                        {
                            // Rows 9 and 10 also appear as Board[9] and Board[10] in IIN_Scale,
                            // which reads the table rather than these strings.
                            N1Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 10:
                        {
                            N2Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 11:
                        {
                            RTextbox = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 12:
                        {
                            L1ESRInput = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 13:
                        {
                            L1Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 14:
                        {
                            C1Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 15:
                        {
                            C1ESRInput = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 16:
                        {
                            L2ESRnput = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 17:
                        {
                            L2Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 18:
                        {
                            C2Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 19:
                        {
                            C2ESRInput = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 20:
                        {
                            NrmlModeInput = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 21:
                        {
                            // Index 21 reads the Output_Voltage row for mode, not Board row 21.
                            LightLoadInput = Math.Round((double)md_Declarations.Output_Voltage[mode, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }

                    case 22:
                        {
                            // The comparison happens after rounding, so 0.996 rounds to 1.00 and
                            // sets the flag, while 1.2 or 0 clears it; row 24 below works the same
                            // way.
                            if (Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2) == 1)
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
                            
                            // Row 23 equal to 1 selects the second group of four PathArray files
                            // (TopoSelect2 = 1) and sets IsCmb5 and IsCmb6. Any other value
                            // selects the first group.
                            if (Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2) == 1)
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
                            if (Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2) == 1)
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
                            R3Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 26:
                        {
                            R4Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 27:
                        {
                            C5Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 28:
                        {
                            C6Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 29:
                        {
                            R6Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 30:
                        {
                            R7Input = Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2).ToString();
                            break;
                        }
                    case 31:
                        {
                            // Row 31 picks TopoSelect1 and which of IsCmb1 to IsCmb4 are set.
                            // Value 0 sets all four, 1 and 2 set only IsCmb2 and IsCmb3, and 3
                            // sets IsCmb1 and IsCmb3. Any other rounded value matches no case and
                            // leaves the previous selection and flags unchanged.
                            switch (Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2))
                            {
                                case (double)0:
                                    {
                                        TopoSelect1 = 0;
                                        IsCmb1 = true;
                                        IsCmb2 = true;
                                        IsCmb3 = true;
                                        IsCmb4 = true;
                                        break;
                                    }

                                case (double)1:
                                    {
                                        
                                        TopoSelect1 = 1;
                                        IsCmb1 = false;
                                        IsCmb2 = true;
                                        IsCmb3 = true;
                                        IsCmb4 = false;

                                        break;
                                    }

                                case (double)2:
                                    {
                                        TopoSelect1 = 2;
                                        IsCmb1 = false;
                                        IsCmb2 = true;
                                        IsCmb3 = true;
                                        IsCmb4 = false;
                                        break;
                                    }

                                case (double)3:
                                    {

                                        TopoSelect1 = 3;
                                        IsCmb1 = true;
                                        IsCmb2 = false;
                                        IsCmb3 = true;
                                        IsCmb4 = false;
                                        break;
                                    }
                            }

                            break;
                        }
                    case 32:
                        {
                            // The two-decimal rounding is followed by an int cast, which truncates
                            // toward zero: 2.7 becomes 2 and -0.5 becomes 0.
                            Cmb1 = (int)Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2);
                            break;
                        }

                    case 33:
                        {
                            Cmb2 = (int)Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2);
                            break;
                        }

                    case 34:
                        {
                            Cmb3 = (int)Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2);
                            break;
                        }

                    case 35:
                        {
                            Cmb4 = (int)Math.Round((double)md_Declarations.Board[i, Conversions.ToInteger(Name)], 2);
                            break;
                        }
                    case 36:
                        {
                            break;
                        }



                    case 37:
                        {
                            break;
                        }
                }
            }

            // These routines read Board and the other tables directly, not the text properties
            // filled above.
            IIN_Scale();
            IOUT_Scale();
            VIN_Scale();
            VOUT_Scale();
        }





        /// <summary>
        /// Output voltage scaling is done in md_Conversion, then POUT_Scale recomputes the power
        /// limit exponent; IOUT_Scale does the same, so a full load computes it twice.
        /// </summary>
        public void VOUT_Scale()
        {
            md_Conversion.VOUT_Scale_Conv(Conversions.ToInteger(Name));
            POUT_Scale();
        }

        public void POUT_Scale()
        {
            // Cal_Nom runs before Output_Power is read, so the exponent comes from the values as
            // they stand after that call.
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            // Only the exponent slot [0] of POUT_OP_FAULT_LIMIT is written. EXP_Select derives it
            // from Output_Power row 2, and Set_Val then writes POUT_LIMITS_EXP.
            md_Declarations.POUT_OP_FAULT_LIMIT[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select(md_Declarations.Output_Power[2, Conversions.ToInteger(Name)], 1023);
            md_Conversion.Set_Val("POUT_LIMITS_EXP", Conversions.ToInteger(Name));
        }

        public void IIN_Scale()
        {
            // The gain is Board row 9 times the first trim value, divided by Board row 10; for
            // example, 1 × 1 / 100 = 0.01.
            float IIN_Cal = (float)(md_Declarations.Board[9, Conversions.ToInteger(Name)] * md_Declarations.Board_trim[0, Conversions.ToInteger(Name)] / md_Declarations.Board[10, Conversions.ToInteger(Name)]);
            // Board row 31 equal to 1, the same value that gives TopoSelect1 = 1, doubles the
            // gain, so 0.01 becomes 0.02.
            if (md_Declarations.Board[31, Conversions.ToInteger(Name)] == 1)
            {
                IIN_Cal = IIN_Cal * 2;
            }
            // The gain is stored as an exponent in slot [0] and a mantissa in slot [1], the gain
            // divided by 2 to that exponent and rounded. With an exponent of -16, 0.02 × 65536 =
            // 1310.72 is stored as 1311. Set_Val writes both together.
            md_Declarations.IIN_Cal_Gain[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select(IIN_Cal, 1023);
            md_Declarations.IIN_Cal_Gain[1, Conversions.ToInteger(Name)] = (int)Math.Round(IIN_Cal / Math.Pow(2, md_Declarations.IIN_Cal_Gain[0, Conversions.ToInteger(Name)]));
            md_Conversion.Set_Val("IIN_Cal_Gain", Conversions.ToInteger(Name));
            // IIN_Scale_Conv runs only after the new gain pair has been passed to Set_Val.
            md_Conversion.IIN_Scale_Conv(Conversions.ToInteger(Name));
        }

        public void IOUT_Scale()
        {
            md_Conversion.IOUT_Scale_Conv(Conversions.ToInteger(Name));
            POUT_Scale();
        }

        public void VIN_Scale()
        {
            // Board row 1 is scaled by the ratio (trim + Board[30]) / Board[30] and then divided
            // by Board row 2. With 1, 90, 10 and 1 this gives 1 × (100 / 10) / 1 = 10.
            float VIN_Cal = (float)(md_Declarations.Board[1, Conversions.ToInteger(Name)] * ((md_Declarations.Board_trim[1, Conversions.ToInteger(Name)] + md_Declarations.Board[30, Conversions.ToInteger(Name)]) / md_Declarations.Board[30, Conversions.ToInteger(Name)]) / md_Declarations.Board[2, Conversions.ToInteger(Name)]);
            // The limit exponent comes from 1.6 times that value, 16 in the example, and is copied
            // to UV, ON and OFF, so all four limits share one exponent.
            md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select((float)(VIN_Cal * 1.6), 1023);
            md_Declarations.VIN_UV_FAULT_LIMIT[0, Conversions.ToInteger(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)];
            md_Declarations.VIN_ON[0, Conversions.ToInteger(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)];
            md_Declarations.VIN_OFF[0, Conversions.ToInteger(Name)] = md_Declarations.VIN_OV_FAULT_LIMIT[0, Conversions.ToInteger(Name)];
            md_Conversion.Set_Val("VIN_LIMITS_EXP", Conversions.ToInteger(Name));
            // Doubling and inversion come after the limits are written, so they affect only the
            // monitor scale. With row 31 equal to 1, 10 becomes 20 and then 1 / 20 = 0.05; moving
            // these steps up would change the limit exponents.
            if (md_Declarations.Board[31, Conversions.ToInteger(Name)] == 1)
            {
                VIN_Cal = VIN_Cal * 2;
            }
            VIN_Cal = 1 / VIN_Cal;
            // Split into an exponent and a rounded mantissa the same way as IIN_Cal_Gain, then
            // written by Set_Val as VIN_Scale_Monitor.
            md_Declarations.VIN_Scale_Monitor[0, Conversions.ToInteger(Name)] = md_Conversion.EXP_Select(VIN_Cal, 1023);
            md_Declarations.VIN_Scale_Monitor[1, Conversions.ToInteger(Name)] = (int)Math.Round(VIN_Cal / (double)Math.Pow(2, md_Declarations.VIN_Scale_Monitor[0, Conversions.ToInteger(Name)]));
            md_Conversion.Set_Val("VIN_Scale_Monitor", Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Removes the first footer entry whose BtnName is the monitor feature. It then shows the
        /// entry now at the end of the list, or InvalidateFeature once the list is empty.
        /// </summary>
        [RelayCommand]
        private void CloseBtn()
        {
            // Find the Item
            FeatureList feature = FeatureList.ADP1055Monitor;
            EntityStruct tempVal = null;
            foreach (var item in ADP1055.FooterItems)
            {
                if (item.BtnName == feature)
                {
                    tempVal = item;
                    break;
                }
            }

            // Update the list
            ADP1055.FooterItems.Remove(tempVal);

            // The count is taken after the removal, so the closed page is never chosen as the next
            // feature.
            int count = ADP1055.FooterItems.Count;
            if (count > 0)
            {
                ADP1055.Feature = ADP1055.FooterItems[count - 1].BtnName;
            }
            else
            {
                ADP1055.Feature = FeatureList.InvalidateFeature;
            }
        }
    }
}
