using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Power_EvalXpress
{
    /// <summary>
    /// The ADP1055 Checksum page; builds its CheckSumViewModel on the ADP1055 root. Its file button
    /// lets the view model pick the file in this page's window.
    /// </summary>
    public partial class CheckSum : UserControl
    {
        public CheckSum()
        {
            InitializeComponent();
            RootViewModelADP1055 root = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelADP1055;
            DataContext = new CheckSumViewModel(root);
        }

        private void OpenFile_Click(object sender, RoutedEventArgs e)
        {
            ((CheckSumViewModel)DataContext).CheckSumClick(TopLevel.GetTopLevel(this));
        }
    }
}
