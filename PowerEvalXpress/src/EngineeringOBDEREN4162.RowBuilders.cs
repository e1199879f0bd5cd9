/*
 * Builds the register rows of a list in code, not XAML. Each row has a select button, a name,
 * read-only address and value boxes, and a bit view. All of them bind to properties of the row's
 * data item. The value box and the bit view share a two-way binding on BinData, so both show the
 * same register value. CreateRegisterRowTemplate wraps BuildRegisterRow so every item gets its own
 * new row.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using System.Runtime.CompilerServices;

namespace Power_EvalXpress;

public partial class EngineeringOBDEREN4162 : UserControl
{
    private IDataTemplate CreateRegisterRowTemplate(bool bindRW = true)
    {
        // The template ignores the item and parent arguments; the controls reach the item only
        // through bindings resolved against the row's DataContext.
        return new FuncDataTemplate<object>((_, _) => BuildRegisterRow(bindRW));
    }

    /// <summary>
    /// bindRW gives the bit view the register address, which BinaryDisplay.RW_Map must hold.
    /// </summary>
    private Control BuildRegisterRow(bool bindRW)
    {
        var grid = new Grid
        {
            Margin = new Thickness(0, 5, 0, 5),
            ColumnDefinitions = new ColumnDefinitions("30,Auto,Auto,Auto,*")
        };

        var selectButton = new Button
        {
            VerticalAlignment = VerticalAlignment.Center,
            Content = "-"
        };
        Grid.SetColumn(selectButton, 0);
        selectButton.Bind(Button.CommandProperty, new Binding("SelectCommand"));
        grid.Children.Add(selectButton);

        var nameText = new TextBlock
        {
            Width = 240,
            Margin = new Thickness(5, 2, 5, 0),
            VerticalAlignment = VerticalAlignment.Center
        };
        Grid.SetColumn(nameText, 1);
        nameText.Bind(TextBlock.TextProperty, new Binding("Name"));
        grid.Children.Add(nameText);

        var addressBox = new TextBox
        {
            Width = 190,
            Margin = new Thickness(5, 2, 5, 0),
            IsReadOnly = true,
            Watermark = "Register Add"
        };
        Grid.SetColumn(addressBox, 2);
        addressBox.GotFocus += TextBox_GotFocus;
        addressBox.Bind(TextBox.TextProperty, new Binding("RegisterAdd") { Mode = BindingMode.TwoWay });
        grid.Children.Add(addressBox);

        var valueBox = new TextBox
        {
            Width = 100,
            Margin = new Thickness(5, 2, 5, 0),
            IsReadOnly = true,
            Watermark = "Register Value"
        };
        Grid.SetColumn(valueBox, 3);
        valueBox.Bind(TextBox.TextProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
        grid.Children.Add(valueBox);

        var binaryDisplay = new BinaryDisplay
        {
            Width = 400,
            VerticalAlignment = VerticalAlignment.Center
        };
        Grid.SetColumn(binaryDisplay, 4);
        binaryDisplay.Bind(BinaryDisplay.ReservedBitsProperty, new Binding("ReservedBits"));
        // Because BinData is also bound two-way here, a value the bit view pushes back updates the
        // item and, through it, the value box.
        binaryDisplay.Bind(BinaryDisplay.ValueProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
        // When bindRW is false, RW is never bound and keeps its default value.
        if (bindRW)
            binaryDisplay.Bind(BinaryDisplay.RWProperty, new Binding("RegisterAdd"));
        grid.Children.Add(binaryDisplay);

        return grid;
    }
}
