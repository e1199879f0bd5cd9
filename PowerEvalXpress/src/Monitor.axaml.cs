using Avalonia.Controls;

namespace Power_EvalXpress
{
    /// <summary>
    /// The ADP1055 Monitor page; builds its MonitorViewModel on the ADP1055 root.
    /// </summary>
    public partial class Monitor : UserControl
    {
        public Monitor()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new MonitorViewModel(root);
        }
    }
}
