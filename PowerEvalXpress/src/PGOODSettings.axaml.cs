using Avalonia.Controls;

namespace Power_EvalXpress
{
    /// <summary>
    /// The ADP1055 PGOOD page; builds its PGOODSettingsViewModel on the ADP1055 root.
    /// </summary>
    public partial class PGOODSettings : UserControl
    {
        public PGOODSettings()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new PGOODSettingsViewModel(root);
        }
    }
}
