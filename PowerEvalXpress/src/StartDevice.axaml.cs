using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Power_EvalXpress
{
    /// <summary>
    /// The device dialog shown when ADP1055 is chosen: lists the devices found on the adapters;
    /// Finish takes them (or simulation mode when there are none) and opens the Setup page.
    /// </summary>
    public partial class StartDevice : Window
    {
        public StartDevice()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new StartDeviceViewmodel(root);
        }

        private void FinishButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
