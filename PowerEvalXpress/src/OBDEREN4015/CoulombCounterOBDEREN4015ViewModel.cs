/*
 * Backs a coulomb counter panel. It keeps text and checkbox state for the charge count, its empty
 * (Q0) and full (Q100) marks, the prescale and the alert limits, and reaches device registers
 * through the root view model's driver. Register writes are read-modify-write, so other bits keep
 * their values, and values go out as four-digit hex text. UpdateCoulombCounter takes a raw count,
 * clamps it to the marks or moves a mark, then sends the fill percent to the dashboard. While it
 * writes the percent box, showingCount is set, so the percent handler doesn't turn the rounded
 * percent back into a count.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress.OBDEREN4015
{
    public partial class CoulombCounterOBDEREN4015ViewModel : BaseViewModel
    {
        #region Property Declaration
        /// <summary>
        /// Each [ObservableProperty] field becomes a public property that raises change
        /// notifications and calls the matching partial OnXChanged handler below. Counts are held
        /// as decimal text and read with ushort.Parse, so empty text throws inside the callers' try
        /// blocks.
        /// </summary>
        [ObservableProperty]
        private string _qPercentTextBox = "";
        [ObservableProperty]
        private string _qPrescaleDecimalTextBox = "";
        [ObservableProperty]
        private string _q0DecimalTextBox = "";
        [ObservableProperty]
        private string _q100DecimalTextBox = "";
        [ObservableProperty]
        private string _qDecimalTextBox = "";
        [ObservableProperty]
        private string _q100LimitDecimalTextBox = "";
        [ObservableProperty]
        private string _q0LimitDecimalTextBox = "";
        [ObservableProperty]
        private bool _q100EnableCheckBox;
        [ObservableProperty]
        private bool _q0EnableCheckBox;
        [ObservableProperty]
        private bool _q100LimitEnableCheckBox;
        [ObservableProperty]
        private bool _q0LimitEnableCheckBox;
        public bool IsUILoaded;
        public bool OldDynamicallyAdjustcheckbox;
        /// <summary>
        /// Set while UpdateCoulombCounter shows the percent of the count it set, so the percent
        /// box's change handler doesn't recompute the count from the rounded percent.
        /// </summary>
        private bool showingCount;
        #endregion
        #region Local Variable Declaration
        /// <summary>
        /// Root view model whose driverInstance does every register read and write in this class.
        /// </summary>
        private RootViewModelOBDEREN4015 obderen4015;
        /// <summary>
        /// These last accepted values start at 0x000A (10) and 50 percent, and they refill a box
        /// when its text can't be used.
        /// </summary>
        public ushort LastPrescaleValue = 0x000A;
        public ushort LastQ0Value = 0x000A;
        public ushort LastQ100Value = 0x000A;
        public ushort LastQ100LimitValue = 0x000A;
        public ushort LastQ0LimitValue = 0x000A;
        public decimal LastQPercent = 50;
        /// <summary>
        /// Register addresses, given as hex text to GetURegister and SetRegister.
        /// </summary>
        private const string QCOUNT_LO_ALERT_LIMIT = "10";
        private const string QCOUNT_HI_ALERT_LIMIT = "11";
        private const string QCOUNT_PRESCALE_FACTOR = "12";
        private const string QCOUNT = "13";
        private const String EN_LIMIT_ALERTS = "0D";
        private const String CONFIG_BITS = "14";
        /// <summary>
        /// The two alert masks are bits in the EN_LIMIT_ALERTS register, and the masks below them
        /// are bits in CONFIG_BITS.
        /// </summary>
        private const ushort qcount_high_alert_mask = 0x1000;
        private const ushort qcount_low_alert_mask = 0x2000;
        private const ushort SuspendCharger = 0x0100;
        private const ushort RunBSR = 0x0020;
        private const ushort ForceMeasurementSystemOn = 0x0010;
        private const ushort EnabledMPPT = 0x0008;
        private const ushort ENQCount = 0x0004;
        /// <summary>
        /// Read at field initialisation, before the constructor body runs; if the first window
        /// isn't a MainWindowViewModel this is null and the constructor's dashboard lookup throws.
        /// </summary>
        private MainWindowViewModel mainWindow = DataContextLocator.windows[0] as MainWindowViewModel;
        private DashboardOBDEREN4015ViewModel dashboardOBDEREN4015 = null;
        #endregion
        #region Subpanel Constructor
        public CoulombCounterOBDEREN4015ViewModel(RootViewModelOBDEREN4015 rootViewModelOBDEREN4015)
        {
            IsUILoaded = false;
            obderen4015 = rootViewModelOBDEREN4015;
            // The dashboard view model receives CoulombDataFill from UpdateCoulombCounter.
            dashboardOBDEREN4015 = mainWindow.dashboardOBDEREN4015.DataContext as DashboardOBDEREN4015ViewModel;
        }
        #endregion
        #region Common Methods
        /// <summary>
        /// Stores the prescale only when the text parses as a ushort and differs from the last
        /// value; otherwise it returns with nothing changed. No register is written here.
        /// </summary>
        public void Update_QPrescaleDecimalTextBox()
        {
            try
            {
                ushort DecimalValue;
                if (ushort.TryParse(QPrescaleDecimalTextBox, out DecimalValue) && DecimalValue != LastPrescaleValue)
                {
                    LastPrescaleValue = DecimalValue;
                }
                else
                    return;
            }
            catch (System.FormatException)
            {
                QPrescaleDecimalTextBox = (LastPrescaleValue).ToString("X4");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print("Exception thrown in the 'Update_QPrescaleDecimalTextBox' method of D4015: " + ex.Message);
            }
        }
        /// <summary>
        /// Example with Q0 = 100 and Q100 = 900: a count of 950 with Q100 enabled moves Q100 to 950
        /// and shows 100%. Without that flag the display is held at 900. A count of 500 gives (500
        /// - 100) / 800 * 100 = 50.0%.
        /// </summary>
        public void UpdateCoulombCounter(ushort ChargeCount)
        {
            lock (new object())
            {
                try
                {
                    // The enable flags let a count past a mark become the new mark; without them
                    // the count shown is clamped to the mark.
                    if (Q100EnableCheckBox && ChargeCount >= ushort.Parse(Q100DecimalTextBox))
                    {
                        QDecimalTextBox = ChargeCount.ToString();
                        Q100DecimalTextBox = QDecimalTextBox;

                    }
                    else if (ChargeCount >= ushort.Parse(Q100DecimalTextBox))
                    {
                        QDecimalTextBox = Q100DecimalTextBox;
                    }
                    else if (Q0EnableCheckBox && ChargeCount <= ushort.Parse(Q0DecimalTextBox))
                    {
                        QDecimalTextBox = ChargeCount.ToString();
                        Q0DecimalTextBox = QDecimalTextBox;

                    }
                    else if (ChargeCount <= ushort.Parse(Q0DecimalTextBox))
                    {
                        QDecimalTextBox = Q0DecimalTextBox;
                    }
                    else
                    {
                        QDecimalTextBox = ChargeCount.ToString();
                    }
                    // Only the numerator is cast, yet the division is still done in double. So
                    // Q100 equal to Q0 gives infinity or NaN instead of throwing.
                    dashboardOBDEREN4015.CoulombDataFill = (double)(ushort.Parse(QDecimalTextBox) - ushort.Parse(Q0DecimalTextBox)) / (ushort.Parse(Q100DecimalTextBox) - ushort.Parse(Q0DecimalTextBox)) * 100;
                    // Must be set before the percent box is written and cleared after it;
                    // otherwise OnQPercentTextBoxChanged would recompute QDecimalTextBox from the
                    // rounded percent.
                    showingCount = true;
                    QPercentTextBox = (Math.Round(dashboardOBDEREN4015.CoulombDataFill, 1).ToString("F1"));
                    // Text longer than four characters, such as "100.0", is cut to its first three
                    // characters, giving "100"; "12.5" stays as it is.
                    if (QPercentTextBox.Length > 4)
                    {
                        QPercentTextBox = QPercentTextBox.Substring(0, 3);
                    }
                    showingCount = false;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.Print("Exception thrown in the 'UpdateCoulombCounter' method of D4015: " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Sets each limit's text before its checkbox, so the change handler finds a nonzero limit
        /// and keeps it. The checkboxes are only ever set to true here. The generated setter calls
        /// the handler only on a real change, and that handler writes the enable bit back.
        /// </summary>
        public void RecoverCoulombLimits()
        {
            try
            {   //Read Q100 limit
                LastQ100LimitValue = obderen4015.driverInstance.GetURegister(QCOUNT_HI_ALERT_LIMIT);
                Q100LimitDecimalTextBox = (LastQ100LimitValue).ToString();
                if ((obderen4015.driverInstance.GetURegister(EN_LIMIT_ALERTS) & (qcount_high_alert_mask)) != 0)
                {
                    Q100LimitEnableCheckBox = true;
                }
                LastQ0LimitValue = obderen4015.driverInstance.GetURegister(QCOUNT_LO_ALERT_LIMIT);
                Q0LimitDecimalTextBox = (LastQ0LimitValue).ToString();
                if ((obderen4015.driverInstance.GetURegister(EN_LIMIT_ALERTS) & qcount_low_alert_mask) != 0)
                {
                    Q0LimitEnableCheckBox = true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print("Exception thrown in the 'RecoverCoulombLimits' method of D4015: " + ex.Message);
            }
        }
        /// <summary>
        /// Sets ENQCount in CONFIG_BITS and keeps the other bits; for example 0x0010 becomes 0x0014
        /// and is written as "0014". StopCoulombCounter clears the same bit.
        /// </summary>
        public void StartCoulombCounter()
        {
            try
            {
                obderen4015.driverInstance.SetRegister(CONFIG_BITS, ((ushort)(obderen4015.driverInstance.GetURegister(CONFIG_BITS) | ENQCount)).ToString("X4"));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print("Exception thrown in the 'StartCoulombCounter' method of D4015: " + ex.Message);
            }
        }
        /// <summary>
        /// Turns a percent into a count between the marks. With Q0 = 100, Q100 = 900 and 25
        /// percent, 800 * 0.25 + 100 = 300. Percent text that won't parse leaves LastQPercent
        /// unchanged, but the count is still recomputed from it.
        /// </summary>
        private void Update_QPercentTextBox()
        {
            try
            {
                decimal DecimalValue;
                if (decimal.TryParse(QPercentTextBox, out DecimalValue) && DecimalValue != LastQPercent)
                {
                    LastQPercent = DecimalValue;
                }
                QDecimalTextBox = ((uint)
                ((uint.Parse(Q100DecimalTextBox) - uint.Parse(Q0DecimalTextBox)) * (LastQPercent / 100))
                    + uint.Parse(Q0DecimalTextBox)).ToString();
            }
            catch (System.FormatException)
            {
                // Only uint.Parse of the mark boxes can throw FormatException here; the percent
                // box is then refilled with the last good percent.
                QPercentTextBox = Math.Round(LastQPercent, 1).ToString();
            }
            catch (Exception)
            {
                System.Diagnostics.Debug.Print("Exception thrown in the 'Update_QPercentTextBox' method of D4015.");
            }
        }
        public void StopCoulombCounter()
        {
            try
            {
                obderen4015.driverInstance.SetRegister(CONFIG_BITS, ((ushort)(obderen4015.driverInstance.GetURegister(CONFIG_BITS) & ~ENQCount)).ToString("X4"));

            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print("Exception thrown in the 'StopCoulombCounter' method of D4015: " + ex.Message);
            }
        }

        public void ResetCoulombCounter()
        {
            try
            {
                // The display is set to the empty mark first, and that count is written to the
                // count register (as hex text, like every SetRegister call).
                QDecimalTextBox = Q0DecimalTextBox;
                // If the Q0 text won't parse, the display has already changed but no register is
                // written.
                obderen4015.driverInstance.SetRegister(QCOUNT, ushort.Parse(QDecimalTextBox).ToString("X4"));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print("Exception thrown in the 'ResetCoulombCounter' method of D4015: " + ex.Message);
            }
        }
        #endregion
        #region Event functions
        partial void OnQPercentTextBoxChanged(string oldValue, string newValue)
        {
            if (!showingCount)
                Update_QPercentTextBox();
        }

        /// <summary>
        /// A limit that is empty or zero is first filled from Q100. Only the text changes here;
        /// just the enable bit is written.
        /// </summary>
        partial void OnQ100LimitEnableCheckBoxChanged(bool oldValue, bool newValue)
        {
            try
            {
                if (string.IsNullOrEmpty(Q100LimitDecimalTextBox) || uint.Parse(Q100LimitDecimalTextBox) == 0)
                {
                    Q100LimitDecimalTextBox = Q100DecimalTextBox;
                }
                if (Q100LimitEnableCheckBox)
                {
                    // Read-modify-write on the alert enable register, so the low-limit bit keeps
                    // its value.
                    obderen4015.driverInstance.SetRegister(EN_LIMIT_ALERTS, ((ushort)(obderen4015.driverInstance.GetURegister(EN_LIMIT_ALERTS) | qcount_high_alert_mask)).ToString("X4"));
                }
                else
                {
                    obderen4015.driverInstance.SetRegister(EN_LIMIT_ALERTS, ((ushort)(obderen4015.driverInstance.GetURegister(EN_LIMIT_ALERTS) & ~qcount_high_alert_mask)).ToString("X4"));
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print("Exception thrown in the 'Q100LimitEnableCheckBox_CheckedChanged' method of D4015: " + ex.Message);
            }
        }
        /// <summary>
        /// Works like the high-limit handler, but on the low alert bit 0x2000 and with a limit that
        /// defaults below the empty mark.
        /// </summary>
        partial void OnQ0LimitEnableCheckBoxChanged(bool oldValue, bool newValue)
        {
            try
            {
                if (string.IsNullOrEmpty(Q0LimitDecimalTextBox) || ushort.Parse(Q0LimitDecimalTextBox) == 0)
                {
                    // An empty or zero low limit defaults to one below the empty mark, but not
                    // below 0. For example, Q0 = 1000 gives 999 and Q0 = 0 gives 0.
                    Q0LimitDecimalTextBox = Math.Max(ushort.Parse(Q0DecimalTextBox) - 1, 0).ToString();
                }
                if (Q0LimitEnableCheckBox)
                {
                    obderen4015.driverInstance.SetRegister(EN_LIMIT_ALERTS, ((ushort)(obderen4015.driverInstance.GetURegister(EN_LIMIT_ALERTS) | qcount_low_alert_mask)).ToString("X4"));
                }
                else
                {
                    obderen4015.driverInstance.SetRegister(EN_LIMIT_ALERTS, ((ushort)(obderen4015.driverInstance.GetURegister(EN_LIMIT_ALERTS) & ~qcount_low_alert_mask)).ToString("X4"));
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print("Exception thrown in the 'Q0LimitEnableCheckBox_CheckedChanged' method of D4015: " + ex.Message);
            }
        }
        #endregion

    }
}
