using Avalonia.Controls;

namespace Power_EvalXpress
{
    /// <summary>
    /// The ADP1055 Setup page; builds its SetUpViewModel on the ADP1055 root.
    /// </summary>
    public partial class SetUp : UserControl
    {
        public SetUp()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new SetUpViewModel(root);
        }
    }
}
