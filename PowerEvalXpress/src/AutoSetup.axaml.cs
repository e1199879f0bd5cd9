/*
 * Hosts the auto-setup view: its constructor builds the view model from the product instance held
 * by the first registered window, then adds this control to that same shared list.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Threading;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using SkiaSharp;
using System.Text.Json;

namespace Power_EvalXpress
{
    public partial class AutoSetup : UserControl
    {
        private AutoSetupViewModel viewModel;

        public AutoSetup()
        {
            InitializeComponent();
            // Relies on index 0 of the shared list already holding the main window's view model,
            // so this control must be created after that entry is added.
            var MainWindow = (DataContextLocator.windows[0] as MainWindowViewModel);
            var RootViewModelInstance = (MainWindow.ProductInstance as RootViewModelADP1055);
            viewModel = new AutoSetupViewModel(RootViewModelInstance);
            DataContext = viewModel;

            DataContextLocator.windows.Add(this);

        }


        private void PWMAndSR_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void Binding(object sender, SelectionChangedEventArgs e)
        {
        }

        private void ComboBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
