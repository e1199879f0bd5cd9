/*
 * Builds the real main window headlessly. For each product it checks that the side menu lists that
 * product's feature names in order, starting with the expected page.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;
using Power_EvalXpress;
using Xunit;

namespace PowerEvalXpress.Tests;

public class MainWindowTests
{
    [AvaloniaFact]
    public void PickingEachProductShowsItsSideMenu()
    {
        MainWindow window = App.CreateMainWindow();
        window.Show();
        // The view model is read from the static list kept by DataContextLocator, not from
        // window.DataContext.
        var viewModel = (MainWindowViewModel)DataContextLocator.windows[0];
        var sideMenu = window.FindControl<ListBox>("SideMenu");

        foreach (var (product, first) in new[] { (ProductList.ADP1055, "Setup"), (ProductList.OBDEREN4015, "Dashboard"), (ProductList.OBDEREN4162, "Dashboard") })
        {
            viewModel.SelectedProduct = product;
            // The menu items exist in the visual tree only after layout has run.
            window.UpdateLayout();
            var entries = sideMenu.GetVisualDescendants().OfType<MenuItem>().Select(item => item.Header as string).ToList();
            Assert.Equal(viewModel.ProductInstance.Features.Select(f => f.Name), entries);
            Assert.Equal(first, entries[0]);
        }
    }
}
