/*
 * Builds in code the grid that serves as one register row, with each cell bound by path to the
 * row's data context: SelectCommand, Name, RegisterAdd, ReservedBits and BinData. Both builders
 * above go through CreateRegisterRow and differ only in the RW binding on the bit view. The value
 * box and the bit view read and write the same BinData source property.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using Avalonia.VisualTree;

namespace Power_EvalXpress
{
    public partial class EngineeringOBDEREN4015 : UserControl
    {
        // Row template for a register: select button, name, address, value and bit view.
        private Control BuildRegisterRow()
        {
            return CreateRegisterRow(false);
        }

        // Same row, with the bit view also told the register address.
        private Control BuildAddressedRegisterRow()
        {
            return CreateRegisterRow(true);
        }

        /// <summary>
        /// When bindAddressToBitView is false, RW on the bit view is never bound and keeps whatever
        /// value BinaryDisplay gives it by default.
        /// </summary>
        private Control CreateRegisterRow(bool bindAddressToBitView)
        {
            // A fixed 30-pixel column holds the button and three auto columns size to the
            // fixed-width name, address and value cells. The star column gives the bit view the
            // remaining width.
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
            // These bindings name no Source, so they resolve against the DataContext the row
            // inherits from where it is placed.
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
            // Only the address box gets the GotFocus handler; the value box has none.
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

            var bitView = new BinaryDisplay
            {
                Width = 400,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(bitView, 4);
            bitView.Bind(BinaryDisplay.ReservedBitsProperty, new Binding("ReservedBits"));
            bitView.Bind(BinaryDisplay.ValueProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
            if (bindAddressToBitView)
            {
                // RW receives the RegisterAdd value directly, with no converter.
                bitView.Bind(BinaryDisplay.RWProperty, new Binding("RegisterAdd"));
            }
            grid.Children.Add(bitView);

            return grid;
        }
    }
}
