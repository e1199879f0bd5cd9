/*
 * Builds one register row for a templated list: a Grid holding a select button, a name label,
 * read-only address and value boxes, and a bit display, each bound by path to the row's data
 * context. Both public entry points call the same builder, so either one produces an identical
 * row. When the root object from the service provider is this control, focus on the address box
 * goes to its handler.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;

namespace Power_EvalXpress;

public partial class EngineeringOBDEREN4015 : UserControl
{
    private partial class XamlClosure_1
    {
        public static object Build_4(IServiceProvider serviceProvider)
        {
            return BuildRegisterRow(serviceProvider);
        }

        public static object Build_5(IServiceProvider serviceProvider)
        {
            return BuildRegisterRow(serviceProvider);
        }

        private static Grid BuildRegisterRow(IServiceProvider serviceProvider)
        {
            // If the root-object service is absent or its root is another type, owner is null and
            // the focus handler is skipped.
            var owner = (serviceProvider.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider)?.RootObject as EngineeringOBDEREN4015;

            var row = new Grid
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
            // These bindings name no source, so they resolve against the data context the row
            // inherits.
            selectButton.Bind(Button.CommandProperty, new Binding("SelectCommand"));
            row.Children.Add(selectButton);

            var nameText = new TextBlock
            {
                Width = 240,
                Margin = new Thickness(5, 2, 5, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(nameText, 1);
            nameText.Bind(TextBlock.TextProperty, new Binding("Name"));
            row.Children.Add(nameText);

            var addressBox = new TextBox
            {
                Width = 190,
                Margin = new Thickness(5, 2, 5, 0),
                IsReadOnly = true,
                Watermark = "Register Add"
            };
            Grid.SetColumn(addressBox, 2);
            if (owner != null)
            {
                addressBox.GotFocus += owner.TextBox_GotFocus;
            }
            addressBox.Bind(TextBox.TextProperty, new Binding("RegisterAdd") { Mode = BindingMode.TwoWay });
            row.Children.Add(addressBox);

            var valueBox = new TextBox
            {
                Width = 100,
                Margin = new Thickness(5, 2, 5, 0),
                IsReadOnly = true,
                Watermark = "Register Value"
            };
            Grid.SetColumn(valueBox, 3);
            // Both this box and the bit display bind BinData two-way, so a value changed in the
            // display flows back through the data context to this box.
            valueBox.Bind(TextBox.TextProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
            row.Children.Add(valueBox);

            var bits = new BinaryDisplay
            {
                Width = 400,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(bits, 4);
            bits.Bind(BinaryDisplay.ReservedBitsProperty, new Binding("ReservedBits"));
            bits.Bind(BinaryDisplay.ValueProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
            // RWProperty receives the register address string.
            bits.Bind(BinaryDisplay.RWProperty, new Binding("RegisterAdd"));
            row.Children.Add(bits);

            return row;
        }
    }
}
