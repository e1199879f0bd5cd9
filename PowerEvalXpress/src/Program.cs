/*
 * Main configures Avalonia for App with platform detection, Inter font and trace logging, then
 * runs the classic desktop lifetime.
 */
using Avalonia;
using System;

namespace Power_EvalXpress;

class Program
{
    [STAThread]
    public static void Main(string[] args) => BuildAvaloniaApp()
        .StartWithClassicDesktopLifetime(args);
    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            .LogToTrace();
}
