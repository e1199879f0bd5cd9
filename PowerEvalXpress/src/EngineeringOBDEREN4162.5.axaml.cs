/*
 * Builds register rows in code for the user control. Each row is a five-column grid whose controls
 * bind by path to the data context the row inherits, showing a select button, a name, read-only
 * address and value boxes, and a BinaryDisplay of the value. The two builders differ only in
 * whether the bit display's RW property is also fed from RegisterAdd. The constructor loads the
 * markup before it sets BinData to zero.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Media;
using Material.Icons;
using Material.Icons.Avalonia;
using Avalonia.Controls.Converters;
using Avalonia.Data.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using Avalonia.Data;
using Avalonia.Interactivity;
using System.Numerics;
using Avalonia.Remote.Protocol.Viewport;
using SkiaSharp;
using CommunityToolkit.Mvvm.Input;
using MsBox.Avalonia.Dto;
using Tmds.DBus.Protocol;
using System.Security.AccessControl;
using System.Security.Policy;
using Avalonia.Input;
using Avalonia.Layout;

namespace Power_EvalXpress
{
    public partial class EngineeringOBDEREN4162 : UserControl
    {
        public EngineeringOBDEREN4162()
        {
            InitializeComponent();
            BinData = 0;
        }

        /// <summary>
        /// Puts the caret after the last character when the box takes focus; null text gives index
        /// 0.
        /// </summary>
        private void TextBox_GotFocus(object sender, GotFocusEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                textBox.CaretIndex = textBox.Text?.Length ?? 0;
            }
        }

        private Control BuildRegisterRow()
        {
            return CreateRegisterRow(false);
        }

        private Control BuildRegisterRowWithAccess()
        {
            return CreateRegisterRow(true);
        }

        /// <summary>
        /// The bindings name no Source, so they resolve against the inherited DataContext, which
        /// should expose SelectCommand, Name, RegisterAdd, BinData and ReservedBits.
        /// </summary>
        private Control CreateRegisterRow(bool bindAccess)
        {
            // The columns are a fixed 30 px for the button, three Auto columns that size to the
            // 240, 190 and 100 px controls, and a star column for the bit display.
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
            // Only the address box gets the caret handler.
            addressBox.GotFocus += TextBox_GotFocus;
            // The box is read-only, so the user cannot type a value that would flow back through
            // this TwoWay binding.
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

            var bits = new BinaryDisplay
            {
                Width = 400,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(bits, 4);
            bits.Bind(BinaryDisplay.ReservedBitsProperty, new Binding("ReservedBits"));
            // The value box binds the same BinData source, so the number and its bits stay in
            // step, and changes from the display can write back.
            bits.Bind(BinaryDisplay.ValueProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
            if (bindAccess)
            {
                // RW takes the address string itself. Without bindAccess, RW stays null.
                bits.Bind(BinaryDisplay.RWProperty, new Binding("RegisterAdd"));
            }
            grid.Children.Add(bits);

            return grid;
        }
    }
}
