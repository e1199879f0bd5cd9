using Avalonia;
using Avalonia.Headless;
using Power_EvalXpress;

[assembly: AvaloniaTestApplication(typeof(PowerEvalXpress.Tests.TestApp))]
// The tests share the program's static state (md_Declarations): one at a time, none interleaved.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PowerEvalXpress.Tests;

/// <summary>
/// Runs every [AvaloniaFact] on the program's own App (its theme and resources), headless.
/// </summary>
public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>()
        .WithInterFont()
        .UseHeadless(new AvaloniaHeadlessPlatformOptions());
}
