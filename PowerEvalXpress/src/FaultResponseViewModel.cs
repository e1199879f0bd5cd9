/*
 * Shows the fault-response settings stored at column Convert.ToInt32(Name) of the md_Declarations
 * arrays. They appear as three tables of rows (current, voltage and other faults), six PWM mask
 * boxes, four VDD core fields and a watchdog choice, and the settings are copied both ways. The
 * constructor builds the option lists and rows in a fixed order, Form_Setup loads each row from
 * its array after an md_Conversion.Get_Val call, and ApplyChanges writes every row back and calls
 * md_Conversion.Set_Val per register name. Edits reach ApplyChanges through VariableChange, which
 * each row is built with and the change handlers call, but it applies only while isSetupComplete
 * is true. Changing a time unit, a multiplier or a mask box rewrites option lists that rows share,
 * so the row indices are first saved into the int collections and then put back.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using System;
using System.Collections.ObjectModel;

namespace Power_EvalXpress
{
    public partial class FaultResponseViewModel : BaseViewModel
    {
        /// <summary>
        /// Parsed with Convert.ToInt32 on every access to give the column index for all
        /// md_Declarations arrays and md_Conversion calls; with "0" that index is 0.
        /// </summary>
        public string Name = "0";
        /// <summary>
        /// Owner whose FooterItems list and Feature value CloseBtn edits when this view is closed.
        /// </summary>
        private RootViewModelADP1055 root;
        /// <summary>
        /// VDD core indices bound to the view; ApplyChanges stores them in VDDVCORE_F slots 0 to 3
        /// (debounce, fault, time, shutdown), and each change handler calls VariableChange.
        /// </summary>
        [ObservableProperty] public int _vddCoreDebounce;
        [ObservableProperty] public int _vddCoreTime;
        [ObservableProperty] public int _vddCoreFault;
        [ObservableProperty] public int _vddCoreShutDown;
        /// <summary>
        /// Response choices for current rows when const_current_reg_check is not 1; Setupcmb_I
        /// replaces this instance, so it has to run before Setupcmb_ITU(0) hands the list to the
        /// rows.
        /// </summary>
        private ObservableCollection<string> tempstring_I_Res = new ObservableCollection<string>();
        /// <summary>
        /// Shutdown and retry choices shared by every row: index 0 shuts down at once, 1 to 6 equal
        /// the retry count, and 7 retries until the fault clears.
        /// </summary>
        private ObservableCollection<string> tempstring_Shut = new ObservableCollection<string>() {
            "Shutdown immediately.",
            "Retry 1 time, then shutdown.",
            "Retry 2 time, then shutdown.",
            "Retry 3 time, then shutdown.",
            "Retry 4 time, then shutdown.",
            "Retry 5 time, then shutdown.",
            "Retry 6 time, then shutdown.",
            "Retry indefinitely till fault is cleared."
        };
        /// <summary>
        /// Two-entry response list given to current rows when const_current_reg_check is 1;
        /// Form_Setup and ApplyChanges shift the stored values by 2 to index into it.
        /// </summary>
        private ObservableCollection<string> tempstring_notk_I = new ObservableCollection<string>() { "Ignore Fault", "P6. Shutdown." };
        /// <summary>
        /// Eight time labels for the current rows, overwritten in place by Setupcmb_ITU before any
        /// row uses them; the starting text never shows.
        /// </summary>
        private ObservableCollection<string> tempstring_D = new ObservableCollection<string>()
            { "1","4 ","16","64","128","256","512","1024" };
        /// <summary>
        /// Eight time labels for voltage and other rows, rebuilt by Setupcmb_VTU; rows move onto
        /// this list only in that method's relabel branch and show tempstring_D until then.
        /// </summary>
        private ObservableCollection<string> tempstring_DV = new ObservableCollection<string>()
            { "1","4 ","16","64","128","256","512","1024" };
        /// <summary>
        /// Response choices shared by voltage and other rows; Setupckb_MASK rewrites entries 0 to 3
        /// and builds entry 3 from the mask boxes.
        /// </summary>
        private ObservableCollection<string> tempstring_V_Res = new ObservableCollection<string>() {
            "P1. Ignore fault.",
            "P2. Wait for delay time, shutdown and retry.",
            "P3. Shut down and retry after retry time.",
            "P7. Disable OUT"
        };
        /// <summary>
        /// Seven current-row labels; the array length sets the row count, and Form_Setup and
        /// ApplyChanges tie each position to a register array, so the order here must match theirs.
        /// </summary>
        private String[] CurrentLbl = { "_IOUT_OC", "_IOUT_OC_FAST", "_IOUT_UC", "_IOUT_UC_FAST", "_IIN_OC", "_IIN_OC_FAST", "ISHARE" };
        /// <summary>
        /// Six voltage-row labels; Form_Setup and ApplyChanges bind position 3 to IOUT_OC_UV_F and
        /// position 4 to VIN_OV_F by index, whatever this text says.
        /// </summary>
        private String[] VoltagLbl = { "_VOUT_OV", "_VOUT_OV_FAST", "_VOUT_UV", "_IOUT_OC_LV", "_VIN_UC", "_VIN_UV" };
        /// <summary>
        /// Seven other-row labels, bound by position to OT_F, TON_MAX_F, POUT_OP_F and GPIO1_F to
        /// GPIO4_F, in that order.
        /// </summary>
        private String[] OtherLbl = { "OT", "_TON_MAX", "_POUT_OP", "GPIO1", "GPIO2", "GPIO3", "GPIO4" };

        /// <summary>
        /// Multiplier choices for the current time labels; the "4 " entry has a trailing space,
        /// which Conversion.Val skips, so it still yields 4.
        /// </summary>
        [ObservableProperty] public ObservableCollection<string> _icmb1 = new ObservableCollection<string>() { "1", "4 ", "16", "64", "128", "256", "512", "1024" };
        /// <summary>
        /// Unit text appended after each computed current time label.
        /// </summary>
        [ObservableProperty] public ObservableCollection<string> _icmb2 = new ObservableCollection<string>(){ "ms", "us" };
        /// <summary>
        /// Multiplier choices for the voltage time labels, parsed the same way as the current ones,
        /// "4 " included.
        /// </summary>
        [ObservableProperty] public ObservableCollection<string> _voltageTimeMultipliers = new ObservableCollection<string>() { "1", "4 ", "16", "64", "128", "256", "512", "1024" };
        [ObservableProperty] public ObservableCollection<string> _voltageTimeUnits = new ObservableCollection<string>() { "ms", "us" };
        /// <summary>
        /// Sixteen debounce choices, used by the even-numbered current rows (ISHARE included) and
        /// by the OT row.
        /// </summary>
        public ObservableCollection<string> icmbD1 = new ObservableCollection<string>() {
            "0 ms","1 ms","2.5 ms","5 ms", "7.5 ms","10 ms","25 ms","50 ms",
            "75 ms", "100 ms","250 ms","500 ms","750 ms", "1 s","2.5 s","5 s"
        };
        /// <summary>
        /// Eight debounce choices for voltage rows 2 and 5.
        /// </summary>
        public ObservableCollection<string> icmbV4 = new ObservableCollection<string>() {
            "0 ms","1 ms","2.5 ms","5 ms","10 ms","50 ms","100 ms","250 ms"
        };
        /// <summary>
        /// Sixteen debounce choices for voltage rows 0 and 4 and for every other-fault row after
        /// OT.
        /// </summary>
        public ObservableCollection<string> icmbV1 = new ObservableCollection<string>() {
            "0 us","100 us","250 us","500 us", "750 us","1 ms","2.5 ms", "5 ms",
            "7.5 ms","10 ms","25 ms","50 ms", "75 ms","100 ms","250 ms","500 ms",
        };
        /// <summary>
        /// Four debounce choices for voltage row 3.
        /// </summary>
        public ObservableCollection<string> icmbV2 = new ObservableCollection<string>() { "0 ms","1 ms","10 ms","100 ms" };
        /// <summary>
        /// Four debounce choices for voltage row 1.
        /// </summary>
        public ObservableCollection<string> icmbV3 = new ObservableCollection<string>() { "40 ns","2 us","5 us","10 us" };
        /// <summary>
        /// Four debounce choices for current rows 1 and 5.
        /// </summary>
        public ObservableCollection<string> icmbD2 = new ObservableCollection<string>() { "0 ns","40 ns","200 ns","400 ns" };
        /// <summary>
        /// Four choices for current row 3, the same length as icmbD2, so VariableChange can copy an
        /// index between rows 1 and 3 and stay in range; index 2 reads 200 ns in one list and 800
        /// ns in the other.
        /// </summary>
        public ObservableCollection<string> icmbD21 = new ObservableCollection<string>() { "40 ns","200 ns","800 ns","1200 ns" };
        public ObservableCollection<string> VoltageFastDebounceTimesAlt = new ObservableCollection<string>() { "40 ns","2 us","5 us","10 us" };

        /// <summary>
        /// Built once by Setupcmb_ITU(0); every later method addresses these rows by fixed position
        /// 0 to 6.
        /// </summary>
        [ObservableProperty] public ObservableCollection<RowData> _currentFault;
        [ObservableProperty] public ObservableCollection<RowData> _voltageFault;
        /// <summary>
        /// VariableChange hides the OC fast flag and shows the UC fast flag after either fast
        /// current row changes; the constructor hides both.
        /// </summary>
        [ObservableProperty] public Boolean _ioutUCFastFlafVis;
        [ObservableProperty] public Boolean _ioutOCFastFlafVis;
        /// <summary>
        /// SetupCmbOther assigns a new collection here, replacing the empty one made in the
        /// constructor.
        /// </summary>
        [ObservableProperty] public ObservableCollection<RowData> _otherFault;
        /// <summary>
        /// Checked means the mask slot is stored as 0: ApplyChanges writes the negation and
        /// Form_Setup reads any nonzero slot as unchecked. Each box's change handler rebuilds the
        /// P7 text.
        /// </summary>
        [ObservableProperty] public bool _ckb_Mask1;
        /// <summary>
        /// Bound to the current unit and multiplier pickers; each change reruns Setupcmb_ITU(1) to
        /// relabel the current time list.
        /// </summary>
        [ObservableProperty] public string _currentTimeUnit;
        [ObservableProperty] public string _currentTimeMultiplier;
        /// <summary>
        /// Bound to the voltage unit and multiplier pickers; each change reruns Setupcmb_VTU(1).
        /// </summary>
        [ObservableProperty] public string _voltageTimeUnit;
        [ObservableProperty] public string _voltageTimeMultiplier;
        [ObservableProperty] public bool _ckb_Mask2;
        [ObservableProperty] public bool _ckb_Mask3;
        [ObservableProperty] public bool _ckb_Mask4;
        [ObservableProperty] public bool _ckb_Mask5;
        [ObservableProperty] public bool _ckb_Mask6;
        /// <summary>
        /// Index into the four watchdog choices, stored unchanged in Watchdog_Timer.
        /// </summary>
        [ObservableProperty] public int _watchdogSelectedIndex;

        [ObservableProperty] public ObservableCollection<String> _wtachdogItems = new ObservableCollection<String> { "Disable", "1 sec", "5 sec", "10 sec" };

        /// <summary>
        /// isSetupComplete gates the sync and apply in VariableChange, the non-zero modes of
        /// Setupcmb_VTU and the watchdog handler; it starts false, so nothing is written back
        /// during construction.
        /// </summary>
        public Boolean isSetupComplete = false, isinitialise = true;
        /// <summary>
        /// Cleared by the OC fast branch of VariableChange and set true again before that method
        /// returns.
        /// </summary>
        Boolean isIout_OC_UC_Change = true;
        /// <summary>
        /// Debounce index carried from one fast current row to the other.
        /// </summary>
        int indSelected = 0;
        /// <summary>
        /// Snapshots of row indices, one entry per row in row order: CTIme, VTime and OtherTime
        /// hold time indices, Vfault and OFault hold fault indices. They are taken before a shared
        /// list is rewritten and used to restore each row's choice.
        /// </summary>
        ObservableCollection<int> CTIme, VTime, Vfault, OtherTime, OFault;
        /// <summary>
        /// Order matters here: response lists come before the rows that take them, all rows before
        /// Form_Setup fills them, and CreateTimeArr comes last so the snapshots hold the loaded
        /// indices. isTabLoaded stays false until the end.
        /// </summary>
        public FaultResponseViewModel(RootViewModelADP1055 adp1055)
        {
            root = adp1055;
            md_Declarations.isTabLoaded = false;
            bool isConstEnable = md_Conversion.Get_Val("Constant Current Enable", Convert.ToInt32(Name));
            // The check is copied whatever Get_Val returns, and has to be set before
            // Setupcmb_ITU(0) picks each current row's response list.
            md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] = md_Declarations.Constant_Current_E[Convert.ToInt32(Name)];
            VoltageFault = new ObservableCollection<RowData>();
            CurrentFault = new ObservableCollection<RowData>();
            OtherFault = new ObservableCollection<RowData>();
            CTIme = new ObservableCollection<int>();
            VTime = new ObservableCollection<int>();
            Vfault = new ObservableCollection<int>();
            OtherTime = new ObservableCollection<int>();
            OFault = new ObservableCollection<int>();
            // Has to run before Setupcmb_ITU(0), because it replaces the tempstring_I_Res instance
            // that the rows take.
            Setupcmb_I();
            Setupcmb_ITU(0);
            Setupcmb_VTU(0);
            // Runs with every mask box false, so entry 3 starts as "P7. Disable NONE. If Watchdog
            // timer expires, shutdown."; later, each mask load in Form_Setup that changes a box
            // reruns it.
            Setupckb_MASK();
            // Other rows are created after the voltage rows, so Form_Setup finds all three tables
            // filled.
            SetupCmbOther();
            Form_Setup();
            // Each assignment fires Setupcmb_ITU(1). After the multiplier alone the unit is still
            // null, so i = 2 reads " 512 "; after the unit it reads " 512 ms". Conversion.Str puts
            // a space before a non-negative number.
            CurrentTimeMultiplier = "256"; CurrentTimeUnit = "ms";
            // Each assignment fires Setupcmb_VTU(1), but with isSetupComplete false both calls
            // leave tempstring_DV and the rows untouched, so voltage and other rows stay on
            // tempstring_D.
            VoltageTimeMultiplier = "256"; VoltageTimeUnit = "ms";
            // Taken after the pickers settle, so later relabels restore the indices Form_Setup
            // loaded.
            CreateTimeArr();
            IoutUCFastFlafVis = false;
            IoutOCFastFlafVis = false;
            md_Declarations.isTabLoaded = true;
        }

        /// <summary>
        /// Refills the five snapshots from the rows so each has exactly one entry per row. Current
        /// rows give only their time index; voltage and other rows give both time and fault. The
        /// relabel and mask methods index these snapshots by row position and depend on those
        /// lengths.
        /// </summary>
        void CreateTimeArr()
        {
            if (CTIme != null && VTime != null && Vfault != null)
            {
                CTIme.Clear(); VTime.Clear();
                Vfault.Clear();
                OtherTime.Clear();
                OFault.Clear();
                for (int i = 0; i < CurrentFault.Count; i++)
                {
                    CTIme.Add(CurrentFault[i].SelectedIndexTime);
                }
                for (int i = 0; i < VoltageFault.Count; i++)
                {
                    VTime.Add(VoltageFault[i].SelectedIndexTime);
                    Vfault.Add(VoltageFault[i].SelectedIndexFault);
                }
                for (int i = 0; i < OtherFault.Count; i++)
                {
                    OtherTime.Add(OtherFault[i].SelectedIndexTime);
                    OFault.Add(OtherFault[i].SelectedIndexFault);
                }
            }
        }

        /// <summary>
        /// Every row is built with this method as its callback, and the VddCore, mask, time and
        /// watchdog paths reach it too. With isSetupComplete true it keeps the two fast current
        /// rows' debounce indices equal and then writes the whole view through ApplyChanges;
        /// otherwise it only resets isIout_OC_UC_Change.
        /// </summary>
        private void VariableChange(String lblSelected = "")
        {
            if (isSetupComplete)
            {
                // Row 1 changed: its debounce index is copied onto row 3, so index 1 there sets
                // row 3 to index 1 as well (40 ns in icmbD2, 200 ns in icmbD21).
                if (lblSelected == "_IOUT_OC_FAST")
                {
                    isIout_OC_UC_Change = false;
                    md_Declarations.isOCFAstClicked = true;
                    md_Declarations.isUCFAstClicked = false;
                    indSelected = CurrentFault[1].SelectedIndexDebounce;
                    CurrentFault[3].SelectedIndexDebounce = indSelected;
                    IoutOCFastFlafVis = false;
                    IoutUCFastFlafVis = true;
                }
                else if (lblSelected == "_IOUT_UC_FAST")
                {
                    md_Declarations.isUCFAstClicked = true;
                    md_Declarations.isOCFAstClicked = false;
                    indSelected = CurrentFault[3].SelectedIndexDebounce;
                    IoutOCFastFlafVis = false;
                    IoutUCFastFlafVis = true;
                    CurrentFault[1].SelectedIndexDebounce = indSelected;
                }
                else
                {
                    md_Declarations.isOCFAstClicked = false;
                    md_Declarations.isUCFAstClicked = false;
                }
            }
            // Set outside the isSetupComplete test, so it is true on every return.
            isIout_OC_UC_Change = true;
            if (isSetupComplete)
            {
                // Every accepted change rewrites every register, so a single edit sends each
                // register name to Set_Val again.
                ApplyChanges();
            }
        }

        /// <summary>
        /// Reloads rows, masks, VddCore fields and the watchdog from md_Declarations through the
        /// same Get_Val-gated reads used at construction.
        /// </summary>
        [RelayCommand]
        void ResetButtonClick()
        {
            Form_Setup();
        }

        /// <summary>
        /// Removes this view's footer entry from the root's list and selects the last entry still
        /// there, or InvalidateFeature when none remains.
        /// </summary>
        [RelayCommand]
        void CloseBtn()
        {
            FeatureList removeBtn = FeatureList.ADP1055FaultResponse;
            EntityStruct itemToRemove = null;

            // Stops at the first entry whose BtnName matches, so at most one entry is removed.
            foreach (var item in this.root.FooterItems)
            {
                if (item.BtnName == removeBtn)
                {
                    itemToRemove = item;
                    break;
                }
            }
            this.root.FooterItems.Remove(itemToRemove);
            int count = this.root.FooterItems.Count;
            // The last remaining footer entry becomes the shown feature.
            if (count > 0)
            {
                this.root.Feature = this.root.FooterItems[count - 1].BtnName;
            }
            else
            {
                this.root.Feature = FeatureList.InvalidateFeature;
            }
        }

        /// <summary>
        /// Rebuilds entry 3 of tempstring_V_Res from the six mask boxes, then has Setupcmb_VTU(2)
        /// reassign the list. The fault indices are saved into Vfault and OFault first so that step
        /// can put each row's choice back.
        /// </summary>
        void Setupckb_MASK()
        {
            VariableChange();
            // Skipped while Vfault is empty, as happens during construction before CreateTimeArr
            // runs.
            for (int i = 0; i < VoltageFault.Count; i++)
            {
                if (Vfault.Count != 0)
                    Vfault[i] = VoltageFault[i].SelectedIndexFault;
            }
            for (int i = 0; i < OtherFault.Count; i++)
            {
                if (OFault.Count != 0)
                    OFault[i] = OtherFault[i].SelectedIndexFault;
            }
            // Entries 0 to 2 get their usual text again; only entry 3 depends on the boxes.
            tempstring_V_Res[0] = "P1. Ignore fault.";
            tempstring_V_Res[1] = "P2. Wait for delay time, shutdown and retry.";
            tempstring_V_Res[2] = "P3. Shut down and retry after retry time.";
            bool Con_check = false;

            // Boxes 1 to 3 append their number and a slash, and box 4 appends its number alone.
            // Boxes 1 and 3 give "P7. Disable OUT1/3/", which the next step trims to "P7. Disable
            // OUT1/3".
            tempstring_V_Res[3] = "P7. Disable OUT";
            if (Ckb_Mask1)
            {
                tempstring_V_Res[3] += "1/";
            }
            if (Ckb_Mask2)
            {
                tempstring_V_Res[3] += "2/";
            }
            if (Ckb_Mask3)
            {
                tempstring_V_Res[3] += "3/";
            }
            if (Ckb_Mask4)
            {
                tempstring_V_Res[3] += "4";
            }
            // The text is never shorter than "P7. Disable OUT", so taking its last character is
            // always in range.
            if (tempstring_V_Res[3].Substring(tempstring_V_Res[3].Length - 1) == "/")
            {
                tempstring_V_Res[3] = tempstring_V_Res[3].Remove(tempstring_V_Res[3].Length - 1);
            }
            // With no OUT box checked the prefix becomes "P7. Disable SR", and Con_check tells the
            // SR steps not to add ", SR" again.
            if (!Ckb_Mask1 & !Ckb_Mask2 & !Ckb_Mask3 & !Ckb_Mask4)
            {
                tempstring_V_Res[3] = "P7. Disable SR";
                Con_check = true;
            }
            // Boxes 5 and 6 add SR numbers: after OUT text they start with ", SR", after the SR
            // prefix only the digit. Boxes 1, 5 and 6 give "P7. Disable OUT1, SR1/2"; box 5 alone
            // gives "P7. Disable SR1/", trimmed to "P7. Disable SR1".
            if (Ckb_Mask5)
            {
                if (!Con_check)
                {
                    tempstring_V_Res[3] += ", SR1/";
                }
                else
                {
                    tempstring_V_Res[3] += "1/";
                }
            }
            if (Ckb_Mask6)
            {
                if (Ckb_Mask5)
                {
                    tempstring_V_Res[3] += "2";
                }
                else if (!Con_check)
                {
                    tempstring_V_Res[3] += ", SR2";
                }
                else
                {
                    tempstring_V_Res[3] += "2";
                }
            }
            // No box checked reads "P7. Disable NONE", and all six checked replace everything with
            // "P7. Disable all the PWM Mask".
            if (Con_check & !Ckb_Mask5 & !Ckb_Mask6)
            {
                tempstring_V_Res[3] = "P7. Disable NONE";
            }
            if (Ckb_Mask1 & Ckb_Mask2 & Ckb_Mask3 & Ckb_Mask4 & Ckb_Mask5 & Ckb_Mask6)
            {
                tempstring_V_Res[3] = "P7. Disable all the PWM Mask";
            }
            if (tempstring_V_Res[3].Substring(tempstring_V_Res[3].Length - 1) == "/")
            {
                tempstring_V_Res[3] = tempstring_V_Res[3].Remove(tempstring_V_Res[3].Length - 1);
            }
            // The watchdog sentence is added in every case, e.g. "P7. Disable OUT1/3. If Watchdog
            // timer expires, shutdown.".
            tempstring_V_Res[3] += ". If Watchdog timer expires, shutdown.";
            // Mode 2 reassigns the fault list and restores the saved fault indices, but only once
            // isSetupComplete is true.
            Setupcmb_VTU(2);

        }

        /// <summary>
        /// Builds a fresh four-entry current response list and resets the two-entry one. The P3
        /// entry embeds IOUT_OC_LV_FAULT_LIMIT as it is at this moment, and keeps that text until
        /// this method runs again.
        /// </summary>
        void Setupcmb_I()
        {
            tempstring_I_Res = new ObservableCollection<string>();
            tempstring_notk_I[0] = "Ignore Fault";
            tempstring_notk_I[1] = "P6. Shutdown.";
            tempstring_I_Res.Add("P2. Operate in Constant Current mode.");
            tempstring_I_Res.Add("P3. Operate in Constant Current Mode, if Vout falls below LV=" + md_Declarations.IOUT_OC_LV_FAULT_LIMIT[Convert.ToInt32(Name)] + "V, shutdown.");
            tempstring_I_Res.Add("P5. Continue operation for delay time, then shutdown.");
            tempstring_I_Res.Add("P6. Shutdown.");
        }

        /// <summary>
        /// Mode 0 fills tempstring_D and creates the seven current rows. Any other value relabels
        /// tempstring_D for a new multiplier or unit and keeps each row's time choice. Label i is
        /// multiplier × i for i = 0 to 7: with "256" and "ms", i = 3 gives " 768 ms".
        /// </summary>
        void Setupcmb_ITU(int ind)
        {
            if (ind == 0)
            {
                for (int i = 0; i <= 7; i++)
                    tempstring_D[i] = Conversion.Str(Conversion.Val(CurrentTimeMultiplier) * i) + " " + CurrentTimeUnit;
                for (int i = 0; i < CurrentLbl.Length; i++)
                {
                    RowData currRow = new RowData(VariableChange);
                    currRow.LabelContent = CurrentLbl[i];
                    // Odd rows get four-entry nanosecond lists (row 3 has its own), while even
                    // rows, ISHARE at 6 included, get icmbD1.
                    if (i % 2 == 1)
                    {
                        if (i == 3)
                        {
                            currRow.CmbItemsDebounce = this.icmbD21;
                        }
                        else
                            currRow.CmbItemsDebounce = this.icmbD2;
                    }
                    else
                    {
                        currRow.CmbItemsDebounce = this.icmbD1;
                    }
                    currRow.CmbItemsShutDown = this.tempstring_Shut;
                    currRow.CmbItemsTime = this.tempstring_D;
                    // The response list is fixed for each row here. A later change to
                    // const_current_reg_check alters only the index offset used by Form_Setup and
                    // ApplyChanges, not which list the row shows.
                    if (md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] == 1)
                    {
                        currRow.CmbItemsFault = this.tempstring_notk_I;
                    }
                    else
                    {
                        currRow.CmbItemsFault = this.tempstring_I_Res;
                    }
                    currRow.SelectedIndexShutDown = 0;
                    currRow.SelectedIndexFault = 0;
                    // Current rows start at time index 1, voltage and other rows at 0, until
                    // Form_Setup loads them.
                    currRow.SelectedIndexTime = 1;
                    currRow.SelectedIndexDebounce = 0;
                    CurrentFault.Add(currRow);
                }
            }
            else
            {
                // Time indices are saved, the labels rewritten and the indices put back; when
                // CTIme is empty, as during construction, the save and restore loops both do
                // nothing.
                VariableChange();
                for (int i = 0; i < CurrentFault.Count; i++)
                {
                    if (CTIme.Count != 0)
                        CTIme[i] = CurrentFault[i].SelectedIndexTime;
                }
                for (int i = 0; i <= 7; i++)
                    tempstring_D[i] = Conversion.Str(Conversion.Val(CurrentTimeMultiplier) * i) + " " + CurrentTimeUnit;
                for (int i = 0; i < CurrentFault.Count; i++)
                {
                    CurrentFault[i].CmbItemsTime = this.tempstring_D;
                }
                // CTIme is read by row position, so it needs one entry per current row, which
                // CreateTimeArr provides.
                for (int i = 0; i < CurrentFault.Count; i++)
                {
                    if (CTIme.Count != 0)
                        CurrentFault[i].SelectedIndexTime = CTIme[i];
                }
            }
        }

        /// <summary>
        /// Mode 0 fills tempstring_DV and creates the six voltage rows, mode 2 reapplies the fault
        /// list after a mask change, and any other value relabels tempstring_DV and moves voltage
        /// and other rows onto it. Beyond calling VariableChange, modes other than 0 act only once
        /// isSetupComplete is true.
        /// </summary>
        public void Setupcmb_VTU(int ind)
        {
            VariableChange();
            if (ind == 0)
            {
                for (int i = 0; i <= 7; i++)
                    tempstring_DV[i] = Conversion.Str(Conversion.Val(VoltageTimeMultiplier) * i) + " " + VoltageTimeUnit;
                for (int i = 0; i < VoltagLbl.Length; i++)
                {
                    RowData currRow = new RowData(VariableChange);
                    currRow.LabelContent = VoltagLbl[i];
                    currRow.CmbItemsShutDown = this.tempstring_Shut;
                    currRow.CmbItemsFault = this.tempstring_V_Res;
                    // Voltage rows start on tempstring_D, the current time list, and move to
                    // tempstring_DV only in the relabel branch below.
                    currRow.CmbItemsTime = this.tempstring_D;
                    // Each position passes exactly one of these tests, so every voltage row gets
                    // one debounce list.
                    if (i == 0 || i == 4)
                    {
                        currRow.CmbItemsDebounce = this.icmbV1;
                    }
                    if (i == 2 || i == 5)
                    {
                        currRow.CmbItemsDebounce = this.icmbV4;
                    }
                    if (i == 3)
                    {
                        currRow.CmbItemsDebounce = this.icmbV2;
                    }
                    if (i == 1)
                    {
                        currRow.CmbItemsDebounce = this.icmbV3;
                    }
                    currRow.SelectedIndexShutDown = 0;
                    currRow.SelectedIndexFault = 0;
                    currRow.SelectedIndexTime = 0;
                    currRow.SelectedIndexDebounce = 0;
                    VoltageFault.Add(currRow);
                }
            }
            else if (ind == 2)
            {
                // Mask path: the list instance is the same one, reassigned so the rows take its
                // rewritten entry 3, after which the saved fault indices are restored.
                VariableChange();
                if (isSetupComplete)
                {
                    for (int i = 0; i < VoltageFault.Count; i++)
                    {
                        VoltageFault[i].CmbItemsFault = this.tempstring_V_Res;
                    }
                    for (int i = 0; i < VoltageFault.Count; i++)
                    {
                        if (Vfault.Count != 0)
                            VoltageFault[i].SelectedIndexFault = Vfault[i];
                    }
                    // This loop has no empty test, so OFault must already hold one entry per other
                    // row.
                    for (int i = 0; i < OtherFault.Count; i++)
                    {
                        OtherFault[i].SelectedIndexFault = OFault[i];
                    }
                }
            }
            else
            {
                VariableChange();
                if (isSetupComplete)
                {
                    // Time indices for both tables are saved, tempstring_DV is relabelled, both
                    // tables are pointed at it, and the indices are restored; OtherTime must match
                    // OtherFault's length.
                    for (int i = 0; i < VoltageFault.Count; i++)
                    {
                        if (VTime.Count != 0)
                            VTime[i] = VoltageFault[i].SelectedIndexTime;
                    }
                    for (int i = 0; i < OtherFault.Count; i++)
                    {
                        OtherTime[i] = OtherFault[i].SelectedIndexTime;
                    }
                    // Example: multiplier "4 " and unit "us" make Val give 4, so i = 7 yields " 28
                    // us".
                    for (int i = 0; i <= 7; i++)
                        tempstring_DV[i] = Conversion.Str(Conversion.Val(VoltageTimeMultiplier) * i) + " " + VoltageTimeUnit;
                    for (int i = 0; i < VoltageFault.Count; i++)
                    {
                        VoltageFault[i].CmbItemsTime = this.tempstring_DV;
                    }
                    for (int i = 0; i < OtherFault.Count; i++)
                    {
                        OtherFault[i].CmbItemsTime = this.tempstring_DV;
                    }
                    for (int i = 0; i < VoltageFault.Count; i++)
                    {
                        if (VTime.Count != 0)
                            VoltageFault[i].SelectedIndexTime = VTime[i];
                    }
                    for (int i = 0; i < OtherFault.Count; i++)
                    {
                        OtherFault[i].SelectedIndexTime = OtherTime[i];
                    }
                }
            }
        }

        /// <summary>
        /// Replaces OtherFault with seven new rows; OT takes icmbD1 and the rest take icmbV1. The
        /// rows share tempstring_V_Res with the voltage rows, so the P7 entry built from the masks
        /// appears in both tables.
        /// </summary>
        void SetupCmbOther()
        {
            OtherFault = new ObservableCollection<RowData>();
            for (int i = 0; i < OtherLbl.Length; i++)
            {
                RowData currRow = new RowData(VariableChange);
                currRow.LabelContent = OtherLbl[i];
                if (i == 0)
                    currRow.CmbItemsDebounce = this.icmbD1;
                else
                    currRow.CmbItemsDebounce = this.icmbV1;
                currRow.CmbItemsShutDown = this.tempstring_Shut;
                // Starts on tempstring_D, as the voltage rows do.
                currRow.CmbItemsTime = this.tempstring_D;
                currRow.CmbItemsFault = tempstring_V_Res;
                currRow.SelectedIndexShutDown = 0;
                currRow.SelectedIndexFault = 0;
                currRow.SelectedIndexTime = 0;
                currRow.SelectedIndexDebounce = 0;
                OtherFault.Add(currRow);
            }
        }

        /// <summary>
        /// Loads every control from md_Declarations, calling md_Conversion.Get_Val with each
        /// register's name first. Each 2-D array holds debounce, fault, time and shutdown indices
        /// in slots 0 to 3, and rows are filled by fixed position, so each table must match its
        /// label array's order. temp is fixed at 1, so the three fast current rows always use the
        /// offset mapping.
        /// </summary>
        public void Form_Setup()
        {
            int temp = 1;
            int count = 0;
            // None of the ifs in this method has braces, so a failed read skips only the next
            // statement, the time index. The response, debounce and shutdown on the following line
            // always load. Likewise, PWM_Mask gates only mask 1, and the VDDVCORE Flag gates only
            // the debounce.
            if (md_Conversion.Get_Val("Constant Current Enable", Convert.ToInt32(Name)))
                md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] = md_Declarations.Constant_Current_E[Convert.ToInt32(Name)];
            //VOUT/UV/OV
            if (md_Conversion.Get_Val("VOUT_OV Flag", Convert.ToInt32(Name)))
                VoltageFault[count].SelectedIndexTime = md_Declarations.VOUT_OV_F[2, Convert.ToInt32(Name)];
            // Row 0 takes VOUT_OV_F; count then moves one row per register, ending at row 5 with
            // VIN_UV_F.
            VoltageFault[count].SelectedIndexFault = md_Declarations.VOUT_OV_F[1, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexDebounce = md_Declarations.VOUT_OV_F[0, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexShutDown = md_Declarations.VOUT_OV_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("VOUT_OV_FAST Flag", Convert.ToInt32(Name)))
                VoltageFault[count].SelectedIndexTime = md_Declarations.VOUT_OV_FAST_F[2, Convert.ToInt32(Name)];
            VoltageFault[count].SelectedIndexFault = md_Declarations.VOUT_OV_FAST_F[1, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexDebounce = md_Declarations.VOUT_OV_FAST_F[0, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexShutDown = md_Declarations.VOUT_OV_FAST_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("VOUT_UV Flag", Convert.ToInt32(Name)))
                VoltageFault[count].SelectedIndexTime = md_Declarations.VOUT_UV_F[2, Convert.ToInt32(Name)];
            VoltageFault[count].SelectedIndexFault = md_Declarations.VOUT_UV_F[1, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexDebounce = md_Declarations.VOUT_UV_F[0, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexShutDown = md_Declarations.VOUT_UV_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("IOUT_OC_UV Flag", Convert.ToInt32(Name)))
                VoltageFault[count].SelectedIndexTime = md_Declarations.IOUT_OC_UV_F[2, Convert.ToInt32(Name)];
            VoltageFault[count].SelectedIndexFault = md_Declarations.IOUT_OC_UV_F[1, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexDebounce = md_Declarations.IOUT_OC_UV_F[0, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexShutDown = md_Declarations.IOUT_OC_UV_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("VIN_OV Flag", Convert.ToInt32(Name)))
                VoltageFault[count].SelectedIndexTime = md_Declarations.VIN_OV_F[2, Convert.ToInt32(Name)];
            VoltageFault[count].SelectedIndexFault = md_Declarations.VIN_OV_F[1, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexDebounce = md_Declarations.VIN_OV_F[0, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexShutDown = md_Declarations.VIN_OV_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("VIN_UV Flag", Convert.ToInt32(Name)))
                VoltageFault[count].SelectedIndexTime = md_Declarations.VIN_UV_F[2, Convert.ToInt32(Name)];
            VoltageFault[count].SelectedIndexFault = md_Declarations.VIN_UV_F[1, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexDebounce = md_Declarations.VIN_UV_F[0, Convert.ToInt32(Name)]; VoltageFault[count].SelectedIndexShutDown = md_Declarations.VIN_UV_F[3, Convert.ToInt32(Name)];
            // count restarts for the current table, rows 0 to 6.
            count = 0;
            //OCP
            if (md_Conversion.Get_Val("IOUT_OC Flag", Convert.ToInt32(Name)))
                CurrentFault[count].SelectedIndexTime = md_Declarations.IOUT_OC_F[2, Convert.ToInt32(Name)];
            // With the check at 1 the row shows the two-entry list: a stored 3 loads as index 1
            // and 0, 1 or 2 load as index 0, so a round trip through ApplyChanges turns a stored 0
            // or 1 into 2.
            if (md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] == 1)
            {
                if ((md_Declarations.IOUT_OC_F[1, Convert.ToInt32(Name)] - 1) < 2)
                {
                    CurrentFault[count].SelectedIndexFault = 0;
                }
                else
                {
                    CurrentFault[count].SelectedIndexFault = md_Declarations.IOUT_OC_F[1, Convert.ToInt32(Name)] - 2;
                }
            }
            else
            {
                CurrentFault[count].SelectedIndexFault = md_Declarations.IOUT_OC_F[1, Convert.ToInt32(Name)];
            }
            CurrentFault[count].SelectedIndexDebounce = md_Declarations.IOUT_OC_F[0, Convert.ToInt32(Name)];
            CurrentFault[count].SelectedIndexShutDown = md_Declarations.IOUT_OC_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("IOUT_OC_FAST Flag", Convert.ToInt32(Name)))
                CurrentFault[count].SelectedIndexTime = md_Declarations.IOUT_OC_FAST_F[2, Convert.ToInt32(Name)];
            // For the fast rows the offset applies whatever the check is: a stored 5 loads as
            // index 3 and a stored 2 as index 0.
            if (temp == 1)
            {
                if ((md_Declarations.IOUT_OC_FAST_F[1, Convert.ToInt32(Name)] - 1) < 2)
                {
                    CurrentFault[count].SelectedIndexFault = 0;
                }
                else
                {
                    CurrentFault[count].SelectedIndexFault = md_Declarations.IOUT_OC_FAST_F[1, Convert.ToInt32(Name)] - 2;
                }
            }
            else
            {
                CurrentFault[count].SelectedIndexFault = md_Declarations.IOUT_OC_FAST_F[1, Convert.ToInt32(Name)];
            }
            CurrentFault[count].SelectedIndexDebounce = md_Declarations.IOUT_OC_FAST_F[0, Convert.ToInt32(Name)];
            CurrentFault[count].SelectedIndexShutDown = md_Declarations.IOUT_OC_FAST_F[3, Convert.ToInt32(Name)]; count++;
            //UCP
            if (md_Conversion.Get_Val("IOUT_UC Flag", Convert.ToInt32(Name)))
                CurrentFault[count].SelectedIndexTime = md_Declarations.IOUT_UC_F[2, Convert.ToInt32(Name)];
            if (md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] == 1)
            {
                if ((md_Declarations.IOUT_UC_F[1, Convert.ToInt32(Name)] - 1) < 2)
                {
                    CurrentFault[count].SelectedIndexFault = 0;
                }
                else
                {
                    CurrentFault[count].SelectedIndexFault = md_Declarations.IOUT_UC_F[1, Convert.ToInt32(Name)] - 2;
                }
            }
            else
            {
                CurrentFault[count].SelectedIndexFault = md_Declarations.IOUT_UC_F[1, Convert.ToInt32(Name)];
            }
            CurrentFault[count].SelectedIndexDebounce = md_Declarations.IOUT_UC_F[0, Convert.ToInt32(Name)];
            CurrentFault[count].SelectedIndexShutDown = md_Declarations.IOUT_UC_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("IOUT_UC_FAST Flag", Convert.ToInt32(Name)))
                CurrentFault[count].SelectedIndexTime = md_Declarations.IOUT_UC_FAST_F[2, Convert.ToInt32(Name)];
            if (temp == 1)
            {
                if ((md_Declarations.IOUT_UC_FAST_F[1, Convert.ToInt32(Name)] - 1) < 2)
                {
                    CurrentFault[count].SelectedIndexFault = 0;
                }
                else
                {
                    CurrentFault[count].SelectedIndexFault = md_Declarations.IOUT_UC_FAST_F[1, Convert.ToInt32(Name)] - 2;
                }
            }
            else
            {
                CurrentFault[count].SelectedIndexFault = md_Declarations.IOUT_UC_FAST_F[1, Convert.ToInt32(Name)];
            }
            CurrentFault[count].SelectedIndexDebounce = md_Declarations.IOUT_UC_FAST_F[0, Convert.ToInt32(Name)];
            CurrentFault[count].SelectedIndexShutDown = md_Declarations.IOUT_UC_FAST_F[3, Convert.ToInt32(Name)]; count++;
            //IOCP
            if (md_Conversion.Get_Val("IIN_OC Flag", Convert.ToInt32(Name)))
                CurrentFault[count].SelectedIndexTime = md_Declarations.IIN_OC_F[2, Convert.ToInt32(Name)];
            if (md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] == 1)
            {
                if ((md_Declarations.IIN_OC_F[1, Convert.ToInt32(Name)] - 1) < 2)
                {
                    CurrentFault[count].SelectedIndexFault = 0;
                }
                else
                {
                    CurrentFault[count].SelectedIndexFault = md_Declarations.IIN_OC_F[1, Convert.ToInt32(Name)] - 2;
                }
            }
            else
            {
                CurrentFault[count].SelectedIndexFault = md_Declarations.IIN_OC_F[1, Convert.ToInt32(Name)];
            }
            CurrentFault[count].SelectedIndexDebounce = md_Declarations.IIN_OC_F[0, Convert.ToInt32(Name)];
            CurrentFault[count].SelectedIndexShutDown = md_Declarations.IIN_OC_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("IIN_OC_FAST Flag", Convert.ToInt32(Name)))
                CurrentFault[count].SelectedIndexTime = md_Declarations.IIN_OC_FAST_F[2, Convert.ToInt32(Name)];
            if (temp == 1)
            {
                if ((md_Declarations.IIN_OC_FAST_F[1, Convert.ToInt32(Name)] - 1) < 2)
                {
                    CurrentFault[count].SelectedIndexFault = 0;
                }
                else
                {
                    CurrentFault[count].SelectedIndexFault = md_Declarations.IIN_OC_FAST_F[1, Convert.ToInt32(Name)] - 2;
                }
            }
            else
            {
                CurrentFault[count].SelectedIndexFault = md_Declarations.IIN_OC_FAST_F[1, Convert.ToInt32(Name)];
            }
            CurrentFault[count].SelectedIndexDebounce = md_Declarations.IIN_OC_FAST_F[0, Convert.ToInt32(Name)];
            CurrentFault[count].SelectedIndexShutDown = md_Declarations.IIN_OC_FAST_F[3, Convert.ToInt32(Name)];
            count++;
            // Row 6, the last current row.
            if (md_Conversion.Get_Val("ISHARE Flag", Convert.ToInt32(Name)))
                CurrentFault[count].SelectedIndexTime = md_Declarations.ISHARE_F[2, Convert.ToInt32(Name)];
            if (md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] == 1)
            {
                if ((md_Declarations.ISHARE_F[1, Convert.ToInt32(Name)] - 1) < 2)
                {
                    CurrentFault[count].SelectedIndexFault = 0;
                }
                else
                {
                    CurrentFault[count].SelectedIndexFault = md_Declarations.ISHARE_F[1, Convert.ToInt32(Name)] - 2;
                }
            }
            else
            {
                CurrentFault[count].SelectedIndexFault = md_Declarations.ISHARE_F[1, Convert.ToInt32(Name)];
            }
            CurrentFault[count].SelectedIndexDebounce = md_Declarations.ISHARE_F[0, Convert.ToInt32(Name)];
            CurrentFault[count].SelectedIndexShutDown = md_Declarations.ISHARE_F[3, Convert.ToInt32(Name)];
            //MASK
            if (md_Conversion.Get_Val("PWM_Mask", Convert.ToInt32(Name)))
                Ckb_Mask1 = !Convert.ToBoolean(md_Declarations.PWM_Mask[0, Convert.ToInt32(Name)]);
            // Zero loads as checked and nonzero as unchecked; each box whose value changes reruns
            // Setupckb_MASK.
            Ckb_Mask2 = !Convert.ToBoolean(md_Declarations.PWM_Mask[1, Convert.ToInt32(Name)]);
            Ckb_Mask3 = !Convert.ToBoolean(md_Declarations.PWM_Mask[2, Convert.ToInt32(Name)]);
            Ckb_Mask4 = !Convert.ToBoolean(md_Declarations.PWM_Mask[3, Convert.ToInt32(Name)]);
            Ckb_Mask5 = !Convert.ToBoolean(md_Declarations.PWM_Mask[4, Convert.ToInt32(Name)]);
            Ckb_Mask6 = !Convert.ToBoolean(md_Declarations.PWM_Mask[5, Convert.ToInt32(Name)]);
            //VDDVCORE
            if (md_Conversion.Get_Val("VDDVCORE Flag", Convert.ToInt32(Name)))
                VddCoreDebounce = md_Declarations.VDDVCORE_F[0, Convert.ToInt32(Name)];
            // Assigning the VddCore fields fires their handlers, which reach VariableChange but
            // apply nothing while isSetupComplete is false.
            VddCoreTime = md_Declarations.VDDVCORE_F[2, Convert.ToInt32(Name)]; VddCoreFault = md_Declarations.VDDVCORE_F[1, Convert.ToInt32(Name)]; VddCoreShutDown = md_Declarations.VDDVCORE_F[3, Convert.ToInt32(Name)];
            // count restarts for the seven other rows, OT_F through GPIO4_F.
            count = 0;
            //OT
            if (md_Conversion.Get_Val("OT Flag", Convert.ToInt32(Name)))
                OtherFault[count].SelectedIndexTime = md_Declarations.OT_F[2, Convert.ToInt32(Name)];
            OtherFault[count].SelectedIndexFault = md_Declarations.OT_F[1, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexDebounce = md_Declarations.OT_F[0, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexShutDown = md_Declarations.OT_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("TON_MAX Flag", Convert.ToInt32(Name)))
                OtherFault[count].SelectedIndexTime = md_Declarations.TON_MAX_F[2, Convert.ToInt32(Name)];
            OtherFault[count].SelectedIndexFault = md_Declarations.TON_MAX_F[1, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexDebounce = md_Declarations.TON_MAX_F[0, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexShutDown = md_Declarations.TON_MAX_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("POUT_OP Flag", Convert.ToInt32(Name)))
                OtherFault[count].SelectedIndexTime = md_Declarations.POUT_OP_F[2, Convert.ToInt32(Name)];
            OtherFault[count].SelectedIndexFault = md_Declarations.POUT_OP_F[1, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexDebounce = md_Declarations.POUT_OP_F[0, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexShutDown = md_Declarations.POUT_OP_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("GPIO1 Flag", Convert.ToInt32(Name)))
                OtherFault[count].SelectedIndexTime = md_Declarations.GPIO1_F[2, Convert.ToInt32(Name)];
            OtherFault[count].SelectedIndexFault = md_Declarations.GPIO1_F[1, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexDebounce = md_Declarations.GPIO1_F[0, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexShutDown = md_Declarations.GPIO1_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("GPIO2 Flag", Convert.ToInt32(Name)))
                OtherFault[count].SelectedIndexTime = md_Declarations.GPIO2_F[2, Convert.ToInt32(Name)];
            OtherFault[count].SelectedIndexFault = md_Declarations.GPIO2_F[1, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexDebounce = md_Declarations.GPIO2_F[0, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexShutDown = md_Declarations.GPIO2_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("GPIO3 Flag", Convert.ToInt32(Name)))
                OtherFault[count].SelectedIndexTime = md_Declarations.GPIO3_F[2, Convert.ToInt32(Name)];
            OtherFault[count].SelectedIndexFault = md_Declarations.GPIO3_F[1, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexDebounce = md_Declarations.GPIO3_F[0, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexShutDown = md_Declarations.GPIO3_F[3, Convert.ToInt32(Name)]; count++;
            if (md_Conversion.Get_Val("GPIO4 Flag", Convert.ToInt32(Name)))
                OtherFault[count].SelectedIndexTime = md_Declarations.GPIO4_F[2, Convert.ToInt32(Name)];
            OtherFault[count].SelectedIndexFault = md_Declarations.GPIO4_F[1, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexDebounce = md_Declarations.GPIO4_F[0, Convert.ToInt32(Name)]; OtherFault[count].SelectedIndexShutDown = md_Declarations.GPIO4_F[3, Convert.ToInt32(Name)];
            // The stored value is used directly as an index into the four watchdog choices.
            if (md_Conversion.Get_Val("Watchdog Timer", Convert.ToInt32(Name)))
                WatchdogSelectedIndex = md_Declarations.Watchdog_Timer[Convert.ToInt32(Name)];

        }

        /// <summary>
        /// Writes every control back into md_Declarations at the slots Form_Setup reads, and once
        /// each register's cells are filled calls md_Conversion.Set_Val with that register's name
        /// and false. Current rows add 2 where Form_Setup subtracts it, so index 1 stores 3 and
        /// index 0 stores 2. Runs from the apply command and from VariableChange.
        /// </summary>
        [RelayCommand]
        void ApplyChanges()
        {
            int temp = 1;
            int count = 0;
            //VOUT/UV/OV
            md_Declarations.VOUT_OV_F[2, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexTime;
            md_Declarations.VOUT_OV_F[1, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexFault; md_Declarations.VOUT_OV_F[0, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexDebounce; md_Declarations.VOUT_OV_F[3, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexShutDown;
            // Each register's four cells are set before its name goes to Set_Val.
            md_Conversion.Set_Val("VOUT_OV Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.VOUT_OV_FAST_F[2, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexTime;
            md_Declarations.VOUT_OV_FAST_F[1, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexFault; md_Declarations.VOUT_OV_FAST_F[0, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexDebounce; md_Declarations.VOUT_OV_FAST_F[3, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("VOUT_OV_FAST Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.VOUT_UV_F[2, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexTime;
            md_Declarations.VOUT_UV_F[1, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexFault; md_Declarations.VOUT_UV_F[0, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexDebounce; md_Declarations.VOUT_UV_F[3, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("VOUT_UV Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.IOUT_OC_UV_F[2, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexTime;
            md_Declarations.IOUT_OC_UV_F[1, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexFault; md_Declarations.IOUT_OC_UV_F[0, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexDebounce; md_Declarations.IOUT_OC_UV_F[3, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("IOUT_OC_UV Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.VIN_OV_F[2, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexTime;
            md_Declarations.VIN_OV_F[1, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexFault; md_Declarations.VIN_OV_F[0, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexDebounce; md_Declarations.VIN_OV_F[3, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("VIN_OV Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.VIN_UV_F[2, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexTime;
            md_Declarations.VIN_UV_F[1, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexFault; md_Declarations.VIN_UV_F[0, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexDebounce; md_Declarations.VIN_UV_F[3, Convert.ToInt32(Name)] = VoltageFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("VIN_UV Flag", Convert.ToInt32(Name), false);
            count = 0;
            //OCP
            md_Declarations.IOUT_OC_F[2, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexTime;
            // With the check at 1, index 0 stores 2 and index 1 stores 3; otherwise the index is
            // stored unchanged.
            if (md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] == 1)
                md_Declarations.IOUT_OC_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault + 2;
            else
            {
                md_Declarations.IOUT_OC_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault;
            }
            md_Declarations.IOUT_OC_F[0, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexDebounce;
            md_Declarations.IOUT_OC_F[3, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("IOUT_OC Flag", Convert.ToInt32(Name), false);
            count++;
            md_Declarations.IOUT_OC_FAST_F[2, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexTime;
            // temp is fixed at 1, so this row always stores index + 2 whatever the
            // constant-current check says. The same holds for IOUT_UC_FAST and IIN_OC_FAST below;
            // IOUT_UC, IIN_OC and ISHARE follow the check, as Form_Setup reads them.
            if (temp == 1)
            {
                md_Declarations.IOUT_OC_FAST_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault + 2;
            }
            else
            {
                md_Declarations.IOUT_OC_FAST_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault;
            }
            md_Declarations.IOUT_OC_FAST_F[0, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexDebounce;
            md_Declarations.IOUT_OC_FAST_F[3, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("IOUT_OC_FAST Flag", Convert.ToInt32(Name), false); count++;
            //UCP
            md_Declarations.IOUT_UC_F[2, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexTime;
            if (md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] == 1)
            {
                md_Declarations.IOUT_UC_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault + 2;
            }
            else
            {
                md_Declarations.IOUT_UC_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault;
            }
            md_Declarations.IOUT_UC_F[0, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexDebounce;
            md_Declarations.IOUT_UC_F[3, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("IOUT_UC Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.IOUT_UC_FAST_F[2, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexTime;
            if (temp == 1)
            {
                md_Declarations.IOUT_UC_FAST_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault + 2;
            }
            else
            {
                md_Declarations.IOUT_UC_FAST_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault;
            }
            md_Declarations.IOUT_UC_FAST_F[0, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexDebounce;
            md_Declarations.IOUT_UC_FAST_F[3, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("IOUT_UC_FAST Flag", Convert.ToInt32(Name), false); count++;
            //IOCP
            md_Declarations.IIN_OC_F[2, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexTime;
            if (md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] == 1)
            {
                md_Declarations.IIN_OC_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault + 2;
            }
            else
            {
                md_Declarations.IIN_OC_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault;
            }
            md_Declarations.IIN_OC_F[0, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexDebounce;
            md_Declarations.IIN_OC_F[3, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("IIN_OC Flag", Convert.ToInt32(Name), false); count++;
            // The IIN_OC_FAST_F time cell is written after its other cells, but all four are set
            // before Set_Val is called.
            if (temp == 1)
            {
                md_Declarations.IIN_OC_FAST_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault + 2;
            }
            else
            {
                md_Declarations.IIN_OC_FAST_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault;
            }
            md_Declarations.IIN_OC_FAST_F[0, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexDebounce;
            md_Declarations.IIN_OC_FAST_F[3, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexShutDown;
            md_Declarations.IIN_OC_FAST_F[2, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexTime;
            md_Conversion.Set_Val("IIN_OC_FAST Flag", Convert.ToInt32(Name), false); count++;
            // ISHARE follows the check like IOUT_OC, so it round-trips with Form_Setup's mapping.
            if (md_Declarations.const_current_reg_check[Convert.ToInt32(Name)] == 1)
            {
                md_Declarations.ISHARE_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault + 2;
            }
            else
            {
                md_Declarations.ISHARE_F[1, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexFault;
            }
            md_Declarations.ISHARE_F[0, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexDebounce;
            md_Declarations.ISHARE_F[3, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexShutDown;
            md_Declarations.ISHARE_F[2, Convert.ToInt32(Name)] = CurrentFault[count].SelectedIndexTime;
            md_Conversion.Set_Val("ISHARE Flag", Convert.ToInt32(Name), false);
            //MASK
            md_Declarations.PWM_Mask[0, Convert.ToInt32(Name)] = Convert.ToInt16(!Ckb_Mask1);
            md_Declarations.PWM_Mask[1, Convert.ToInt32(Name)] = Convert.ToInt16(!Ckb_Mask2);
            md_Declarations.PWM_Mask[2, Convert.ToInt32(Name)] = Convert.ToInt16(!Ckb_Mask3);
            md_Declarations.PWM_Mask[3, Convert.ToInt32(Name)] = Convert.ToInt16(!Ckb_Mask4);
            md_Declarations.PWM_Mask[4, Convert.ToInt32(Name)] = Convert.ToInt16(!Ckb_Mask5);
            md_Declarations.PWM_Mask[5, Convert.ToInt32(Name)] = Convert.ToInt16(!Ckb_Mask6);
            md_Conversion.Set_Val("PWM_Mask", Convert.ToInt32(Name), false);
            //VDDVCORE
            md_Declarations.VDDVCORE_F[0, Convert.ToInt32(Name)] = VddCoreDebounce;
            md_Declarations.VDDVCORE_F[2, Convert.ToInt32(Name)] = VddCoreTime;
            md_Declarations.VDDVCORE_F[1, Convert.ToInt32(Name)] = VddCoreFault;
            md_Declarations.VDDVCORE_F[3, Convert.ToInt32(Name)] = VddCoreShutDown;
            md_Conversion.Set_Val("VDDVCORE Flag", Convert.ToInt32(Name), false);
            count = 0;
            //OT
            md_Declarations.OT_F[2, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexTime;
            md_Declarations.OT_F[1, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexFault; md_Declarations.OT_F[0, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexDebounce; md_Declarations.OT_F[3, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("OT Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.TON_MAX_F[2, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexTime;
            md_Declarations.TON_MAX_F[1, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexFault; md_Declarations.TON_MAX_F[0, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexDebounce; md_Declarations.TON_MAX_F[3, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("TON_MAX Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.POUT_OP_F[2, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexTime;
            md_Declarations.POUT_OP_F[1, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexFault; md_Declarations.POUT_OP_F[0, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexDebounce; md_Declarations.POUT_OP_F[3, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("POUT_OP Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.GPIO1_F[2, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexTime;
            md_Declarations.GPIO1_F[1, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexFault; md_Declarations.GPIO1_F[0, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexDebounce; md_Declarations.GPIO1_F[3, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("GPIO1 Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.GPIO2_F[2, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexTime;
            md_Declarations.GPIO2_F[1, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexFault; md_Declarations.GPIO2_F[0, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexDebounce; md_Declarations.GPIO2_F[3, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("GPIO2 Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.GPIO3_F[2, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexTime;
            md_Declarations.GPIO3_F[1, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexFault; md_Declarations.GPIO3_F[0, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexDebounce; md_Declarations.GPIO3_F[3, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("GPIO3 Flag", Convert.ToInt32(Name), false); count++;
            md_Declarations.GPIO4_F[2, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexTime;
            md_Declarations.GPIO4_F[1, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexFault; md_Declarations.GPIO4_F[0, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexDebounce; md_Declarations.GPIO4_F[3, Convert.ToInt32(Name)] = OtherFault[count].SelectedIndexShutDown;
            md_Conversion.Set_Val("GPIO4 Flag", Convert.ToInt32(Name), false);
            // The watchdog index is stored unchanged, and Set_Val follows as it does for every
            // other register.
            md_Declarations.Watchdog_Timer[Convert.ToInt32(Name)] = WatchdogSelectedIndex;
            md_Conversion.Set_Val("Watchdog Timer", Convert.ToInt32(Name), false);
        }

        /// <summary>
        /// Each VddCore handler hands off to VariableChange, so an edit applies everything once
        /// isSetupComplete is true.
        /// </summary>
        partial void OnVddCoreDebounceChanged(int oldValue, int newValue)
        {
            VariableChange();
        }

        partial void OnVddCoreTimeChanged(int oldValue, int newValue)
        {
            VariableChange();
        }

        partial void OnVddCoreFaultChanged(int oldValue, int newValue)
        {
            VariableChange();
        }

        partial void OnVddCoreShutDownChanged(int oldValue, int newValue)
        {
            VariableChange();
        }

        /// <summary>
        /// Every mask box rebuilds the P7 text through Setupckb_MASK, which also calls
        /// VariableChange.
        /// </summary>
        partial void OnCkb_Mask1Changed(bool oldValue, bool newValue)
        {
            Setupckb_MASK();
        }

        /// <summary>
        /// A new unit or multiplier relabels the current time list and restores each row's time
        /// index.
        /// </summary>
        partial void OnCurrentTimeUnitChanged(string oldValue, string newValue)
        {
            Setupcmb_ITU(1);
        }

        partial void OnCurrentTimeMultiplierChanged(string oldValue, string newValue)
        {
            Setupcmb_ITU(1);
        }

        /// <summary>
        /// A voltage relabel does nothing beyond VariableChange until isSetupComplete is true.
        /// </summary>
        partial void OnVoltageTimeUnitChanged(string oldValue, string newValue)
        {
            Setupcmb_VTU(1);
        }

        partial void OnVoltageTimeMultiplierChanged(string oldValue, string newValue)
        {
            Setupcmb_VTU(1);
        }

        partial void OnCkb_Mask2Changed(bool oldValue, bool newValue)
        {
            Setupckb_MASK();
        }

        partial void OnCkb_Mask3Changed(bool oldValue, bool newValue)
        {
            Setupckb_MASK();
        }

        partial void OnCkb_Mask4Changed(bool oldValue, bool newValue)
        {
            Setupckb_MASK();
        }

        partial void OnCkb_Mask5Changed(bool oldValue, bool newValue)
        {
            Setupckb_MASK();
        }

        partial void OnCkb_Mask6Changed(bool oldValue, bool newValue)
        {
            Setupckb_MASK();
        }

        /// <summary>
        /// The same test is made again inside VariableChange.
        /// </summary>
        partial void OnWatchdogSelectedIndexChanged(int oldValue, int newValue)
        {
            if (isSetupComplete)
            {
                VariableChange();
            }
        }
    }
}
