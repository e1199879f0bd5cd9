/*
 * Builds a user control whose view model wraps the ADP1055 product instance taken from the first
 * registered main window's view model.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Power_EvalXpress.MonitoringAndLogging;

namespace Power_EvalXpress
{
    public partial class GPIO : UserControl
    {
        private GPIOViewModel GpioViewModel;

        public GPIO()
        {
            InitializeComponent();
            
            // If the product instance is not a RootViewModelADP1055, the cast yields null.
            RootViewModelADP1055 productSpecificViewModelToGetInstance = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            GpioViewModel = new GPIOViewModel(productSpecificViewModelToGetInstance);
            // Bindings declared in the markup resolve against this view model.
            DataContext = GpioViewModel;
        }
    }
}
