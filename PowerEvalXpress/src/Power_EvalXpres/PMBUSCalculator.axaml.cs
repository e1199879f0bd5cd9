using Avalonia.Controls;
using Power_EvalXpress;

namespace Power_EvalXpres
{
    /// <summary>
    /// The ADP1055 PMBus calculator page; builds its PMBUSCalculatorViewModel on the ADP1055 root.
    /// </summary>
    public partial class PMBUSCalculator : UserControl
    {
        public PMBUSCalculator()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new PMBUSCalculatorViewModel(root);
        }
    }
}
