/*
 * Builds the coulomb counter page on the OBDEREN4015 root it is given, and hands its Start, Stop
 * and Reset buttons and the prescale box's Enter key straight to the view model.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Power_EvalXpress.OBDEREN4015;

namespace Power_EvalXpress;

/// <summary>
/// Coulomb counter page: start/stop/reset, prescale, Q in counts and percent, the Q0/Q100 marks
/// and their alert limits, over CoulombCounterOBDEREN4015ViewModel.
/// </summary>
public partial class CoulombCounterOBDEREN4015 : UserControl
{
    /// <summary>
    /// Kept so each handler reaches the view model the page binds to.
    /// </summary>
    private readonly CoulombCounterOBDEREN4015ViewModel viewModel;

    public CoulombCounterOBDEREN4015(RootViewModelOBDEREN4015 root)
    {
        InitializeComponent();
        viewModel = new CoulombCounterOBDEREN4015ViewModel(root);
        DataContext = viewModel;
        viewModel.IsUILoaded = true;
    }

    private void StartButton_Click(object sender, RoutedEventArgs e) => viewModel.StartCoulombCounter();

    private void StopButton_Click(object sender, RoutedEventArgs e) => viewModel.StopCoulombCounter();

    private void ResetButton_Click(object sender, RoutedEventArgs e) => viewModel.ResetCoulombCounter();

    private void PrescaleTextBox_KeyDown(object sender, KeyEventArgs e)
    {
        // Only Enter commits the prescale; other keys are left to the box.
        if (e.Key == Key.Enter)
        {
            viewModel.Update_QPrescaleDecimalTextBox();
        }
    }
}
