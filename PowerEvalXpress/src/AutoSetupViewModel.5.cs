/*
 * Declares the bindable state of AutoSetupViewModel: text inputs, boolean flags and integer
 * selections. The CommunityToolkit.Mvvm source generator turns each attributed field into a public
 * property whose setter raises PropertyChanged only when the new value differs from the old one.
 */
using Avalonia.Controls;
using System.IO.Ports;
using System.Windows;
using Power_EvalXpress.Models;
using MsBox.Avalonia.Dto;
using MsBox.Avalonia.Models;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using Power_EvalXpress.Views.MainWindow;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using Power_EvalXpress.Views.DeviceSpecificGui;
using System.Windows.Media.Animation;
using CalcBinding;
using Avalonia.Layout;

namespace Power_EvalXpress
{
    public partial class AutoSetupViewModel : BaseViewModel
    {
        /// <summary>
        /// The generator names each property by dropping a leading underscore and upper-casing the
        /// first letter, so r2Input becomes R2Input and _r4Input becomes R4Input. Bindings must use
        /// these generated names.
        /// </summary>
        [ObservableProperty]
        string r2Input;
        [ObservableProperty]
        string _r4Input;
        [ObservableProperty]
        string _c4Input;
        [ObservableProperty]
        string _r3Input;
        [ObservableProperty]
        string _c3Input;
        [ObservableProperty]
        string _c6Input;
        [ObservableProperty]
        string _c5Input;
        [ObservableProperty]
        string _senseRes;
        [ObservableProperty]
        string _C2ESRInput;
        [ObservableProperty]
        string _c2Input;
        /// <summary>
        /// The property keeps the spelling as it stands: _l2ESRnput generates L2ESRnput.
        /// </summary>
        [ObservableProperty]
        string _l2ESRnput;
        [ObservableProperty]
        string _l2Input;
        [ObservableProperty]
        string _c1ESRInput;
        [ObservableProperty]
        string _c1Input;
        [ObservableProperty]
        string _l1ESRInput;
        [ObservableProperty]
        string _l1Input;
        [ObservableProperty]
        string _n1input;
        [ObservableProperty]
        string _n2input;
        [ObservableProperty]
        string _loadCurrentInput;
        [ObservableProperty]
        string _nrmlModeInput;
        [ObservableProperty]
        string _lightLoadInput;

        /// <summary>
        /// This field has no underscore, so the generated property is IsCmb6.
        /// </summary>
        [ObservableProperty]
        bool isCmb6;
      

        [ObservableProperty]
        bool _isCmb4;

        [ObservableProperty]
        bool _isCmb1;

        [ObservableProperty]
        bool _isCmb2;

        [ObservableProperty]
        bool _isCmb3;

        [ObservableProperty]
        bool _isCmb5;

        [ObservableProperty]
        bool _isHighSide;

        [ObservableProperty]
        bool _isAdditionalVisible;

        /// <summary>
        /// Writing these public fields directly skips the generated setter, so no change
        /// notification fires and bound views keep stale values. Assign SecondPanel, ThirdPanel or
        /// FourthPanel instead.
        /// </summary>
        [ObservableProperty]
        public bool _secondPanel;
        [ObservableProperty]
        public bool _thirdPanel;
        [ObservableProperty]
        public bool _fourthPanel;

        /// <summary>
        /// Generates Cmb1, which reads 0 until it is set.
        /// </summary>
        [ObservableProperty]
        public int _cmb1;
        [ObservableProperty]
        public int _cmb2;
        [ObservableProperty]
        public int _cmb3;
    }
}
