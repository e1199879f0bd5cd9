/*
 * Builds in code the visual row for one register entry and the small image shown for each of its
 * states. BuildRegisterRow lays out a five-column grid whose controls bind by path to the row's
 * inherited DataContext, so one tree serves whatever item it is attached to. Each element of
 * CheckboxStates is rendered through BuildStateImage.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Power_EvalXpress.OBDEREN4162;

namespace Power_EvalXpress;

public partial class EngineeringOBDEREN4162 : UserControl
{
    private Control BuildRegisterRow()
    {
        // The 30-pixel column holds the button, the three Auto columns size to their fixed-width
        // children (240, 190 and 100), and the star column takes whatever width is left.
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
        // The path is resolved against the inherited DataContext, so if that object has no
        // SelectCommand, the button is left without a command.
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
        // Focusing the address box runs TextBox_GotFocus, even though the box itself is read-only.
        addressBox.GotFocus += TextBox_GotFocus;
        // Because IsReadOnly blocks typing, values flow from the source, and TwoWay only writes
        // back if Text is changed in code.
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

        var statesPanel = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center
        };
        Grid.SetColumn(statesPanel, 4);

        var statesList = new ItemsControl
        {
            ItemTemplate = new FuncDataTemplate<object>((_, _) => BuildStateImage()),
            ItemsPanel = new FuncTemplate<Panel>(() => new StackPanel { Orientation = Orientation.Horizontal })
        };
        statesList.Bind(ItemsControl.ItemsSourceProperty, new Binding("CheckboxStates"));
        statesPanel.Children.Add(statesList);
        grid.Children.Add(statesPanel);

        return grid;
    }

    private static Control BuildStateImage()
    {
        var image = new Image
        {
            Width = 14,
            Height = 14,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(10.79, 2.5, 0, 2)
        };
        // A path-less Binding targets the DataContext itself, so each CheckboxStates element must
        // be an image source value for anything to appear.
        image.Bind(Image.SourceProperty, new Binding());
        return image;
    }
}
