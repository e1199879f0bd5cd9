using Avalonia.Controls;

namespace Power_EvalXpress
{
    /// <summary>
    /// The ADP1055 Key code page; builds its ChangeKeynodeViewModel on the ADP1055 root.
    /// </summary>
    public partial class ChangeKeynode : UserControl
    {
        public ChangeKeynode()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new ChangeKeynodeViewModel(root);
        }
    }
}
