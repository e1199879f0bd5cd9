/*
 * Builds a user control whose markup is loaded by the constructor, and assembles in code a
 * five-column row that shows one register from its data context. Each cell is bound by property
 * name to that context: SelectCommand, Name, RegisterAdd, BinData and ReservedBits. The value box
 * and the bit display share BinData.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;

namespace Power_EvalXpress
{
    public partial class EngineeringOBDEREN4015 : UserControl
    {

        public EngineeringOBDEREN4015()
        {
            // InitializeComponent loads the paired markup, so controls declared there exist only
            // after this call.
            InitializeComponent();
        }

        private Control BuildRegisterRow()
        {
            // Columns: a fixed 30-pixel slot for the button, three Auto columns sized by the fixed
            // widths of their controls (240, 190, 100), and a star column that gives the bit
            // display whatever width is left.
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
            // inherits once it is placed in the visual tree.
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
            // Both this and the value box bind BinData two-way, so a value the display writes back
            // reaches the source and then shows in the value box.
            binaryDisplay.Bind(BinaryDisplay.ValueProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
            grid.Children.Add(binaryDisplay);

            return grid;
        }

    }
}
