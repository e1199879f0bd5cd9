/*
 * Second page of a coulomb counter setup wizard. It takes battery capacity and state-of-charge
 * text, turns them into a prescale value and a charge code, and writes these with fixed Q0/Q100
 * limits into the coulomb counter view model taken from the main window. It then starts the
 * counter, updates the dashboard and selects the coulomb counter feature. Going back opens the
 * first page, and cancelling turns the dashboard switch off.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using System;

namespace Power_EvalXpress
{
    public partial class Qwizard2 : Window
    {
        public Qwizard2()
        {
            InitializeComponent();
            // Field initializers run before this body, so mainWindow is already set here.
            dashboardOBDEREN4015 = (mainWindow.dashboardOBDEREN4015.DataContext as OBDEREN4015.DashboardOBDEREN4015ViewModel);
            if (mainWindow.coulombCounterOBDEREN4015 != null)
            {
                coulombCounterOBDEREN4015 = (mainWindow.coulombCounterOBDEREN4015.DataContext as OBDEREN4015.CoulombCounterOBDEREN4015ViewModel);
            }
        }
        /// <summary>
        /// 2^14 = 16384 is the count that stands for 0% charge.
        /// </summary>
        private int Q0CountInit = Convert.ToInt32(Math.Pow(2, 14));
        /// <summary>
        /// 2^15 = 32768 is the span of counts from 0% to 100%, so full charge sits at 16384 + 32768
        /// = 49152.
        /// </summary>
        private int Q100CountInit = Convert.ToInt32(Math.Pow(2, 15));
        private double Rich = 0.004;
        private MainWindowViewModel mainWindow = DataContextLocator.windows[0] as MainWindowViewModel;
        private OBDEREN4015.CoulombCounterOBDEREN4015ViewModel? coulombCounterOBDEREN4015 = null;
        private OBDEREN4015.DashboardOBDEREN4015ViewModel? dashboardOBDEREN4015 = null;

        private void FinishButton_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Any exception, such as empty or non-numeric text or a ushort overflow, skips the
            // remaining steps, keeps the window open and only prints a debug message. Steps
            // already done are not undone.
            try
            {
                // Capacity in mAh becomes ampere-seconds; for example, 1000 mAh gives 1000 / 1000
                // * 3600 = 3600.
                double mAhr = Convert.ToDouble(BatterymAHrTextBox.Text) / 1000 * 3600;
                // For 3600: 3600 * 8333.33 * (0.004 / 32768) ≈ 3.66, and Convert.ToUInt16 rounds
                // this to 4.
                ushort QPrescaleInit = Convert.ToUInt16(mAhr * 8333.3333333333339 * (Rich / Q100CountInit));
                // The percentage is placed linearly between the limits, so 50% gives 0.5 * 32768 +
                // 16384 = 32768.
                ushort SoCCode = Convert.ToUInt16(Convert.ToDecimal(BatterySoCTextBox.Text) / 100 * Q100CountInit + Q0CountInit);

                // write values into coulomb counters
                if (coulombCounterOBDEREN4015 != null)
                {
                    coulombCounterOBDEREN4015.LastPrescaleValue = QPrescaleInit;
                    coulombCounterOBDEREN4015.QPrescaleDecimalTextBox = QPrescaleInit.ToString();
                    coulombCounterOBDEREN4015.Update_QPrescaleDecimalTextBox();
                    coulombCounterOBDEREN4015.LastQ0Value = Convert.ToUInt16(Q0CountInit);
                    coulombCounterOBDEREN4015.Q0DecimalTextBox = Q0CountInit.ToString();
                    // The upper limit is the sum of both counts, 49152.
                    coulombCounterOBDEREN4015.LastQ100Value = Convert.ToUInt16(Q0CountInit + Q100CountInit);
                    coulombCounterOBDEREN4015.Q100DecimalTextBox = (Q0CountInit + Q100CountInit).ToString();
                    coulombCounterOBDEREN4015.UpdateCoulombCounter(SoCCode);

                    // update donut
                    if ((Convert.ToDouble(BatterySoCTextBox.Text) >= 0) && Convert.ToDouble(BatterySoCTextBox.Text) <= 100)
                    {
                        dashboardOBDEREN4015.CoulombDataFill = Convert.ToDouble(BatterySoCTextBox.Text);
                        dashboardOBDEREN4015.CoulombData = BatterySoCTextBox.Text;
                    }
                    coulombCounterOBDEREN4015.QPercentTextBox = Math.Round(Convert.ToDouble(BatterySoCTextBox.Text), 1).ToString("F1");
                    // "100.0" has five characters and is cut to "100".
                    if (coulombCounterOBDEREN4015.QPercentTextBox.Length > 4)
                    {
                        coulombCounterOBDEREN4015.QPercentTextBox = coulombCounterOBDEREN4015.QPercentTextBox.Substring(0, 3);
                    }
                    // Dynamic adjust capacity calibration
                    coulombCounterOBDEREN4015.Q100EnableCheckBox = Convert.ToBoolean(DynamicallyAdjustCheckBox.IsChecked);
                    // Both limit checkboxes and the stored previous state follow the single wizard
                    // checkbox.
                    coulombCounterOBDEREN4015.Q0EnableCheckBox = Convert.ToBoolean(DynamicallyAdjustCheckBox.IsChecked);
                    coulombCounterOBDEREN4015.OldDynamicallyAdjustcheckbox = Convert.ToBoolean(DynamicallyAdjustCheckBox.IsChecked);
                    coulombCounterOBDEREN4015.RecoverCoulombLimits();

                    coulombCounterOBDEREN4015.StartCoulombCounter();
                    dashboardOBDEREN4015.CoulombCounterInitialized = true;
                    dashboardOBDEREN4015.IsUILoaded = false;
                    dashboardOBDEREN4015.QOnOffswitch = true;
                    dashboardOBDEREN4015.IsUILoaded = true;
                    mainWindow.ProductInstance.Feature = FeatureList.OBDEREN4015CoulombCounter;
                    mainWindow.ProductInstance.Features[0].Selected = false; // Dashbaord
                    mainWindow.ProductInstance.Features[2].Selected = true; // OBDEREN4015 coulomb counter

                }
                else
                {
                    System.Diagnostics.Debug.Print("coulombCounterOBDEREN4015 is null");
                }
                Close();
            }
            catch (Exception) { System.Diagnostics.Debug.Print("Exception thrown in the 'Wizard1_FinishButtonClick' method of the QWizardHolder class."); }
        }


        private void PrevButton_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Reopens the first wizard page centered at 600x400 before this page closes.
            var window = new Qwizard();
            window.Title = "Coulomb counter set up wizard for demo board DC2039A";
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.Width = 600;
            window.Height = 400;
            window.Show();
            Close();
        }

        private void CancelButton_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // The switch is turned off while IsUILoaded is false, and the flag is set back to true
            // afterwards. The coulomb counter itself is not changed.
            dashboardOBDEREN4015.IsUILoaded = false;
            dashboardOBDEREN4015.QOnOffswitch = false;
            dashboardOBDEREN4015.IsUILoaded = true;
            // Close the wizard without saving.
            Close();
        }
    }
}
