using Avalonia.Controls;

namespace Power_EvalXpress.ADP1055
{
    /// <summary>
    /// The ADP1055 EEPROM page; builds its EEPROMAccessViewModel on the ADP1055 root.
    /// </summary>
    public partial class EEPROMAccess : UserControl
    {
        public EEPROMAccess()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new EEPROMAccessViewModel(root);
        }
    }
}
