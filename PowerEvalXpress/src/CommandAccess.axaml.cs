using Avalonia.Controls;
using Avalonia.Threading;

namespace Power_EvalXpress
{
    /// <summary>
    /// The ADP1055 Command access page; builds its CommandAccessViewModel on the ADP1055 root.
    /// Clicking into the hex or decimal box stops the continuous read, and so does leaving the page.
    /// </summary>
    public partial class CommandAccess : UserControl
    {
        public CommandAccess()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            var viewModel = new CommandAccessViewModel(root);
            DataContext = viewModel;
            HexBox.GotFocus += (sender, e) => viewModel.Txbx_DataHex_Click();
            DecBox.GotFocus += (sender, e) => viewModel.txbx_DataDec_Click();
            Unloaded += (sender, e) => viewModel.Ckbx_ContReadChecked = false;
            // The view model drops non-hex characters from these boxes; a box being typed in keeps
            // what was typed, so it takes the filtered text back afterwards.
            HexBox.TextChanged += (sender, e) => Dispatcher.UIThread.Post(() => HexBox.Text = viewModel.TxbxDataHex);
            BlockBox.TextChanged += (sender, e) => Dispatcher.UIThread.Post(() => BlockBox.Text = viewModel.Tbx_dataBlockTxt);
        }
    }
}
