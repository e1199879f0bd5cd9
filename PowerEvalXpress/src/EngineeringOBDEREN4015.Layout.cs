/*
 * Builds this control's whole visual tree in code. On the left, a horizontally scrollable column
 * holds a header row and ten collapsible register groups. On the right, a wrapped details text
 * panel sits above a row of three action buttons. Each group is an ItemsControl bound by path to a
 * collection on the inherited DataContext, and it renders every item with a row-building delegate
 * passed in by the caller. Named elements go into a new NameScope, which is attached to the
 * control and completed only after the tree is assigned to Content. Brushes, fonts and corner
 * radii are read from application resources once, at build time.
 */
using System;
using System.Runtime.InteropServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Threading;
using Avalonia.Platform.Storage;
using MsBox.Avalonia;
using MsBox.Avalonia.Dto;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Runtime.CompilerServices;
using Power_EvalXpress.OBDEREN4015;
using Avalonia.Platform;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Converters;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;

namespace Power_EvalXpress
{
    public partial class EngineeringOBDEREN4015 : UserControl
    {
        /// <summary>
        /// Each call replaces Content with a freshly built tree, and all bindings in it resolve
        /// against whatever DataContext this control inherits.
        /// </summary>
        private void BuildLayout()
        {
            // Setting a control's Name alone does not make it findable here, because this scope is
            // created by hand; the details text and the upload and download buttons are each
            // registered into it explicitly.
            var nameScope = new NameScope();

            // Left side: register table header and the register groups
            var headerGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("0,300,195,110,410")
            };
            // Column 0 of the header grid is zero-width, so the four cells fill columns 1 to 4 at
            // 300, 195, 110 and 410 pixels.
            Grid.SetRow(headerGrid, 0);
            headerGrid.Children.Add(CreateHeaderCell(1, "Configuration Name", new Thickness(2, 2, 8, 2)));
            headerGrid.Children.Add(CreateHeaderCell(2, "Address (Hex)", new Thickness(2, 2, 8, 2)));
            headerGrid.Children.Add(CreateHeaderCell(3, "Data", new Thickness(2, 2, 8, 2)));
            // The other header cells get an extra right margin of 8, but the last cell uses a
            // uniform margin of 2.
            headerGrid.Children.Add(CreateHeaderCell(4, "Data (Binary) [B15 - B0]", new Thickness(2)));

            // There are two Auto rows and ten star rows. The header takes Auto row 0 and the
            // Alerts group takes Auto row 1, both sized to their content. The other nine groups
            // take star rows 2 to 10 and share the leftover height.
            var registerColumn = new Grid
            {
                Margin = new Thickness(5),
                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
                RowDefinitions = new RowDefinitions("Auto,Auto,*,*,*,*,*,*,*,*,*,*")
            };
            registerColumn.Children.Add(headerGrid);
            // Only Alerts sets wrapInGrid, so its ItemsControl sits inside a Grid inside a
            // ScrollViewer.
            registerColumn.Children.Add(CreateRegisterSection(1, "Alerts (Read Only)", "RegisterMap_alerts", BuildAlertsRow, true, true));
            registerColumn.Children.Add(CreateRegisterSection(2, "Charger Alert Enables (Read/Write)", "RegisterMap_charger_alert_enables", BuildChargerAlertEnablesRow));
            registerColumn.Children.Add(CreateRegisterSection(3, "Charger Settings (Read/Write)", "RegisterMap_charger_settings", BuildChargerSettingsRow));
            // Charger Status passes scrollable as false, so its rows are not wrapped in their own
            // ScrollViewer. The remaining groups use the defaults: scrollable, with no extra grid.
            registerColumn.Children.Add(CreateRegisterSection(4, "Charger Status (Read Only)", "RegisterMap_charger_status", BuildChargerStatusRow, false));
            registerColumn.Children.Add(CreateRegisterSection(5, "Jeita Settings (Read/Write)", "RegisterMap_jeita_settings", BuildJeitaSettingsRow));
            registerColumn.Children.Add(CreateRegisterSection(6, "Switcher Settings (Read/Write)", "RegisterMap_switcher_settings", BuildSwitcherSettingsRow));
            registerColumn.Children.Add(CreateRegisterSection(7, "System Settings (Read/Write)", "RegisterMap_system_settings", BuildSystemSettingsRow));
            registerColumn.Children.Add(CreateRegisterSection(8, "User Alert Enables (Read/Write)", "RegisterMap_user_alert_enables", BuildUserAlertEnablesRow));
            registerColumn.Children.Add(CreateRegisterSection(9, "User Alert Limit (Read/Write)", "RegisterMap_user_alert_limit", BuildUserAlertLimitRow));
            registerColumn.Children.Add(CreateRegisterSection(10, "User Status (Read Only)", "RegisterMap_user_status", BuildUserStatusRow));

            // Horizontal scrolling is needed because the header columns alone are fixed at
            // 300+195+110+410 = 1015 pixels, plus margins.
            var registerScroller = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, Content = registerColumn };
            Grid.SetColumn(registerScroller, 0);
            // Spanning both rows of the main grid lets the register list run the full height,
            // beside both the details panel and the button row.
            Grid.SetRowSpan(registerScroller, 2);

            // Right side: register details
            var detailsText = new TextBlock
            {
                Padding = new Thickness(10),
                Name = "reg_details_textbox",
                TextWrapping = TextWrapping.Wrap
            };
            // Registered so that code can find this text block by name once the scope is attached
            // to the control.
            nameScope.Register("reg_details_textbox", detailsText);

            var detailsBorder = new Border
            {
                BorderThickness = new Thickness(1),
                Height = 400,
                Margin = new Thickness(10),
                CornerRadius = new CornerRadius(10),
                Child = new ScrollViewer { Content = detailsText }
            };
            // The brush is read once here, not tracked as a dynamic resource, so later changes to
            // that resource do not reach this border.
            detailsBorder.SetValue(Border.BorderBrushProperty, FindAppResource("BackgroundBrushGray"));

            var detailsGrid = new Grid();
            Grid.SetColumn(detailsGrid, 1);
            Grid.SetRow(detailsGrid, 0);
            detailsGrid.Children.Add(detailsBorder);

            // Right side: action buttons
            var readButton = CreateToolButton("Read User Status", "Read", "BarlowMedium");
            // The command is looked up by name on the DataContext. If no such property exists, the
            // binding fails and the button has no command.
            readButton.Bind(Button.CommandProperty, new Binding("ReadUserStatusCommand"));

            // The content is a single icon character, which displays as an icon only when the
            // named font resource resolves; the tooltip carries the readable label.
            var uploadButton = CreateToolButton("Upload_Configuration", "\uF249", "remix-icon");
            uploadButton.Name = "uploadButton";
            nameScope.Register("uploadButton", uploadButton);
            uploadButton.Bind(Button.CommandProperty, new Binding("UploadRegistersFromExcelCommand"));

            var downloadButton = CreateToolButton("Download_Configuration", "\uECD9", "remix-icon");
            downloadButton.Name = "downloadButton";
            nameScope.Register("downloadButton", downloadButton);
            // Unlike the other two buttons, download uses a Click handler on this control instead
            // of a bound command.
            downloadButton.Click += ExportButton_Click;

            var buttonPanel = new StackPanel
            {
                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Right,
                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Bottom,
                Margin = new Thickness(5),
                Orientation = Avalonia.Layout.Orientation.Horizontal
            };
            Grid.SetColumn(buttonPanel, 1);
            Grid.SetRow(buttonPanel, 1);
            buttonPanel.Children.Add(readButton);
            buttonPanel.Children.Add(uploadButton);
            buttonPanel.Children.Add(downloadButton);

            // The columns split the width 1.4 to 0.6, so a 1000-pixel width gives 700 for the
            // registers and 300 for details and buttons. The Auto row holds the button panel.
            var mainGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("1.4*,0.6*"),
                RowDefinitions = new RowDefinitions("*,Auto")
            };
            mainGrid.Children.Add(registerScroller);
            mainGrid.Children.Add(detailsGrid);
            mainGrid.Children.Add(buttonPanel);

            var dock = new DockPanel { LastChildFill = true };
            dock.Children.Add(mainGrid);

            var root = new Grid();
            root.Children.Add(dock);
            Content = root;

            // The scope is attached and completed only after every Register call, and after
            // Content holds the finished tree.
            NameScope.SetNameScope(this, nameScope);
            nameScope.Complete();
        }

        /// <summary>
        /// Returns null when there is no current Application; callers pass the result straight into
        /// SetValue.
        /// </summary>
        private static object? FindAppResource(string key) => Application.Current?.FindResource(key);

        /// <summary>
        /// Builds one header label: white bold text on a denim, rounded border, placed in the given
        /// column of the header grid.
        /// </summary>
        private static Border CreateHeaderCell(int column, string text, Thickness margin)
        {
            var label = new Label
            {
                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
                VerticalContentAlignment = Avalonia.Layout.VerticalAlignment.Center,
                FontWeight = FontWeight.Bold,
                Content = text
            };
            label.SetValue(TemplatedControl.ForegroundProperty, FindAppResource("BackgroundBrushWhite"));

            var cell = new Border
            {
                Margin = margin,
                BorderBrush = new ImmutableSolidColorBrush(0xFF808080),
                BorderThickness = new Thickness(0.5),
                Height = 30,
                CornerRadius = new CornerRadius(5),
                Child = label
            };
            cell.SetValue(Border.BackgroundProperty, FindAppResource("BackgroundBrushDenim"));
            Grid.SetColumn(cell, column);
            return cell;
        }

        /// <summary>
        /// Wraps the ItemsControl first in a Grid, if requested, and then in a ScrollViewer, if
        /// requested. Alerts therefore gets ScrollViewer, then Grid, then ItemsControl, while
        /// Charger Status gets the ItemsControl directly.
        /// </summary>
        private static Expander CreateRegisterSection(int row, string title, string itemsPath, Func<Control> buildRow, bool scrollable = true, bool wrapInGrid = false)
        {
            // The template ignores its arguments and calls buildRow for every item. Each row
            // receives its item as DataContext, so the bindings inside the row resolve per item.
            var items = new ItemsControl
            {
                ItemTemplate = new FuncDataTemplate<object>((_, _) => buildRow())
            };
            // itemsPath is resolved against the inherited DataContext, so it must name a
            // collection property there for any rows to appear.
            items.Bind(ItemsControl.ItemsSourceProperty, new Binding(itemsPath));

            Control content = items;
            if (wrapInGrid)
            {
                var grid = new Grid();
                grid.Children.Add(items);
                content = grid;
            }
            if (scrollable)
            {
                content = new ScrollViewer
                {
                    VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                    Content = content
                };
            }

            var expander = new Expander
            {
                Margin = new Thickness(0, 10, 0, 0),
                Padding = new Thickness(3),
                IsExpanded = true,
                Header = new TextBlock
                {
                    FontWeight = FontWeight.SemiBold,
                    Text = title
                },
                Content = new Border
                {
                    Padding = new Thickness(10),
                    Background = new ImmutableSolidColorBrush(0xFFFFFFFF),
                    CornerRadius = new CornerRadius(5),
                    Child = content
                }
            };
            // The denim background is set on the Expander itself, while its content sits in a
            // separate white rounded border.
            expander.SetValue(TemplatedControl.BackgroundProperty, FindAppResource("BackgroundBrushDenim"));
            // The row index refers to the register column's row definitions, where 0 is taken by
            // the header.
            Grid.SetRow(expander, row);
            return expander;
        }

        /// <summary>
        /// Gives every action button the same fixed 60 by 30 size. The fontResource key chooses the
        /// FontFamily, so the same method serves both the text button and the icon buttons.
        /// </summary>
        private static Button CreateToolButton(string toolTip, object content, string fontResource)
        {
            var button = new Button
            {
                Height = 30,
                Width = 60,
                Margin = new Thickness(5),
                BorderBrush = new ImmutableSolidColorBrush(0xFF201D1D),
                HorizontalContentAlignment = Avalonia.Layout.HorizontalAlignment.Center,
                VerticalContentAlignment = Avalonia.Layout.VerticalAlignment.Center,
                BorderThickness = new Thickness(0),
                Content = content
            };
            button.SetValue(TemplatedControl.ForegroundProperty, FindAppResource("BackgroundBrushWhite"));
            button.SetValue(TemplatedControl.FontFamilyProperty, FindAppResource(fontResource));
            button.SetValue(TemplatedControl.CornerRadiusProperty, FindAppResource("DebugCornerRadius"));
            button.SetValue(TemplatedControl.BackgroundProperty, FindAppResource("BackgroundBrushDenim"));
            ToolTip.SetTip(button, toolTip);
            return button;
        }

    } // partial class EngineeringOBDEREN4015

}
