using System;
using Power_EvalXpress.OBDEREN4015;
using Power_EvalXpress.OBDEREN4162;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress;

/// <summary>
/// View model of the main window: the product the user picks and its root (ProductInstance).
/// </summary>
public partial class MainWindowViewModel : BaseViewModel
{
    public ProductList[] Products { get; } = Enum.GetValues<ProductList>();

    [ObservableProperty]
    private ProductList? _selectedProduct;

    [ObservableProperty]
    private RootViewModel _productInstance;

    partial void OnSelectedProductChanged(ProductList? value)
    {
        ProductInstance = value switch
        {
            ProductList.ADP1055 => new RootViewModelADP1055(),
            ProductList.OBDEREN4015 => new RootViewModelOBDEREN4015(),
            ProductList.OBDEREN4162 => new RootViewModelOBDEREN4162(),
            _ => null
        };
    }
}
