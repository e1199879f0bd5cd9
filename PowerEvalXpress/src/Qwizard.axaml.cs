/*
 * A wizard window step whose Next button opens a 600x400 Qwizard2, shows it and closes itself,
 * while Cancel just closes.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Power_EvalXpress;

public partial class Qwizard : Window
{
    /// <summary>
    /// Reads the first entry of DataContextLocator.windows at construction; the "as" cast leaves
    /// null if that entry is not a MainWindowViewModel.
    /// </summary>
    private MainWindowViewModel mainWindow = DataContextLocator.windows[0] as MainWindowViewModel;
    
    public Qwizard()
    {
        InitializeComponent();
        SizeChanged += (sender, e) =>
        {
            var clientAreaWidth = ClientSize.Width;
        };
    }

    private void NextButton_Click(object? sender, RoutedEventArgs e)
    {
        Qwizard2 qw2 = new Qwizard2();
        qw2.Title = "Coulomb counter set up wizard for demo board DC2039A";
        qw2.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        qw2.Width = 600;
        qw2.Height = 400;
        qw2.Show();
        // Runs after Show, so the next step is already open when this one closes.
        Close();
    }
    private void CancelButton_Click(object? sender, RoutedEventArgs e)
    {
        Close();
    }
}
