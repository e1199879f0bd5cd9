/*
 * Builds the OBDEREN4015 dashboard on the root it is given, and marks its view model loaded once
 * it is bound.
 */
using Avalonia.Controls;
using Power_EvalXpress.OBDEREN4015;

namespace Power_EvalXpress;

public partial class DashboardOBDEREN4015 : UserControl
{
    public DashboardOBDEREN4015(RootViewModelOBDEREN4015 root)
    {
        InitializeComponent();
        var viewModel = new DashboardOBDEREN4015ViewModel(root);
        DataContext = viewModel;
        viewModel.IsUILoaded = true;
    }
}
