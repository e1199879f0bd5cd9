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
        /// Each editable component value is kept as text and written into column
        /// Conversions.ToInteger(Name) of Board_wiz, so Name must hold an integer string or every
        /// change handler throws.
        /// </summary>
        [ObservableProperty]
        private string c2Input = "132e-6";
        partial void OnC2InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[18, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            // Nominal values are recalculated after every single field change, so Board_wiz must
            // already hold the new value before Cal_Nom runs.
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Row 16 of Board_wiz; the L2 pair is stored with ESR in row 16 and inductance in row 17,
        /// the reverse of the row order used for C1 and C2.
        /// </summary>
        [ObservableProperty]
        private string l2ESRnput = "0.03";
        partial void OnL2ESRnputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[16, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private string l2Input = "940e-9";
        partial void OnL2InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[17, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private string c1ESRInput = "955.5e-3";
        partial void OnC1ESRInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[15, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private string c1Input = "133e-6";
        partial void OnC1InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[14, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Row 12 holds L1 ESR and row 13 holds L1 inductance, again ESR before the value.
        /// </summary>
        [ObservableProperty]
        private string l1ESRInput = "0.03";
        partial void OnL1ESRInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[12, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private string l1Input = "802e-9";
        partial void OnL1InputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[13, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private string n1input = "2";
        /// <summary>
        /// Changing a turns count first rescales VIN and only then recalculates, so Cal_Nom sees
        /// the rescaled input.
        /// </summary>
        partial void OnN1inputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[1, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            // Cal_Nom runs twice in a row here; removing the second call may change results if the
            // recalculation depends on values from its own previous pass.
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private string n2input = "1";
        partial void OnN2inputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[2, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            VIN_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private string loadCurrentInput = "15";
        /// <summary>
        /// IOUT_Scale runs before the two Cal_Nom calls, the same order as the turns handlers.
        /// </summary>
        partial void OnLoadCurrentInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[4, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            IOUT_Scale();
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private string nrmlModeInput = "15";
        partial void OnNrmlModeInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[20, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private string lightLoadInput = "1.5";
        partial void OnLightLoadInputChanged(string oldValue, string newValue)
        {
            md_Declarations.Board_wiz[21, Conversions.ToInteger(Name)] = Convert.ToDouble(newValue);
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        /// <summary>
        /// Cmb1 to Cmb6 mirror the switch and rectifier selections into Board_wiz rows 32 to 37 and
        /// trigger a recalculation; the Cmbx_ handlers set them, which is how a switch change
        /// reaches Cal_Nom.
        /// </summary>
        [ObservableProperty]
        private int cmb1 = 0;
        partial void OnCmb1Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[32, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private int cmb2 = 0;
        partial void OnCmb2Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[33, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private int cmb3 = 0;
        partial void OnCmb3Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[34, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private int cmb4 = 0;
        partial void OnCmb4Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[35, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private int cmb5 = 0;
        partial void OnCmb5Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[36, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private int cmb6 = 0;
        partial void OnCmb6Changed(int oldValue, int newValue)
        {
            md_Declarations.Board_wiz[37, Conversions.ToInteger(Name)] = newValue;
            md_Conversion.Cal_Nom(Conversions.ToInteger(Name));
        }

        [ObservableProperty]
        private int cmbx_SW0 = 0;
        /// <summary>
        /// Setting Cmb1 first writes row 32 and recalculates; the same row is written again at the
        /// end of this handler with the same value.
        /// </summary>
        partial void OnCmbx_SW0Changed(int oldValue, int newValue)
        {
            Cmb1 = Cmbx_SW0;
            // Non-short-circuit & evaluates every comparison. With topology 0 the alert clears
            // only when SW0 differs from SW1 and SW2 and SW3 differs from SW1 and SW2. For
            // example, SW0=1, SW1=2, SW2=3, SW3=1 clears it, because SW0 and SW3 may match.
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
            // For any non-zero topology only SW0 and SW2 must differ, so this overrides the alert
            // that the stricter topology-0 test above raised.
            if (Cmbx_SW0 != Cmbx_SW2 & Cmbx_Topology != 0 && Panel3Alert == true) Panel3Alert = false;
            md_Declarations.Board_wiz[32, Conversions.ToInteger(Name)] = newValue;
        }
        
        [ObservableProperty]
        private int cmbx_SW1 = 0;
        partial void OnCmbx_SW1Changed(int oldValue, int newValue)
        {
            Cmb2 = Cmbx_SW1;
            // Same conflict rule as the SW0 handler; the four handlers must keep identical
            // conditions or the alert would depend on which box was changed last.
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

        [ObservableProperty]
        private int cmbx_SW2 = 0;
        partial void OnCmbx_SW2Changed(int oldValue, int newValue)
        {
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
        
        [ObservableProperty]
        private int cmbx_SW3 = 0;
        partial void OnCmbx_SW3Changed(int oldValue, int newValue)
        {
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

        [ObservableProperty]
        private int cmbx_SR0 = 0;
        /// <summary>
        /// The rectifier alert is raised exactly when both rectifier selections are equal,
        /// including the initial state where both are 0.
        /// </summary>
        partial void OnCmbx_SR0Changed(int oldValue, int newValue)
        {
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
            // Rectifier selections are written to Board as well as Board_wiz, unlike the switch
            // selections, which only go to Board_wiz.
            md_Declarations.Board[36, Conversions.ToInteger(Name)] = newValue;
        }

        [ObservableProperty]
        private int cmbx_SR1 = 0;
        partial void OnCmbx_SR1Changed(int oldValue, int newValue)
        {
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

        /// <summary>
        /// Recreates all five panel variants, then resets the switch boxes only on the one that
        /// matches Cmbx_PF. Values other than 0, 1, 2, 8 and 9 reset nothing.
        /// </summary>
        void ToPanel3()
        {
            // The alert is cleared before the panels are rebuilt; resetting the combo boxes
            // afterwards can fire their own change handlers.
            Panel3Alert = false;
            Convertor.Panel3 = new Power_EvalXpress.Panel3();
            Convertor.Panel3_On = new Power_EvalXpress.Panel3_On();
            Convertor.Panel3Partial = new Power_EvalXpress.Panel3_Partial();
            Divider.Panel3 = new Divider.Panel3();
            DividerPartial.Panel3Partial = new DividerPartial.Panel3Partial();


            // Cmbx_PF 0, 2 and 1 select the full, On and Partial converter panels, each with four
            // switch boxes. 8 and 9 select the divider panels, which have only three.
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
        [RelayCommand]
        public void TopologyClick()
        {
            // All the click commands in this region do the same thing: they clear the alert and
            // show panel 3 in a freshly created control.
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
            // Closing the topology view clears the alert, resets the switch boxes through
            // ToPanel3, and then hides ResCap.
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

        [RelayCommand]
        public void AllButton()
        {
            // Resets the four switch boxes to index 0, which makes them all equal, so the alert is
            // raised on purpose at the end to match.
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
            // PWM auto-setup is refused while a switch conflict is flagged.
            if (Panel3Alert == true)
            {
                return;
            }

            closepopupberforAction();
            // model_wizard blocks reopening; it is set here and never cleared in this class, so a
            // second call returns without doing anything.
            if (model_wizard)
            {
                return;
            }
            model_wizard = true;
            AutoSetPWM = true;
            ModelWizard = false;
            AutoStartEnabled = true;
            UControl = new AutoSetPWMConfig();
        }

        [RelayCommand]
        public void AutoSetThreButton()
        {
            // Threshold auto-setup uses the same conflict and wizard guards as PWM auto-setup, and
            // model_wizard is shared between them. Opening one therefore blocks the other.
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
            AutoSetThre = true;
            ModelWizard = false;
            AutoStartEnabled = true;/////"Auto start" enable
            UControl = new AutoSetThreConfig();
        }
        #endregion
    }
}
