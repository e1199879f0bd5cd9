/*
 * Code-behind for an Avalonia user control that loads its XAML and can also build register rows in
 * code. Each row is a five-column grid whose controls bind by path to the row's data context: a
 * select command, a name, an address, a value and a bit view. The focus handler is attached to the
 * address box so that focusing it puts the caret after the last character.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Power_EvalXpress;
using Power_EvalXpress.ViewModels;

namespace Power_EvalXpress
{
    public partial class EngineeringOBDEREN4015 : UserControl
    {
        public EngineeringOBDEREN4015()
        {
			this.InitializeComponent();
		}

		private void ToggleButton_Click(object? sender, RoutedEventArgs e)
		{
			
		}

		private void TextBox_GotFocus(object? sender, GotFocusEventArgs e)
		{
			if (sender is TextBox textBox)
			{
				textBox.CaretIndex = int.MaxValue; // Move the caret to the end
			}
		}

		/// <summary>
		/// Builds one register row: select button, name, address, value and bit display.
		/// </summary>
		private Control CreateRegisterRow()
		{
			// The 30-pixel column holds the button, the three Auto columns size to the fixed-width
			// controls, and the star column gives the bit display whatever width remains.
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
			// These bindings name no source, so they resolve against the DataContext the grid
			// inherits, and the row stays empty until that is a register item.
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
			// BinData is bound two-way here and on the value box, so a value the bit display
			// writes back reaches the view model and from there the value box.
			binaryDisplay.Bind(BinaryDisplay.ValueProperty, new Binding("BinData") { Mode = BindingMode.TwoWay });
			// RW takes the register address as its source.
			binaryDisplay.Bind(BinaryDisplay.RWProperty, new Binding("RegisterAdd"));
			grid.Children.Add(binaryDisplay);

			return grid;
		}
	}
}
