using Avalonia.Controls;

namespace Power_EvalXpress;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }
}
