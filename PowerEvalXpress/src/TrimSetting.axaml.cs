using Avalonia.Controls;

namespace Power_EvalXpress
{
    /// <summary>
    /// The ADP1055 Trim page; builds its TrimSettingViewModel on the ADP1055 root.
    /// </summary>
    public partial class TrimSetting : UserControl
    {
        public TrimSetting()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new TrimSettingViewModel(root);
        }
    }
}
