using Avalonia.Controls;

namespace Power_EvalXpress
{
    /// <summary>
    /// The ADP1055 SMBALERT page; builds its SMBALERTSettingsViewModel on the ADP1055 root.
    /// </summary>
    public partial class SMBALERTSettings : UserControl
    {
        public SMBALERTSettings()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new SMBALERTSettingsViewModel(root);
        }
    }
}
