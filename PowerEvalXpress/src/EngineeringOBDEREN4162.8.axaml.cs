/*
 * Builds one register row whose controls take their data from the row's DataContext, since none of
 * the bindings names a source. A select button, a name label, read-only address and value boxes
 * and a bit display sit in one five-column grid. The value box and the bit display share the
 * BinData path, so both follow the same register value.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;

namespace Power_EvalXpress
{
    public partial class EngineeringOBDEREN4162 : UserControl
    {
        private Control BuildRegisterRow()
        {
            // The first column is fixed at 30, the three Auto columns size to their fixed-width
            // children, and the star column gives all remaining width to the bit display.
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
            // The button runs whatever command SelectCommand resolves to on the DataContext.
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
            // TwoWay has little effect here because IsReadOnly blocks typing, so the text mostly
            // follows the source.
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
            // Because this binding is TwoWay, a value the bit display writes back to BinData also
            // reaches the value box's text through the shared source.
            binaryDisplay.Bind(BinaryDisplay.ValueProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
            grid.Children.Add(binaryDisplay);

            return grid;
        }
    }
}
