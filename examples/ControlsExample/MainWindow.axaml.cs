/*
 * Shows a message box from a button click and writes its result, or the licence refusal message,
 * into the Outcome text.
 */
using System.ComponentModel;
using Avalonia.Controls;
using Avalonia.Interactivity;
using QuaneniaSoftware.UI.Avalonia.Controls;

namespace ControlsExample;

public partial class MainWindow : Window
{
	public MainWindow() => InitializeComponent();

	// MessageBox is one of the licence-checked controls: with no licence it is refused.
	private async void ShowMessageBox_Click(object? sender, RoutedEventArgs e)
	{
		try
		{
			var result = await MessageBox.Show(this, "Hello from the controls library.", "Controls example", MessageBoxButtons.OK, MessageBoxImage.Information);
			Outcome.Text = $"MessageBox returned {result}.";
		}
		catch (LicenseException ex)
		{
			Outcome.Text = $"Refused by the licence check: {ex.Message}";
		}
	}
}
