/*
 * A partial view model that holds the bindable input text and selection indexes for a power-stage
 * setup screen, and routes the toolbar and headline buttons. Most relay commands either call
 * Openpage, or clear Panel3Alert, set the shared Panel to 3 and swap UControl for a new
 * Panel3Control. ToPanel3 rebuilds the panel objects reached through Convertor, Divider and
 * DividerPartial, then resets the switch selectors on the one chosen by Cmbx_PF. AllButton raises
 * Panel3Alert, which blocks both auto-set buttons until a later handler clears it. Those buttons
 * also check model_wizard, so a second wizard cannot open over the first.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Avalonia;
using Avalonia.Controls;
using Power_EvalXpress.Views;

namespace Power_EvalXpress
{
    public partial class AutoSetupViewModel : BaseViewModel
    {
        #region Property

        /// <summary>
        /// Values are kept as text and written in exponent notation, such as 132e-6. The generated
        /// properties (C2Input and so on) raise change notifications when set.
        /// </summary>
        [ObservableProperty]
        private string c2Input = "132e-6";

        [ObservableProperty]
        private string l2ESRnput = "0.03";

        [ObservableProperty]
        private string l2Input = "940e-9";

        [ObservableProperty]
        private string c1ESRInput = "955.5e-3";

        [ObservableProperty]
        private string c1Input = "133e-6";

        [ObservableProperty]
        private string l1ESRInput = "0.03";

        [ObservableProperty]
        private string l1Input = "802e-9";

        [ObservableProperty]
        private string n1input = "2";

        [ObservableProperty]
        private string n2input = "1";

        [ObservableProperty]
        private string loadCurrentInput = "15";

        [ObservableProperty]
        private string nrmlModeInput = "15";

        [ObservableProperty]
        private string lightLoadInput = "1.5";

        /// <summary>
        /// Each int starts at 0 and is exposed through a generated property, such as Cmb1 or
        /// Cmbx_SW0, that raises change notifications.
        /// </summary>
        [ObservableProperty]
        private int cmb1 = 0;

        [ObservableProperty]
        private int cmb2 = 0;

        [ObservableProperty]
        private int cmb3 = 0;

        [ObservableProperty]
        private int cmb4 = 0;

        [ObservableProperty]
        private int cmb5 = 0;

        [ObservableProperty]
        private int cmb6 = 0;

        [ObservableProperty]
        private int cmbx_SW0 = 0;
        
        [ObservableProperty]
        private int cmbx_SW1 = 0;

        [ObservableProperty]
        private int cmbx_SW2 = 0;
        
        [ObservableProperty]
        private int cmbx_SW3 = 0;
            
        [ObservableProperty]
        private int cmbx_SR0 = 0;

        [ObservableProperty]
        private int cmbx_SR1 = 0;
        #endregion

        #region Start All Commond


        /// <summary>
        /// AutoSetupCommond
        /// </summary>
        [RelayCommand]
        public void SoftStart()
        {
        }

        [RelayCommand]
        public void FaultResponse()
        {
        }

        [RelayCommand]
        public void SoftStop()
        {
        }

        [RelayCommand]
        void CtrlAdditional()
        {
            // Openpage is called without an argument, so this call passes no information about
            // which button fired it.
            Openpage();
        }

        [RelayCommand]
        public void CommandMasking()
        {

        }

        [RelayCommand]
        void IShare()
        {
            Openpage();
        }

        [RelayCommand]
        void Temp()
        {
            Openpage();
        }
        [RelayCommand]
        void SMBAlert()
        {
            Openpage();
        }
        [RelayCommand]
        void PGOOD()
        {
            Openpage();
        }
        [RelayCommand]
        void Pout()
        {
            Openpage();
        }
        [RelayCommand]
        void INNOUT()
        {
            Openpage();
        }
        [RelayCommand]
        void Vout()
        {
            Openpage();
        }
        [RelayCommand]
        public void GPIO()
        {
        }
        [RelayCommand]
        public void VIIN()
        {
        }
        [RelayCommand]
        public void PWMAndSR()
        {
            
        }
        [RelayCommand]
        void Test()
        {
            Openpage();
        }
        [RelayCommand]
        public void IOUT()
        {

        }
        [RelayCommand]
        void AdditionalClicked()
        {
            Openpage();
        }
        [RelayCommand]
        public void TrimSetting()
        { 
        }
        #endregion

        #region Panel 3 Commond

        void ToPanel3()
        {
            // Clearing the alert first re-enables the auto-set buttons, which return early while
            // it is true.
            Panel3Alert = false;
            // New instances replace any earlier ones, so selections made on the previous panels
            // are discarded.
            Convertor.Panel3 = new Power_EvalXpress.Panel3();
            Convertor.Panel3_On = new Power_EvalXpress.Panel3_On();
            Convertor.Panel3Partial = new Power_EvalXpress.Panel3_Partial();
            Divider.Panel3 = new Divider.Panel3();
            DividerPartial.Panel3Partial = new DividerPartial.Panel3Partial();


            // Cmbx_PF picks which of the new panels has its switch selectors reset: 0, 2 and 1 map
            // to the three converter panels, and 8 and 9 map to the two divider panels. Any other
            // value leaves every new panel as constructed.
            if (Cmbx_PF == 0)
            {
                Convertor.Panel3.Cmbx_SW0.SelectedIndex = 0;
                Convertor.Panel3.Cmbx_SW1.SelectedIndex = 0;
                Convertor.Panel3.Cmbx_SW2.SelectedIndex = 0;
                Convertor.Panel3.Cmbx_SW3.SelectedIndex = 0;
            }
            else if (Cmbx_PF == 2)
            {
                Convertor.Panel3_On.Cmbx_SW0.SelectedIndex = 0;
                Convertor.Panel3_On.Cmbx_SW1.SelectedIndex = 0;
                Convertor.Panel3_On.Cmbx_SW2.SelectedIndex = 0;
                Convertor.Panel3_On.Cmbx_SW3.SelectedIndex = 0;
            }
            else if (Cmbx_PF == 1)
            {
                Convertor.Panel3Partial.Cmbx_SW0.SelectedIndex = 0;
                Convertor.Panel3Partial.Cmbx_SW1.SelectedIndex = 0;
                Convertor.Panel3Partial.Cmbx_SW2.SelectedIndex = 0;
                Convertor.Panel3Partial.Cmbx_SW3.SelectedIndex = 0;
            }
            else if (Cmbx_PF == 8)
            {
                // The divider panels expose three switch selectors, SW1Cmb to SW3Cmb, where the
                // converter panels have four.
                Divider.Panel3.SW1Cmb.SelectedIndex = 0;
                Divider.Panel3.SW2Cmb.SelectedIndex = 0;
                Divider.Panel3.SW3Cmb.SelectedIndex = 0;
            }
            else if (Cmbx_PF == 9)
            {
                DividerPartial.Panel3Partial.SW1Cmb.SelectedIndex = 0;
                DividerPartial.Panel3Partial.SW2Cmb.SelectedIndex = 0;
                DividerPartial.Panel3Partial.SW3Cmb.SelectedIndex = 0;
            }
        }
        #endregion

        #region PWM and Sr Command
        /// <summary>
        /// This handler and the other click handlers below repeat the same three steps. Because
        /// each call constructs a new Panel3Control, view state held by the previous control is not
        /// carried over.
        /// </summary>
        [RelayCommand]
        public void TopologyClick()
        {
            Panel3Alert = false;
            Panel = 3;
            UControl = new Panel3Control();
        }

        [RelayCommand]
        public void ResCapClick()
        {
            Panel3Alert = false;
            Panel = 3;
            UControl = new Panel3Control();
        }

        [RelayCommand]
        public void TopoClose()
        {
            // Topology is cleared before the rebuild and ResCap after it. ToPanel3 itself also
            // clears Panel3Alert.
            Topology = false;
            Panel3Alert = false;
            ToPanel3();
            ResCap = false;
        }

        [RelayCommand]
        public void HalfWaveRectifier1Click()
        {
            Panel3Alert = false;
            Panel = 3;
            UControl = new Panel3Control();
        }

        [RelayCommand]
        public void RR1Click()
        {
            Panel3Alert = false;
            Panel = 3;
            UControl = new Panel3Control();
        }

        [RelayCommand]
        public void RR2Click()
        {
            Panel3Alert = false;
            Panel = 3;
            UControl = new Panel3Control();
        }
        [RelayCommand]
        public void LoadCurrentClick()
        {
            Panel3Alert = false;
            Panel = 3;
            UControl = new Panel3Control();
        }

        [RelayCommand]
        public void RRCClick()
        {
            Panel3Alert = false;
            Panel = 3;
            UControl = new Panel3Control();
        }

        [RelayCommand]
        public void SenseResClick()
        {
            Panel3Alert = false;
            Panel = 3;
            UControl = new Panel3Control();
        }
        [RelayCommand]
        public void TransformerClick()
        {
            Panel3Alert = false;
            Panel = 3;
            UControl = new Panel3Control();
        }
        #endregion

        #region "Headline button"

        /// <summary>
        /// The selectors are reset on this class's own Panel3 member, not on Convertor.Panel3.
        /// Panel3Alert is set last, after the view swap, so the auto-set buttons stay blocked until
        /// a handler such as TopologyClick or TopoClose clears it.
        /// </summary>
        [RelayCommand]
        public void AllButton()
        {
            Panel3.Cmbx_SW0.SelectedIndex = 0;
            Panel3.Cmbx_SW1.SelectedIndex = 0;
            Panel3.Cmbx_SW2.SelectedIndex = 0;
            Panel3.Cmbx_SW3.SelectedIndex = 0;
            Panel = 3;
            UControl = new Panel3Control();
            Panel3Alert = true;
        }

        [RelayCommand]
        public void AutoSetPWMButton()
        {
            // While AllButton's alert is active, the press is ignored entirely and no popup is
            // closed.
            if (Panel3Alert == true)
            {
                return;
            }

            // Popups are closed before the wizard check, so a press made while a wizard is already
            // open still closes them and does nothing else.
            closepopupberforAction();
            if (model_wizard)
            {
                return;
            }
            // Setting the flag before the view swap makes any later press return at the check
            // above.
            model_wizard = true;
            AutoSetPWM = true;
            ModelWizard = false;
            // Both AutoSetPWM and AutoStartEnabled are turned on together with the new
            // configuration view.
            AutoStartEnabled = true;
            UControl = new AutoSetPWMConfig();
        }

        [RelayCommand]
        public void AutoSetThreButton()
        {
            if (Panel3Alert == true)
            {
                return;
            }

            closepopupberforAction();
            if (model_wizard)
            {
                return;
            }
            model_wizard = true;
            // AutoSetThre, rather than AutoSetPWM, records which of the two wizards is open. The
            // remaining steps match AutoSetPWMButton.
            AutoSetThre = true;
            ModelWizard = false;
            AutoStartEnabled = true;/////"Auto start" enable
            UControl = new AutoSetThreConfig();
        }
        #endregion
    }
}
