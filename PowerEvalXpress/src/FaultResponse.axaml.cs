using Avalonia.Controls;

namespace Power_EvalXpress
{
    /// <summary>
    /// The ADP1055 Fault response page; builds its FaultResponseViewModel on the ADP1055 root.
    /// </summary>
    public partial class FaultResponse : UserControl
    {
        public FaultResponse()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            var viewModel = new FaultResponseViewModel(root);
            DataContext = viewModel;
            // Built and shown: from now on each change is written to the tables (and queued).
            viewModel.isSetupComplete = true;
        }
    }
}
