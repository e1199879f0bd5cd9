using Avalonia;
using Avalonia.Headless;
using Power_EvalXpress;

[assembly: AvaloniaTestApplication(typeof(PowerEvalXpress.Tests.TestApp))]
// One application for the run: setting the headless platform up again for each test can meet the last one's render loop.
[assembly: AvaloniaTestIsolation(AvaloniaTestIsolationLevel.PerAssembly)]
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
