/*
 * Code-behind for an Avalonia user control, whose constructor builds its layout from the paired
 * XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Input;
using static Power_EvalXpress.ViewModels.EngineeringOBDEREN4162ViewModel;

namespace Power_EvalXpress;

public partial class EngineeringOBDEREN4162 : UserControl
{
    public EngineeringOBDEREN4162()
    {
        // Loads the markup; named child controls exist only after this call.
        InitializeComponent();
    }

    private void TextBox_GotFocus(object? sender, GotFocusEventArgs e)
    {
    }
}
