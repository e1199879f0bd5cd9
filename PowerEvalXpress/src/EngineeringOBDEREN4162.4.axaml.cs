/*
 * Builds, in code, the row shown for one register: a select button, a name, read-only address and
 * value boxes, and a bit display, each bound to a property of the row's data item. Both template
 * factories return the same row builder, so lists using either template show identical rows. Each
 * call makes a new grid, so rows share no controls.
 */
namespace Power_EvalXpress
{
    using Avalonia;
    using Avalonia.Controls;
    using Avalonia.Controls.Shapes;
    using Avalonia.Controls.Templates;
    using Avalonia.Data;
    using Avalonia.Data.Converters;
    using Avalonia.Media;
    using Avalonia.Media.Immutable;
    using Avalonia.Layout;
    using Avalonia.Rendering;

    public partial class EngineeringOBDEREN4162 : UserControl
    {
        public EngineeringOBDEREN4162()
        {
            this.InitializeComponent();
        }

        private IDataTemplate BuildRegisterRowTemplate()
        {
            // The item and scope arguments are ignored; bindings resolve against the DataContext
            // the items control gives the row.
            return new FuncDataTemplate<object>((item, scope) => this.BuildRegisterRow());
        }

        private IDataTemplate BuildSecondRegisterRowTemplate()
        {
            // Identical to the first template, so changing one leaves the other as it is.
            return new FuncDataTemplate<object>((item, scope) => this.BuildRegisterRow());
        }

        private Control BuildRegisterRow()
        {
            // A 30-pixel button column, three auto-sized columns, and a star column where the bit
            // display takes the remaining width.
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
            // Relative paths, so every row item must expose SelectCommand, Name, RegisterAdd,
            // BinData and ReservedBits.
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
            // The focus handler is attached even though the box is read-only.
            addressBox.GotFocus += this.TextBox_GotFocus;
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
            // Both this and the value box bind two-way to BinData, so a change from the display
            // reaches the item and then shows in the value box.
            binaryDisplay.Bind(BinaryDisplay.ValueProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
            // RWProperty receives the RegisterAdd value, the same value the address box shows.
            binaryDisplay.Bind(BinaryDisplay.RWProperty, new Binding("RegisterAdd"));
            grid.Children.Add(binaryDisplay);

            return grid;
        }
    }
}
