/*
 * Builds the register rows of the EngineeringOBDEREN4015 control in code and raises an event when
 * a menu option is picked. CreateRegisterRowTemplate returns a template that calls
 * BuildRegisterRow whenever it is applied, so each row gets its own controls. Those controls are
 * bound by name to the row item's SelectCommand, Name, RegisterAdd, BinData and ReservedBits. The
 * address box starts read-only and TextBox_GotFocus makes it editable. LCButton_OnClicked passes a
 * menu item's integer Tag and this control to OptionSelected handlers.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using System;

namespace Power_EvalXpress
{
    public partial class EngineeringOBDEREN4015 : UserControl
    {
        internal FuncDataTemplate<object> CreateRegisterRowTemplate()
        {
            // Both factory arguments are ignored, so the bindings resolve against the DataContext
            // the row inherits.
            return new FuncDataTemplate<object>((_, _) => BuildRegisterRow());
        }

        private Grid BuildRegisterRow()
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
            // TwoWay lets an edit pass back to RegisterAdd once focus has cleared IsReadOnly.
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
            // The value box also binds BinData TwoWay, so a change made through either control
            // reaches the other through the item.
            binaryDisplay.Bind(BinaryDisplay.ValueProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
            binaryDisplay.Bind(BinaryDisplay.RWProperty, new Binding("RegisterAdd"));
            grid.Children.Add(binaryDisplay);

            return grid;
        }
    }
    public partial class EngineeringOBDEREN4015 : UserControl
    {
        public event EventHandler<OptionSelectedEventArgs>? OptionSelected;
        private void LCButton_OnClicked(object? sender, RoutedEventArgs eventArgs)
        {
            if (sender is MenuItem menuItem)
            {
                // A null Tag converts to 0, and a Tag that is not numeric makes Convert.ToInt32
                // throw before any handler runs.
                OptionSelected?.Invoke(
                    this,
                    new OptionSelectedEventArgs(
                        Convert.ToInt32(menuItem.Tag),
                        this));
            }
        }

        public void TextBox_GotFocus(object? sender, GotFocusEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // Nothing here sets IsReadOnly back, so a box stays editable after its first
                // focus; only the address box subscribes.
                textBox.IsReadOnly = false;
            }
        }
    }
}
