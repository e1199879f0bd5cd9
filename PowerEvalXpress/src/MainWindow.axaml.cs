/*
 * Main window that watches its MainWindowViewModel and, when the chosen product's root becomes an
 * ADP1055 root, shows the StartDevice dialog modally over itself.
 */
using System;
using Avalonia.Controls;

namespace Power_EvalXpress;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Choosing ADP1055 opens its device dialog.
    /// </summary>
    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);
        if (DataContext is MainWindowViewModel viewModel)
        {
            viewModel.PropertyChanged += (sender, args) =>
            {
                // Only a ProductInstance change to an ADP1055 root opens the dialog; charger roots
                // and a null product do nothing here.
                if (args.PropertyName == nameof(MainWindowViewModel.ProductInstance) && viewModel.ProductInstance is RootViewModelADP1055)
                {
                    new StartDevice().ShowDialog(this);
                }
            };
        }
    }
}
