/*
 * Builds and drives the PWM and synchronous-rectifier setup view for one configuration column held
 * in the shared md_Declarations tables. The constructor reads those tables, derives dead times for
 * the chosen topology, and builds one WaveformData per output plus twelve arrows that step each
 * edge. The auto-setup command runs its steps in a fixed order: current_sense_polarity_wiz writes
 * sense-polarity bits into Duty_bal_ES, vsb_polarity_wiz reads those bits and the SR pairing from
 * SR_OUT_corelate to set VSBS and VSBE, and VSBModulationSensingSetup turns the bits back into
 * combo indexes. T_2_X and X_2_T convert between time and a 344-unit drawing span.
 */
using Avalonia.Media;
using MsBox.Avalonia;
using System;
using System.Collections.ObjectModel;
using Avalonia.Controls;
using Avalonia.Platform;
using Avalonia.Media.Imaging;
using System.Collections.Generic;
using MsBox.Avalonia.Enums;
using Avalonia.Media.Immutable;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic.CompilerServices;

namespace Power_EvalXpress
{
    public partial class PWMAndSRViewModel : BaseViewModel
    {
        /// <summary>
        /// Stays true while the constructor runs its setup calls and is cleared only after all of
        /// them, just before isTabLoaded is set, so code reached from those calls can tell the
        /// initial load from later edits.
        /// </summary>
        public bool first_load = true;

        private char[] char_split = new char[3];

        private double SyncWidthFActorX = 1.0465116279069768;

        private double AdaptiveWidthFActorX = 0.6686046511627907;

        [ObservableProperty]
        public ObservableCollection<string> _fromToCmb = new ObservableCollection<string> { "OUTA", "OUTB", "OUTC", "OUTD", "SR1", "SR1 LLM", "SR2", "SR2 LLM" };

        [ObservableProperty]
        public ObservableCollection<string> _copy = new ObservableCollection<string> { "Direct", "Inverted", "Direct with 180° shift", "Inverted with 180° shift" };
        #region For Mod and Sensing

        private int[] defaultPWMValues = { 80, 100, 125, 160, 200, 250, 400, 500, 625, 800, 1000 };

        private float MHL = 0;

        private bool variable_change = false;

        /// <summary>
        /// Used through Conversions.ToInteger as the column index into every md_Declarations table
        /// in this file, so "0" makes all reads and writes here hit column 0.
        /// </summary>
        private string Name = "0";
        #endregion For Mod and Sensing

        #region For UI Visibility
        public Collection<string> MaxRangeItems { get; set; }

        public Collection<string> DTURItems { get; set; }

        #endregion For UI Visibility

        public PWMAndSRViewModel(RootViewModelADP1055 rootViewModelADP1055)
        {
            root = rootViewModelADP1055;
            // isTabLoaded is held false for the whole constructor and set true only at its last
            // line, bracketing every setup call.
            md_Declarations.isTabLoaded = false;

            Cmbx_PWMFrequencyItems = new ObservableCollection<string>();
            Cmbx_ModulationHighLimit = new ObservableCollection<string>();
            Cmbx_SRDelay = new ObservableCollection<string>();
            Cmbx_PhaseInSpeed = new ObservableCollection<string>();

            // Six rows, each a pair of flags that start true.
            ModVsbAdtValVis = new ObservableCollection<ObservableCollection<bool>>();
            SensingContent = new ObservableCollection<string> { "Positive", "Negative", "Disabled" };
            // Board row 31 holds the topology code; the cast truncates it, and only 0, 1 and 2
            // select one of the dead-time blocks below.
            SelectedTopology = (int)md_Declarations.Board[31, Conversions.ToInteger(Name)];
            for (int i = 0; i <= 5; i++)
            {
                ObservableCollection<bool> boolCollection = new ObservableCollection<bool> { true, true };
                ModVsbAdtValVis.Add(boolCollection);
            }
            // These setup calls run before the dead times are derived, and the PSFB block further
            // down reads Period only after them.
            GetValues();
            UpdatePeriod();
            AssignPWMValues();
            CreateMOdulatingEdge();
            CreateVSBMatrix();
            ComboBoxesSetup(false);
            // Calculation of SWDT and SRDT
            if (SelectedTopology == 0)  // PNFB
            {
                // For PNFB and LLC the switch dead time is OUTB's rise time and SRDT is how far
                // SR1's rise lags it; e.g. OUTB rise 0.2 and SR1 rise 0.25 give SWDT 0.2 and SRDT
                // 0.05.
                SWDT = md_Declarations.OUTB_T[0, Conversions.ToInteger(Name)];  //1
                SRDT = (float)(md_Declarations.SR1_T[0, Conversions.ToInteger(Name)] - SWDT);
            }
            else if (SelectedTopology == 1) // LLC
            {
                SWDT = md_Declarations.OUTB_T[0, Conversions.ToInteger(Name)];  //2
                SRDT = (float)(md_Declarations.SR1_T[0, Conversions.ToInteger(Name)] - SWDT);
            }
            else if (SelectedTopology == 2) // PSFB
            {
                // PSFB measures from the half-period point: with Period 10 and OUTA fall 4.8, PADT
                // is 5.2; SR1 rise 5.1 gives SRDT_PSFB 0.1; OUTC rise 5.3 gives APDT 0.3.
                PADT = Period - md_Declarations.OUTA_T[1, Conversions.ToInteger(Name)];    //3
                SRDT_PSFB = md_Declarations.SR1_T[0, Conversions.ToInteger(Name)] - (Period / 2);
                APDT = md_Declarations.OUTC_T[0, Conversions.ToInteger(Name)] - (Period / 2);
            }
            TimesToPositions();

            // Asssign Values to UI Panel
            AssignValuesToPWM();
            SetUpCheckBoxes();
            SetupAdaptive();
            SetupSyncWaveforms();

            // All section panels and the indicator label start hidden.
            IsGeneralVis = false;
            IsMEVis = false;
            IsVSBVis = false;
            IsAdditionalVis = false;
            IsSyncVis = false;
            IsIndicatorLblVis = false;

            UpdateSR();
            UpdateSyncWavedorm();
            UpdateSnubberWaverform();
            ComboBoxVSBModulationValueSelectedIndex = md_Declarations.VSBM[0, Conversions.ToInteger(Name)];
            ComboBoxVSBGainSelectedIndex = md_Declarations.VSB_Gain[Conversions.ToInteger(Name)];
            EnableVSBModulation = md_Declarations.VSB_Enable[Conversions.ToInteger(Name)];
            UpdateOUTWaveforms();
            // while load : UpdatingAdaptive
            UpdateAdaptiveWaves();
            VSBModulationSensingSetup();

            first_load = false;
            // SwitchingPeriod is copied from Period only after first_load is cleared, then the tab
            // is marked loaded.
            SwitchingPeriod = Period;
            md_Declarations.isTabLoaded = true;
        }
        /// <summary>
        /// Pairs SR1 and SR2 with an output by comparing absolute rising-edge X positions: for each
        /// output whose ModE pair has either flag set, the output index goes to whichever SR is
        /// nearer, with ties going to SR2. Later outputs overwrite earlier matches, and an SR that
        /// no output matches keeps the caller's value. Example: SR1 at 50, SR2 at 200, OUTA at 40
        /// gives 10 &lt; 160, so SR1_corelate becomes 0.
        /// </summary>
        public void SR_OUT_corelate(ref int SR1_corelate, ref int SR2_corelate)
        {
            float SR1, SR2;
            float[] OUT = new float[4];
            int index = 0;
            SR1 = Math.Abs(md_Declarations.SR1_X[0, Conversions.ToInteger(Name)]);
            SR2 = Math.Abs(md_Declarations.SR2_X[0, Conversions.ToInteger(Name)]);
            OUT[0] = Math.Abs(md_Declarations.OUTA_X[0, Conversions.ToInteger(Name)]);
            OUT[1] = Math.Abs(md_Declarations.OUTB_X[0, Conversions.ToInteger(Name)]);
            OUT[2] = Math.Abs(md_Declarations.OUTC_X[0, Conversions.ToInteger(Name)]);
            OUT[3] = Math.Abs(md_Declarations.OUTD_X[0, Conversions.ToInteger(Name)]);
            for (int i = 0; i <= 3; i++)
            {
                if (md_Declarations.ModE[index, Conversions.ToInteger(Name)] | md_Declarations.ModE[(index + 1), Conversions.ToInteger(Name)])
                {
                    if (System.Math.Abs(OUT[i] - SR1) < Math.Abs(OUT[i] - SR2))
                    {
                        SR1_corelate = i;
                    }
                    else
                    {
                        SR2_corelate = i;
                    }
                }
                else
                {
                }

                // index walks the ModE pairs 0/1, 2/3, 4/5, 6/7 in step with OUTA to OUTD.
                index += 2;
            }
        }

        /// <summary>
        /// Turns the pin assignments in Board rows 32 to 35 into sense-polarity bits in
        /// Duty_bal_ES, where low-nibble bit k and high-nibble bit k+4 both belong to pin k. Rows
        /// 32 and 35 set the high bit and clear the low one; rows 33 and 34 do the reverse. Pins
        /// named by no row have both bits cleared, then the value is pushed with Set_Val. Each
        /// Board value must round to 0 through 3, since pin indexes a four-entry array.
        /// </summary>
        public void current_sense_polarity_wiz()
        {
            int pin;
            bool[] current_sense_u = { false, false, false, false };
            for (int i = 0; i <= 3; i++)
            {
                // Example: Board[32] = 1 gives pin 2; as row 32 it moves to bit 6, which is set
                // while bit 2 is cleared.
                pin = (int)Math.Round(3 - md_Declarations.Board[32 + i, Conversions.ToInteger(Name)]);
                current_sense_u[pin] = true;

                if ((i == 0) | (i == 3))
                {
                    pin = pin + 4;
                    md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] = (int)(md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] | (long)Math.Round(Math.Pow(2, pin)));
                    // Masking with 255 minus a bit also drops any bits above bit 7, so Duty_bal_ES
                    // is held to eight bits from here on.
                    md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] = (int)(md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] & (long)Math.Round(255 - Math.Pow(2, pin - 4)));
                }
                else if ((i == 2) | (i == 1))
                {
                    md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] = (int)(md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] | (long)Math.Round(Math.Pow(2, pin)));
                    md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] = (int)(md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] & (long)Math.Round(255 - Math.Pow(2, pin + 4)));
                }
            }
            for (int i = 0; i <= 3; i++)
            {
                if (!current_sense_u[i])
                {
                    md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] = (int)(md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] & (long)Math.Round(255 - Math.Pow(2, i + 4)));
                    md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] = (int)(md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] & (long)Math.Round(255 - Math.Pow(2, i)));
                }
            }
            // Set_Val runs once, after every bit is final.
            md_Conversion.Set_Val("Duty_val_edge", Conversions.ToInteger(Name), false);
        }

        /// <summary>
        /// Derives VSBS and VSBE for six channels, each owning entries j = 2i and j+1. For OUTA to
        /// OUTD the polarity is high-nibble bit 7 - i of Duty_bal_ES; SR1 and SR2 borrow the bit of
        /// the output SR_OUT_corelate paired them with. It must run after
        /// current_sense_polarity_wiz, whose bits it reads. In every branch VSBE copies ModE, so
        /// only VSBS depends on the polarity.
        /// </summary>
        public void vsb_polarity_wiz()
        {
            int j = 0;
            bool duty_plrty;
            // 99 marks no pairing; if it survives, Math.Pow(2, -92) rounds to a zero mask and that
            // SR's polarity reads false.
            int SR1 = 99, SR2 = 99;
            SR_OUT_corelate(ref SR1, ref SR2);
            for (int i = 0; i <= 5; i++)
            {
                if (i < 4)
                {
                    // Masking and dividing by the same power of two leaves 1 or 0, which
                    // Convert.ToBoolean turns into the polarity; e.g. for i = 1 it tests bit 6
                    // (64).
                    duty_plrty = Convert.ToBoolean((md_Declarations.Duty_bal_ES[Convert.ToInt32(Name)] & (long)Math.Round(Math.Pow(2, (7 - i)))) / Math.Pow(2, (7 - i)));
                }
                else if (i == 4)
                {
                    duty_plrty = Convert.ToBoolean((md_Declarations.Duty_bal_ES[Convert.ToInt32(Name)] & (long)Math.Round(Math.Pow(2, (7 - SR1)))) / Math.Pow(2, (7 - SR1)));
                }
                else
                {
                    duty_plrty = Convert.ToBoolean((md_Declarations.Duty_bal_ES[Convert.ToInt32(Name)] & (long)Math.Round(Math.Pow(2, (7 - SR2)))) / Math.Pow(2, (7 - SR2)));
                }
                // Exactly one of the pair is set: each set entry gets VSBS true when its ModS
                // differs from the polarity.
                if (!(md_Declarations.ModE[j, Conversions.ToInteger(Name)] & md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)]) & (md_Declarations.ModE[j, Conversions.ToInteger(Name)] | md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)]))
                {
                    if (md_Declarations.ModE[j, Conversions.ToInteger(Name)])
                    {
                        md_Declarations.VSBS[j, Conversions.ToInteger(Name)] = md_Declarations.ModS[j, Conversions.ToInteger(Name)] != duty_plrty;
                        md_Declarations.VSBE[j, Conversions.ToInteger(Name)] = md_Declarations.ModE[j, Conversions.ToInteger(Name)];
                    }
                    else
                    {
                        md_Declarations.VSBE[j, Conversions.ToInteger(Name)] = md_Declarations.ModE[j, Conversions.ToInteger(Name)];
                    }
                    if (md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)])
                    {
                        md_Declarations.VSBS[j + 1, Conversions.ToInteger(Name)] = md_Declarations.ModS[j + 1, Conversions.ToInteger(Name)] != duty_plrty;
                        md_Declarations.VSBE[j + 1, Conversions.ToInteger(Name)] = md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)];
                    }
                    else
                    {
                        md_Declarations.VSBE[j + 1, Conversions.ToInteger(Name)] = md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)];
                    }
                }
                else if (md_Declarations.ModE[j, Conversions.ToInteger(Name)] & md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)])
                {
                    if (md_Declarations.ModE[j, Conversions.ToInteger(Name)])
                    {
                        md_Declarations.VSBS[j, Conversions.ToInteger(Name)] = md_Declarations.ModS[j, Conversions.ToInteger(Name)] == duty_plrty;
                        md_Declarations.VSBE[j, Conversions.ToInteger(Name)] = md_Declarations.ModE[j, Conversions.ToInteger(Name)];
                    }
                    else
                    {
                        md_Declarations.VSBE[j, Conversions.ToInteger(Name)] = md_Declarations.ModE[j, Conversions.ToInteger(Name)];
                    }
                    if (md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)])
                    {
                        md_Declarations.VSBS[j + 1, Conversions.ToInteger(Name)] = md_Declarations.ModS[j + 1, Conversions.ToInteger(Name)] != duty_plrty;
                        md_Declarations.VSBE[j + 1, Conversions.ToInteger(Name)] = md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)];
                    }
                    else
                    {
                        md_Declarations.VSBE[j + 1, Conversions.ToInteger(Name)] = md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)];
                    }
                }
                else
                {
                    // Neither set: VSBE is cleared for both entries and VSBS keeps its previous
                    // value.
                    md_Declarations.VSBE[j, Conversions.ToInteger(Name)] = md_Declarations.ModE[j, Conversions.ToInteger(Name)];
                    md_Declarations.VSBE[j + 1, Conversions.ToInteger(Name)] = md_Declarations.ModE[j + 1, Conversions.ToInteger(Name)];
                }
                j += 2;
            }
        }
        /// <summary>
        /// wizard_mem and the arrays below hold a snapshot taken after a successful auto setup; the
        /// ModS/ModE copies hold 14 entries and the VSB copies 12.
        /// </summary>
        bool wizard_mem = false;
        bool[] ModS_temp = new bool[14];
        bool[] ModE_temp = new bool[14];
        bool[] VSBS_temp = new bool[12];
        bool[] VSBE_temp = new bool[12];
        /// <summary>
        /// Runs the auto setup only when Board row 32 differs from rows 33 and 34 and row 35
        /// differs from row 33; otherwise it reports the error and switches the root view to the
        /// setup feature with open_topology set.
        /// </summary>
        [RelayCommand]
        private void AutoSetupBtn()
        {
            if (!(md_Declarations.Board[32, Conversions.ToInteger(Name)] == md_Declarations.Board[34, Conversions.ToInteger(Name)]) & !(md_Declarations.Board[32, Conversions.ToInteger(Name)] == md_Declarations.Board[33, Conversions.ToInteger(Name)]) & !(md_Declarations.Board[35, Conversions.ToInteger(Name)] == md_Declarations.Board[33, Conversions.ToInteger(Name)]))
            {
                wizard_mem = true;
                // The polarity wizard reads the Duty_bal_ES bits written by the current-sense
                // wizard, and VSBModulationSensingSetup then shows those bits in the sensing
                // combos, so this order matters.
                current_sense_polarity_wiz();
                vsb_polarity_wiz();
                VSBModulationSensingSetup();
                // The snapshot is taken after all three calls, so it holds their results; i runs
                // to 13 for ModS/ModE while the VSB copies stop at 11.
                for (int i = 0; i <= 13; i++)
                {
                    ModS_temp[i] = md_Declarations.ModS[i, Conversions.ToInteger(Name)];
                    ModE_temp[i] = md_Declarations.ModE[i, Conversions.ToInteger(Name)];
                    if (i < 12)
                    {
                        VSBS_temp[i] = md_Declarations.VSBS[i, Conversions.ToInteger(Name)];
                        VSBE_temp[i] = md_Declarations.VSBE[i, Conversions.ToInteger(Name)];
                    }
                }
                Duty_bal_ES_temp = md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)];
            }
            else
            {
                // The message box call is not awaited, so open_topology and the feature switch run
                // while the box is still showing.
                MessageBoxForWrongPWM();
                md_Declarations.open_topology[Conversions.ToInteger(Name)] = true;
                root.Feature = FeatureList.ADP1055Setup;
            }
        }
        /// <summary>
        /// async void, so callers cannot await it and it returns at its first await.
        /// </summary>
        private async void MessageBoxForWrongPWM()
        {
            string Title = "Auto wozard Error";
            string Content = "Please select the correct PWM combinations from the Setup window.";
            var buttonResult = await MessageBoxManager.GetMessageBoxStandard(new MsBox.Avalonia.Dto.MessageBoxStandardParams
            {
                ContentTitle = Title,
                ContentMessage = Content,
                ButtonDefinitions = ButtonEnum.Ok,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            }).ShowAsync();
        }

        /// <summary>
        /// Maps each pin's two Duty_bal_ES bits to a SensingContent index: low bit k set gives 0
        /// (Positive), else high bit k+4 set gives 1 (Negative), else 2 (Disabled); the low bit
        /// wins when both are set. Pin k fills slot 3 - k, so bits 3/7 drive OUTA and bits 0/4
        /// drive OUTD. Example: bit 6 alone set gives slot 1, so SensingOUTBContentIndex becomes 1.
        /// </summary>
        private void VSBModulationSensingSetup()
        {
            int[] temp = new int[4];
            // Normal And curint sensing
            for (int i = 0; i <= 3; i++)
            {
                if (((md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] & (long)Math.Round(Math.Pow(2, i))) / Math.Pow(2, i)) == 1)
                {
                    temp[3 - i] = 0;
                }
                else if ((md_Declarations.Duty_bal_ES[Conversions.ToInteger(Name)] & (long)Math.Round(Math.Pow(2, i + 4))) / Math.Pow(2, i + 4) == 1)
                {
                    temp[3 - i] = 1;
                }
                else
                {
                    temp[3 - i] = 2;
                }
            }
            SensingOUTAContentIndex = temp[0];
            SensingOUTBContentIndex = temp[1];
            SensingOUTCContentIndex = temp[2];
            SensingOUTDContentIndex = temp[3];
        }

        /// <summary>
        /// Removes the first footer entry for the PWM feature and shows the last remaining entry,
        /// or InvalidateFeature when the footer is empty.
        /// </summary>
        [RelayCommand]
        private void CloseBtn()
        {
            FeatureList Feature = FeatureList.ADP1055PWM;
            EntityStruct FindDC = null;
            foreach (var item in root.FooterItems)
            {
                if (item.BtnName == Feature)
                {
                    FindDC = item;
                    break;
                }
            }
            root.FooterItems.Remove(FindDC);
            int length = root.FooterItems.Count;
            if (length > 0)
            {
                root.Feature = root.FooterItems[length - 1].BtnName;
            }
            else
            {
                root.Feature = FeatureList.InvalidateFeature;
            }
        }

        /// <summary>
        /// Maps a time to an X position across a 344-unit span of one period; e.g. with Period 10,
        /// a time of 5 lands at 172.
        /// </summary>
        private float T_2_X(float val)
        {
            return 344 / Period * val;
        }

        /// <summary>
        /// Inverse of T_2_X, snapped to a 0.005 grid: with Period 10, X 100 gives 2.907, then 581.4
        /// steps rounds to 581, giving 2.905. Math.Round here rounds halves to even.
        /// </summary>
        private float X_2_T(float val)
        {
            // Calculate the rounded value with rounding loss
            float temp = (float)Math.Round(Period / 344 * val, 3);

            // Round to nearest multiple of 0.005
            temp = (float)Math.Round(temp / 0.005f) * 0.005f;
            // Rounding again to three places removes float error left by multiplying by 0.005f.
            temp = (float)Math.Round(temp, 3);
            return temp;

        }
        /// <summary>
        /// Rdbtn_Normal picks the tables: when false SR1_T/SR2_T, when true SR1L_T/SR2L_T with
        /// "LLM" labels. Index 0 and 1 supply the two edge times as strings, and the flag passed is
        /// the negated PWMD entry 4 or 5.
        /// </summary>
        private void AssignValueToSR()
        {
            if (!Rdbtn_Normal)
            {
                SR1_PWM = new WaveformData(
                      md_Declarations.SR1_T[0, Conversions.ToInteger(Name)].ToString(),
                      md_Declarations.SR1_T[1, Conversions.ToInteger(Name)].ToString(),
                      !md_Declarations.PWMD[4, Conversions.ToInteger(Name)],
                      "SR1",
                      new SolidColorBrush(Colors.Red));

                SR2_PWM = new WaveformData(
                        md_Declarations.SR2_T[0, Conversions.ToInteger(Name)].ToString(),
                        md_Declarations.SR2_T[1, Conversions.ToInteger(Name)].ToString(),
                        !md_Declarations.PWMD[5, Conversions.ToInteger(Name)],
                        "SR2",
                        new SolidColorBrush(Colors.Red));
            }
            else
            {
                SR1_PWM = new WaveformData(
                      md_Declarations.SR1L_T[0, Conversions.ToInteger(Name)].ToString(),
                      md_Declarations.SR1L_T[1, Conversions.ToInteger(Name)].ToString(),
                      !md_Declarations.PWMD[4, Conversions.ToInteger(Name)],
                      "SR1 LLM",
                      new SolidColorBrush(Colors.Red));

                SR2_PWM = new WaveformData(
                        md_Declarations.SR2L_T[0, Conversions.ToInteger(Name)].ToString(),
                        md_Declarations.SR2L_T[1, Conversions.ToInteger(Name)].ToString(),
                        !md_Declarations.PWMD[5, Conversions.ToInteger(Name)],
                        "SR2 LLM",
                        new SolidColorBrush(Colors.Red));
            }
        }

        /// <summary>
        /// Rebuilds all six WaveformData objects and the twelve edge arrows; AssignValueToSR must
        /// run before Data is built because the array reads SR1_PWM and SR2_PWM.
        /// </summary>
        private void AssignValuesToPWM()
        {
            OUTA_PWM = new WaveformData(
                          md_Declarations.OUTA_T[0, Conversions.ToInteger(Name)].ToString(),
                          md_Declarations.OUTA_T[1, Conversions.ToInteger(Name)].ToString(),
                          !md_Declarations.PWMD[0, Conversions.ToInteger(Name)],
                          "OUTA",
                          new SolidColorBrush(Colors.Blue));

            OUTB_PWM = new WaveformData(
                    md_Declarations.OUTB_T[0, Conversions.ToInteger(Name)].ToString(),
                    md_Declarations.OUTB_T[1, Conversions.ToInteger(Name)].ToString(),
                    !md_Declarations.PWMD[1, Conversions.ToInteger(Name)],
                    "OUTB",
                    new SolidColorBrush(Colors.Blue));

            OUTC_PWM = new WaveformData(
                    md_Declarations.OUTC_T[0, Conversions.ToInteger(Name)].ToString(),
                    md_Declarations.OUTC_T[1, Conversions.ToInteger(Name)].ToString(),
                    !md_Declarations.PWMD[2, Conversions.ToInteger(Name)],
                    "OUTC",
                    new SolidColorBrush(Colors.Blue));

            OUTD_PWM = new WaveformData(
                    md_Declarations.OUTD_T[0, Conversions.ToInteger(Name)].ToString(),
                    md_Declarations.OUTD_T[1, Conversions.ToInteger(Name)].ToString(),
                    !md_Declarations.PWMD[3, Conversions.ToInteger(Name)],
                    "OUTD",
                    new SolidColorBrush(Colors.Blue));

            AssignValueToSR();

            // Blue Arrows - Left arrow Items
            SideArrowItems = new ObservableCollection<ArrowData>();

            WaveformData[] Data = { OUTA_PWM, OUTB_PWM, OUTC_PWM, OUTD_PWM, SR1_PWM, SR2_PWM };
            // Names run two per waveform in the same order as Data, so arrow i belongs to Data[i /
            // 2]; e.g. i = 9, "SR1 FALL DT", uses Data[4].
            string[] Names = { "OUTA RISE DT", "OUTA FALL DT", "OUTB RISE DT", "OUTB FALL DT", "OUTC RISE DT", "OUTC FALL DT", "OUTD RISE DT", "OUTD FALL DT", "SR1 RISE DT", "SR1 FALL DT", "SR2 RISE DT", "SR2 FALL DT" };
            for (int i = 0; i <= 11; i++)
            {
                ArrowData ArrowDataItem;
                // Arrows 8 to 11 are the SR ones, drawn red and refreshing through UpdateSR; the
                // rest are blue and refresh the outputs. Arrow height is (MaxRangeIndex + 1) * 35,
                // e.g. 105 for index 2.
                if (i > 7)
                {
                    ArrowDataItem = new ArrowData(Names[i], new SolidColorBrush(Colors.Red), 0, VerticleLine, (MaxRangeIndex + 1) * 35, Data[i / 2], i, UpdateSR);
                }
                else
                {
                    ArrowDataItem = new ArrowData(Names[i], new SolidColorBrush(Colors.Blue), 0, VerticleLine, (MaxRangeIndex + 1) * 35, Data[i / 2], i, UpdateOUTWaveforms);
                }
                SideArrowItems.Add(ArrowDataItem);
            }
            // Each row's TR / TF arrows step its own rising / falling edge.
            for (int i = 0; i <= 5; i++)
            {
                // rise and fall are declared inside the loop, so each lambda captures its own
                // pair; a null or non-"Tr" parameter becomes a fall step because
                // Convert.ToString(null) gives an empty string.
                ArrowData rise = SideArrowItems[2 * i], fall = SideArrowItems[2 * i + 1];
                Data[i].StepCommand = new RelayCommand<object>(side => StepEdge(Convert.ToString(side).StartsWith("Tr") ? rise : fall, side));
            }
        }
    }
}
