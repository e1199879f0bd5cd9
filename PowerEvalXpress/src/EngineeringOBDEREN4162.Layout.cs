/*
 * Builds the control's visual tree in code: a scrollable left column with a bold header row and
 * ten expanders whose item lists bind to register collections on the data context, a bordered
 * details text pane on the right, and a row of action buttons below it. Helper methods create the
 * header cells, expander sections and buttons. Brushes, fonts and corner radius are pulled from
 * resources by key, looking on the control first and then on the application. Named elements are
 * registered in a local name scope, which is attached and completed at the end of
 * InitializeComponent.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;

namespace Power_EvalXpress;

public partial class EngineeringOBDEREN4162 : UserControl
{
    private static readonly IBrush HeaderBorderBrush = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF808080));
    private static readonly IBrush ButtonBorderBrush = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF201D1D));

    private void InitializeComponent()
    {
        var nameScope = new NameScope();

        // Register map column: header row followed by one expander per register group
        var contentGrid = new Grid
        {
            Margin = new Thickness(5),
            HorizontalAlignment = HorizontalAlignment.Center,
            RowDefinitions = new RowDefinitions("Auto,Auto,*,*,*,*,*,*,*,*,*,*")
        };

        var headerGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("0,300,195,110,410") };
        Grid.SetRow(headerGrid, 0);
        headerGrid.Children.Add(CreateHeaderCell(1, "Configuration Name", new Thickness(2, 2, 8, 2)));
        headerGrid.Children.Add(CreateHeaderCell(2, "Address (Hex)", new Thickness(2, 2, 8, 2)));
        headerGrid.Children.Add(CreateHeaderCell(3, "Data", new Thickness(2, 2, 8, 2)));
        headerGrid.Children.Add(CreateHeaderCell(4, "Data (Binary) [B15 - B0]", new Thickness(2)));
        contentGrid.Children.Add(headerGrid);

        contentGrid.Children.Add(CreateRegisterSection(1, "Alerts (Read Only)", "RegisterMap_alerts", AlertsItemTemplate(), wrapInGrid: true));
        contentGrid.Children.Add(CreateRegisterSection(2, "Charger Alert Enables (Read/Write)", "RegisterMap_charger_alert_enables", ChargerAlertEnablesItemTemplate()));
        contentGrid.Children.Add(CreateRegisterSection(3, "Charger Settings (Read/Write)", "RegisterMap_charger_settings", ChargerSettingsItemTemplate()));
        contentGrid.Children.Add(CreateRegisterSection(4, "Charger Status (Read Only)", "RegisterMap_charger_status", ChargerStatusItemTemplate(), scrollable: false));
        contentGrid.Children.Add(CreateRegisterSection(5, "Jeita Settings (Read/Write)", "RegisterMap_jeita_settings", JeitaSettingsItemTemplate()));
        contentGrid.Children.Add(CreateRegisterSection(6, "Switcher Settings (Read/Write)", "RegisterMap_switcher_settings", SwitcherSettingsItemTemplate()));
        contentGrid.Children.Add(CreateRegisterSection(7, "System Settings (Read/Write)", "RegisterMap_system_settings", SystemSettingsItemTemplate()));
        contentGrid.Children.Add(CreateRegisterSection(8, "User Alert Enables (Read/Write)", "RegisterMap_user_alert_enables", UserAlertEnablesItemTemplate()));
        contentGrid.Children.Add(CreateRegisterSection(9, "User Alert Limit (Read/Write)", "RegisterMap_user_alert_limit", UserAlertLimitItemTemplate()));
        contentGrid.Children.Add(CreateRegisterSection(10, "User Status (Read Only)", "RegisterMap_user_status", UserStatusItemTemplate()));

        var registerScroll = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, Content = contentGrid };
        Grid.SetColumn(registerScroll, 0);
        Grid.SetRowSpan(registerScroll, 2);

        // Register details pane
        var detailsText = new TextBlock
        {
            Padding = new Thickness(10),
            Name = "reg_details_textbox",
            TextWrapping = TextWrapping.Wrap
        };
        nameScope.Register("reg_details_textbox", detailsText);

        var detailsBorder = new Border
        {
            BorderThickness = new Thickness(1),
            Height = 400,
            Margin = new Thickness(10),
            CornerRadius = new CornerRadius(10),
            Child = new ScrollViewer { Content = detailsText }
        };
        SetResource(detailsBorder, Border.BorderBrushProperty, "BackgroundBrushGray");

        var detailsGrid = new Grid();
        Grid.SetColumn(detailsGrid, 1);
        Grid.SetRow(detailsGrid, 0);
        detailsGrid.Children.Add(detailsBorder);

        // Action buttons
        var buttonPanel = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Bottom,
            Margin = new Thickness(5),
            Orientation = Orientation.Horizontal
        };
        Grid.SetColumn(buttonPanel, 1);
        Grid.SetRow(buttonPanel, 1);

        var readButton = CreateActionButton("Read User Status");
        SetResource(readButton, TemplatedControl.FontFamilyProperty, "BarlowMedium");
        readButton.Bind(Button.CommandProperty, new Binding("ReadUserStatusCommand"));
        readButton.Content = "Read";
        buttonPanel.Children.Add(readButton);

        var uploadButton = CreateActionButton("Upload_Configuration");
        uploadButton.Name = "uploadButton";
        nameScope.Register("uploadButton", uploadButton);
        uploadButton.Bind(Button.CommandProperty, new Binding("UploadRegistersFromExcelCommand"));
        uploadButton.Content = "\uF249";
        SetResource(uploadButton, TemplatedControl.FontFamilyProperty, "remix-icon");
        buttonPanel.Children.Add(uploadButton);

        var downloadButton = CreateActionButton("Download_Configuration");
        downloadButton.Name = "downloadButton";
        nameScope.Register("downloadButton", downloadButton);
        downloadButton.Click += ExportButton_Click;
        downloadButton.Content = "\uECD9";
        SetResource(downloadButton, TemplatedControl.FontFamilyProperty, "remix-icon");
        buttonPanel.Children.Add(downloadButton);

        var mainGrid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("1.4*,0.6*"),
            RowDefinitions = new RowDefinitions("*,Auto")
        };
        mainGrid.Children.Add(registerScroll);
        mainGrid.Children.Add(detailsGrid);
        mainGrid.Children.Add(buttonPanel);

        var dockPanel = new DockPanel { LastChildFill = true };
        dockPanel.Children.Add(mainGrid);

        var rootGrid = new Grid();
        rootGrid.Children.Add(dockPanel);
        Content = rootGrid;

        NameScope.SetNameScope(this, nameScope);
        nameScope.Complete();
    }

    /// <summary>
    /// Places a bold label in the given header column; its background and foreground come from
    /// resource keys, so the cell keeps default styling if those keys are missing.
    /// </summary>
    private Border CreateHeaderCell(int column, string text, Thickness margin)
    {
        var label = new Label
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalContentAlignment = VerticalAlignment.Center,
            FontWeight = FontWeight.Bold,
            Content = text
        };
        SetResource(label, TemplatedControl.ForegroundProperty, "BackgroundBrushWhite");

        var cell = new Border
        {
            Margin = margin,
            BorderBrush = HeaderBorderBrush,
            BorderThickness = new Thickness(0.5),
            Height = 30,
            CornerRadius = new CornerRadius(5),
            Child = label
        };
        SetResource(cell, Border.BackgroundProperty, "BackgroundBrushDenim");
        Grid.SetColumn(cell, column);
        return cell;
    }

    /// <summary>
    /// The body nests as items, then an optional Grid, then an optional vertical ScrollViewer; for
    /// example, the alerts section gets items inside a Grid inside a ScrollViewer, while charger
    /// status gets the bare ItemsControl. Each section starts expanded in its given row.
    /// </summary>
    private Expander CreateRegisterSection(int row, string header, string itemsSourcePath, IDataTemplate itemTemplate, bool scrollable = true, bool wrapInGrid = false)
    {
        var items = new ItemsControl { ItemTemplate = itemTemplate };
        items.Bind(ItemsControl.ItemsSourceProperty, new Binding(itemsSourcePath));

        Control body = items;
        if (wrapInGrid)
        {
            var grid = new Grid();
            grid.Children.Add(items);
            body = grid;
        }
        if (scrollable)
            body = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = body };

        var expander = new Expander
        {
            Margin = new Thickness(0, 10, 0, 0),
            Padding = new Thickness(3),
            IsExpanded = true,
            Header = new TextBlock { FontWeight = FontWeight.SemiBold, Text = header },
            Content = new Border
            {
                Padding = new Thickness(10),
                Background = Brushes.White,
                CornerRadius = new CornerRadius(5),
                Child = body
            }
        };
        SetResource(expander, TemplatedControl.BackgroundProperty, "BackgroundBrushDenim");
        Grid.SetRow(expander, row);
        return expander;
    }

    private Button CreateActionButton(string toolTip)
    {
        var button = new Button
        {
            Height = 30,
            Width = 60,
            Margin = new Thickness(5),
            BorderBrush = ButtonBorderBrush,
            HorizontalContentAlignment = HorizontalAlignment.Center,
            VerticalContentAlignment = VerticalAlignment.Center,
            BorderThickness = new Thickness(0)
        };
        SetResource(button, TemplatedControl.ForegroundProperty, "BackgroundBrushWhite");
        SetResource(button, TemplatedControl.CornerRadiusProperty, "DebugCornerRadius");
        SetResource(button, TemplatedControl.BackgroundProperty, "BackgroundBrushDenim");
        ToolTip.SetTip(button, toolTip);
        return button;
    }

    /// <summary>
    /// If neither the control nor the application has the key, the property is left unchanged
    /// rather than cleared.
    /// </summary>
    private void SetResource(AvaloniaObject target, AvaloniaProperty property, string key)
    {
        if (this.TryFindResource(key, out var value) ||
            (Application.Current != null && Application.Current.TryFindResource(key, out value)))
            target.SetValue(property, value);
    }
}
