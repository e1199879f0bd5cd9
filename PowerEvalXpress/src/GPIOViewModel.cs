using System.Collections.ObjectModel;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic.CompilerServices;

namespace Power_EvalXpress.MonitoringAndLogging
{
    /// <summary>
    /// One entry of the logic-matrix popup: the function number it writes and its text.
    /// </summary>
    public class LogicGateMatrixItem
    {
        public string BoxDetailsNo { get; set; }
        public string Gpio1Lbl { get; set; }
    }

    /// <summary>
    /// The GPIO page: each GPIO's direction and polarity (GPIO_IO_Pol) and its function (GPIO n Func).
    /// An input (GPIO_IO 1) is drawn on the left, an output on the right with the logic block that
    /// drives it.
    /// Function numbers as this page uses them: 0..13 are logic-block functions; GPIO3 and GPIO4 may
    /// also carry a PWM signal: 14 its own pair (GPIO3 OUTC/SR1, GPIO4 OUTD/SR2), 15 any of
    /// OUTC/OUTD/SR1/SR2, which only one of the two can carry, with the other on its logic block.
    /// </summary>
    public partial class GPIOViewModel : BaseViewModel
    {
        private const int OwnPwm = 14;
        private const int AnyPwm = 15;
        private const string Images = "/Resources/ImagesAdp1055/SVGImages/";

        private RootViewModelADP1055 root;
        private string Name = "0";
        // The GPIO (0..3) the logic-matrix popup was opened for, and the one (2, 3) of the single box.
        private int logicGpio;
        private int singleGpio;

        [ObservableProperty] public bool _isGPIO1Enb = true;
        [ObservableProperty] public bool _isGPIO1Left;
        [ObservableProperty] public bool _isGPIO2Left;
        [ObservableProperty] public bool _isGPIO3Left;
        [ObservableProperty] public bool _isGPIO4Left;
        [ObservableProperty] public bool _isgpio3LogicBtnVis;
        [ObservableProperty] public bool _isgpio4LogicBtnVis;
        [ObservableProperty] public bool _isSingleBoxVis;
        [ObservableProperty] public bool _isMatrixBoxOpen;
        [ObservableProperty] public bool _isLogicPopUpVis;
        [ObservableProperty] public string _gpio1Lbl = "GPIO1";
        [ObservableProperty] public string _cS1ModeLbl = "";
        [ObservableProperty] public string _singleMatrixLbl;
        [ObservableProperty] public IBrush _gpio1CanvaColor = Brushes.Transparent;
        [ObservableProperty] public IBrush _singleBoxColor;
        [ObservableProperty] public Geometry _gpio1SwPath;
        [ObservableProperty] public Geometry _gpio2SwPath;
        [ObservableProperty] public Geometry _gpio3SwPath;
        [ObservableProperty] public Geometry _gpio4SwPath;
        [ObservableProperty] public string _loadCurrGate1 = Images + "single1.svg";
        [ObservableProperty] public string _loadCurrGate2 = Images + "single1.svg";
        [ObservableProperty] public string _loadCurrGate3 = Images + "single1.svg";
        [ObservableProperty] public string _loadCurrGate4 = Images + "single1.svg";
        [ObservableProperty] public string _gpio3Img;
        [ObservableProperty] public string _gpio4Img;
        [ObservableProperty] public string _single2nd;
        [ObservableProperty] public string _outCDSR12 = Images + "outcdsr12.svg";
        [ObservableProperty] public string _outCSR1 = Images + "outcsr1.svg";
        [ObservableProperty] public string _outDSR2 = Images + "outdsr2.svg";
        [ObservableProperty] public ObservableCollection<LogicGateMatrixItem> _logicGateMatrixData = new ObservableCollection<LogicGateMatrixItem>();

        public GPIOViewModel(RootViewModelADP1055 adp1055)
        {
            root = adp1055;
            md_Declarations.isTabLoaded = false;
            for (int n = 1; n <= 4; n++)
            {
                md_Conversion.Get_Val("GPIO " + n + " Func", Conversions.ToInteger(Name));
            }
            md_Conversion.Get_Val("GPIO_IO_Pol", Conversions.ToInteger(Name));
            ShowGpios();
            md_Declarations.isTabLoaded = true;
        }

        private int Func(int gpio) => md_Declarations.GPIO_Func[gpio, Conversions.ToInteger(Name)];

        /// <summary>
        /// Shows the four GPIOs as md_Declarations holds them.
        /// </summary>
        private void ShowGpios()
        {
            int id = Conversions.ToInteger(Name);
            IsGPIO1Left = md_Declarations.GPIO_IO[0, id] == 1;
            IsGPIO2Left = md_Declarations.GPIO_IO[1, id] == 1;
            IsGPIO3Left = md_Declarations.GPIO_IO[2, id] == 1;
            IsGPIO4Left = md_Declarations.GPIO_IO[3, id] == 1;
            Gpio1SwPath = PolarityPath(md_Declarations.GPIO_Pol[0, id]);
            Gpio2SwPath = PolarityPath(md_Declarations.GPIO_Pol[1, id]);
            Gpio3SwPath = PolarityPath(md_Declarations.GPIO_Pol[2, id]);
            Gpio4SwPath = PolarityPath(md_Declarations.GPIO_Pol[3, id]);
            Isgpio3LogicBtnVis = Func(2) < OwnPwm;
            Isgpio4LogicBtnVis = Func(3) < OwnPwm;
            Gpio3Img = PinImage(2);
            Gpio4Img = PinImage(3);
        }

        // A buffer for the normal polarity, an inverter (with its bubble) for the inverted one.
        private static Geometry PolarityPath(int pol)
        {
            return Geometry.Parse(pol == 1 ? "M2,4 L14,10 L2,16 Z M14,10 A2.5,2.5 0 1 1 19,10 A2.5,2.5 0 1 1 14,10" : "M2,4 L18,10 L2,16 Z");
        }

        private string PinImage(int gpio)
        {
            if (Func(gpio) == AnyPwm)
            {
                return OutCDSR12;
            }
            if (Func(gpio) == OwnPwm)
            {
                return gpio == 2 ? OutCSR1 : OutDSR2;
            }
            return Images + "gpio1.svg";
        }

        // Sets a GPIO's function and writes it (queued until Apply while the page is shown).
        private void SetFunc(int gpio, int func)
        {
            md_Declarations.GPIO_Func[gpio, Conversions.ToInteger(Name)] = func;
            md_Conversion.Set_Val("GPIO " + (gpio + 1) + " Func", Conversions.ToInteger(Name));
        }

        private void SwitchDirection(int gpio)
        {
            int id = Conversions.ToInteger(Name);
            md_Declarations.GPIO_IO[gpio, id] = md_Declarations.GPIO_IO[gpio, id] == 1 ? 0 : 1;
            md_Conversion.Set_Val("GPIO_IO_Pol", id);
            ShowGpios();
        }

        private void SwitchPolarity(int gpio)
        {
            int id = Conversions.ToInteger(Name);
            md_Declarations.GPIO_Pol[gpio, id] = md_Declarations.GPIO_Pol[gpio, id] == 1 ? 0 : 1;
            md_Conversion.Set_Val("GPIO_IO_Pol", id);
            ShowGpios();
        }

        [RelayCommand] private void SwitchGpio1() => SwitchDirection(0);
        [RelayCommand] private void SwitchGpio2() => SwitchDirection(1);
        [RelayCommand] private void SwitchGpio3() => SwitchDirection(2);
        [RelayCommand] private void SwitchGpio4() => SwitchDirection(3);
        [RelayCommand] private void Gpio1SwClick() => SwitchPolarity(0);
        [RelayCommand] private void Gpio2SwClick() => SwitchPolarity(1);
        [RelayCommand] private void Gpio3SwClick() => SwitchPolarity(2);
        [RelayCommand] private void Gpio4SwClick() => SwitchPolarity(3);

        /// <summary>
        /// Opens the logic-matrix popup for "GPIO1".."GPIO4"; without a GPIO (its X button) closes it.
        /// </summary>
        [RelayCommand]
        private void OpenLogicMatric(string gpio)
        {
            if (string.IsNullOrEmpty(gpio))
            {
                IsLogicPopUpVis = false;
                return;
            }
            logicGpio = Conversions.ToInteger(gpio.Substring(4)) - 1;
            LogicGateMatrixData.Clear();
            for (int f = 0; f < OwnPwm; f++)
            {
                LogicGateMatrixData.Add(new LogicGateMatrixItem { BoxDetailsNo = f.ToString(), Gpio1Lbl = "Function " + f + (f == Func(logicGpio) ? " (set)" : "") });
            }
            IsLogicPopUpVis = true;
        }

        /// <summary>
        /// Opens the GPIO3/GPIO4 source box ("GPIO3" or "GPIO4"); without a GPIO closes it.
        /// </summary>
        [RelayCommand]
        private void OpenSingleMatric(string gpio)
        {
            if (string.IsNullOrEmpty(gpio))
            {
                IsSingleBoxVis = false;
                return;
            }
            singleGpio = gpio == "GPIO3" ? 2 : 3;
            SingleMatrixLbl = gpio;
            SingleBoxColor = singleGpio == 2 ? Brushes.Red : new SolidColorBrush(Color.Parse("#FFFFBF00"));
            Single2nd = singleGpio == 2 ? OutCSR1 : OutDSR2;
            IsSingleBoxVis = true;
        }

        /// <summary>
        /// The single box's choice for its GPIO: "1" its logic block, "2" its own PWM pair, "3" any PWM
        /// signal. A choice the other GPIO's PWM signal doesn't allow opens the matrix box instead.
        /// </summary>
        [RelayCommand]
        private void ChnageGpio3AndGPIO4(string choice)
        {
            int other = singleGpio == 2 ? 3 : 2;
            IsSingleBoxVis = false;
            if (choice == "1")
            {
                SetFunc(singleGpio, Func(singleGpio) < OwnPwm ? Func(singleGpio) : 0);
            }
            else if ((choice == "2" && Func(other) != AnyPwm) || (choice == "3" && Func(other) < OwnPwm))
            {
                SetFunc(singleGpio, choice == "2" ? OwnPwm : AnyPwm);
            }
            else
            {
                IsMatrixBoxOpen = true;
            }
            ShowGpios();
        }

        /// <summary>
        /// A matrix box choice ("1".."4": the GPIO3/GPIO4 pairs it shows), or, from the logic-matrix
        /// popup, the function to set for its GPIO.
        /// </summary>
        [RelayCommand]
        private void BoxBtnClick(string no)
        {
            if (IsMatrixBoxOpen)
            {
                int logic3 = Func(2) < OwnPwm ? Func(2) : 0;
                int logic4 = Func(3) < OwnPwm ? Func(3) : 0;
                int[][] pairs = { new[] { AnyPwm, logic4 }, new[] { logic3, AnyPwm }, new[] { logic3, logic4 }, new[] { OwnPwm, OwnPwm } };
                int[] pair = pairs[Conversions.ToInteger(no) - 1];
                SetFunc(2, pair[0]);
                SetFunc(3, pair[1]);
                IsMatrixBoxOpen = false;
            }
            else
            {
                SetFunc(logicGpio, Conversions.ToInteger(no));
                IsLogicPopUpVis = false;
            }
            ShowGpios();
        }

        [RelayCommand]
        private void MatrixBoxClose()
        {
            IsMatrixBoxOpen = false;
        }

        [RelayCommand]
        private void CloseBtn()
        {
            EntityStruct item = null;
            foreach (EntityStruct i in root.FooterItems)
            {
                if (i.BtnName == FeatureList.ADP1055GPIO)
                {
                    item = i;
                    break;
                }
            }
            root.FooterItems.Remove(item);
            int count = root.FooterItems.Count;
            root.Feature = count > 0 ? root.FooterItems[count - 1].BtnName : FeatureList.InvalidateFeature;
        }
    }
}
