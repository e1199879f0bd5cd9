/*
 * Builds the OBDEREN4162 dashboard on the main window's product root, which it looks up in
 * DataContextLocator.windows[0] rather than taking as a parameter.
 */
using Avalonia.Controls;
using Power_EvalXpress.OBDEREN4162;

namespace Power_EvalXpress;

public partial class DashboardOBDEREN4162 : UserControl
{
    public DashboardOBDEREN4162()
    {
        InitializeComponent();
        RootViewModelOBDEREN4162 productInstance = (DataContextLocator.windows[0] as MainWindowViewModel).ProductInstance as RootViewModelOBDEREN4162;
        DataContext = new DashboardOBDEREN4162ViewModel(productInstance);
    }
}
