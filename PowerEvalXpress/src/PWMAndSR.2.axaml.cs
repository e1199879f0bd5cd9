/*
 * Builds, in code, two kinds of data-bound rows for this control: an edge-selection row of
 * labelled checkboxes, and a timing row that shows an editable value inside an arrow outline.
 * Every binding uses a relative path, so each row takes its values from whatever data context it
 * inherits. That context must expose the bound properties, such as Lbl, Val and the four
 * edge-check flags.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace Power_EvalXpress;

public partial class PWMAndSR : UserControl
{
    public PWMAndSR()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returns a four-column grid: the name in column 0, the TR/TF captions in column 1, and the
    /// positive and negative checkbox stacks in columns 2 and 3.
    /// </summary>
    private Control BuildEdgeSelectionRow()
    {
        // The star widths are proportional and total 2.8. Column 0 therefore gets about 18% of the
        // width, column 1 about 11%, and columns 2 and 3 about 36% each.
        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("0.5*,0.3*,*,*")
        };
        grid.Bind(Panel.BackgroundProperty, new Binding("BG_Color"));

        var nameLabel = new Label
        {
            VerticalAlignment = VerticalAlignment.Center,
            FontWeight = FontWeight.SemiBold
        };
        nameLabel.Bind(ContentControl.ContentProperty, new Binding("Lbl"));
        nameLabel.Bind(TemplatedControl.ForegroundProperty, new Binding("Lbl_color"));
        // No column is set for the name label, so it takes the default column 0.
        grid.Children.Add(nameLabel);

        var positivePanel = new StackPanel();
        Grid.SetColumn(positivePanel, 2);
        positivePanel.Children.Add(CreateEdgeCheckBox("TrP_check", "Positive VSB"));
        positivePanel.Children.Add(CreateEdgeCheckBox("TfP_check", "Positive VSB"));
        grid.Children.Add(positivePanel);

        var edgePanel = new StackPanel();
        Grid.SetColumn(edgePanel, 1);
        // The bottom margin of 13 pushes TF below TR, so each caption lines up with one of the two
        // stacked checkbox rows beside it.
        edgePanel.Children.Add(new Label
        {
            Content = "TR",
            FontWeight = FontWeight.SemiBold,
            Margin = new Thickness(0, 0, 0, 13)
        });
        edgePanel.Children.Add(new Label
        {
            Content = "TF",
            FontWeight = FontWeight.SemiBold
        });
        grid.Children.Add(edgePanel);

        var negativePanel = new StackPanel();
        Grid.SetColumn(negativePanel, 3);
        negativePanel.Children.Add(CreateEdgeCheckBox("TrN_check", "Negative VSB"));
        negativePanel.Children.Add(CreateEdgeCheckBox("TfN_check", "Negative VSB"));
        grid.Children.Add(negativePanel);

        return grid;
    }

    /// <summary>
    /// Two-way binding lets ticking the box write back to the named property on the data context.
    /// </summary>
    private static CheckBox CreateEdgeCheckBox(string bindingPath, string content)
    {
        var checkBox = new CheckBox();
        checkBox.Bind(Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty,
            new Binding(bindingPath) { Mode = BindingMode.TwoWay });
        checkBox.Content = content;
        return checkBox;
    }

    private Control BuildTimingRow()
    {
        var root = new StackPanel();

        var grid = new Grid
        {
            Margin = new Thickness(10, 10, 0, 0)
        };
        root.Children.Add(grid);

        // The path traces a 240-by-30 outline that points right, with its tip at (240,15). If the
        // resource lookup does not yield an IBrush, the cast gives null and no stroke is drawn.
        var arrow = new Avalonia.Controls.Shapes.Path
        {
            Stroke = this.FindResource("BackgroundBrushMidnightBlue") as IBrush,
            StrokeThickness = 2,
            Data = Geometry.Parse("M 0 0 v 30 h 220 l 20 -15 l -20 -15 z ")
        };
        grid.Children.Add(arrow);

        var valuePanel = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center
        };
        // This panel shares the grid's single cell with the arrow and is added after it, so it is
        // drawn centered on top of the arrow.
        grid.Children.Add(valuePanel);

        var nameLabel = new Label();
        nameLabel.Bind(ContentControl.ContentProperty, new Binding("Lbl"));
        nameLabel.Bind(TemplatedControl.ForegroundProperty, new Binding("SolidColorBrush"));
        valuePanel.Children.Add(nameLabel);

        var equalsLabel = new Label
        {
            Content = "="
        };
        equalsLabel.Bind(TemplatedControl.ForegroundProperty, new Binding("SolidColorBrush"));
        valuePanel.Children.Add(equalsLabel);

        var valueBox = new TextBox
        {
            Height = 25,
            MinHeight = 10,
            FontSize = 12
        };
        // Edits in the box flow back to Val through the two-way binding.
        valueBox.Bind(TextBox.TextProperty, new Binding("Val") { Mode = BindingMode.TwoWay });
        valuePanel.Children.Add(valueBox);

        valuePanel.Children.Add(new Label
        {
            Content = "ns",
            FontSize = 12
        });

        return root;
    }
}
