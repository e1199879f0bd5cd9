/*
 * Builds the visual for one register row in code: a five-column grid holding a select button, a
 * name, read-only address and value boxes, and a horizontal strip of bit images. Each child gets
 * its content through bindings by property name. The row therefore shows data only once it
 * inherits a DataContext exposing SelectCommand, Name, RegisterAdd, BinData and CheckboxStates.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;

namespace Power_EvalXpress;

public partial class EngineeringOBDEREN4015 : UserControl
{
    public EngineeringOBDEREN4015()
    {
        // Loads the control's XAML layout, so named XAML elements exist only after this call.
        InitializeComponent();
    }

    private Control BuildRegisterRow()
    {
        // Column sizing: a fixed 30-pixel button column, then three Auto columns sized by the
        // fixed-width name (240) and boxes (190 and 100), then a star column that takes whatever
        // width remains for the bits.
        var grid = new Grid
        {
            Margin = new Thickness(0, 5, 0, 5),
            ColumnDefinitions = new ColumnDefinitions
            {
                new ColumnDefinition(new GridLength(30, GridUnitType.Pixel)),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(new GridLength(1, GridUnitType.Star))
            }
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
        // The box is read-only, but clicking it still raises GotFocus, which routes to
        // TextBox_GotFocus.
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

        var bitsPanel = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center
        };
        Grid.SetColumn(bitsPanel, 4);

        var bitsList = new ItemsControl
        {
            ItemTemplate = new FuncDataTemplate<object>((_, _) =>
            {
                var image = new Image
                {
                    Width = 14,
                    Height = 14,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Margin = new Thickness(10.79, 2.5, 0, 2)
                };
                // A Binding with no path binds to the whole item, so each entry of CheckboxStates
                // is itself the image source.
                image.Bind(Image.SourceProperty, new Binding());
                return image;
            }),
            ItemsPanel = new FuncTemplate<Panel?>(() => new StackPanel { Orientation = Orientation.Horizontal })
        };
        bitsList.Bind(ItemsControl.ItemsSourceProperty, new Binding("CheckboxStates"));
        bitsPanel.Children.Add(bitsList);

        grid.Children.Add(bitsPanel);

        return grid;
    }
}
