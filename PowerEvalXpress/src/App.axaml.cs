using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;

namespace Power_EvalXpress;

public partial class App : Application
{
    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            desktop.MainWindow = CreateMainWindow();
        }
        base.OnFrameworkInitializationCompleted();
    }

    /// <summary>
    /// Creates the main window's view model, registers it as DataContextLocator.windows[0] (every
    /// page finds its product root there) and returns the window showing it.
    /// </summary>
    public static MainWindow CreateMainWindow()
    {
        var viewModel = new MainWindowViewModel();
        DataContextLocator.windows.Clear();
        DataContextLocator.windows.Add(viewModel);
        md_Declarations.window = new MainWindow { DataContext = viewModel };
        return md_Declarations.window;
    }
}
