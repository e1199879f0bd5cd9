using System;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.VisualTree;
using Power_EvalXpress;
using Xunit;

namespace PowerEvalXpress.Tests;

/// <summary>
/// The ADP1055 PWM &amp; SR page on the Aardvark stand-in's chip: reading the edges, the edge
/// calculations of the topologies, and moving edges (drag, dead-time step) back to the chip.
/// </summary>
public class Adp1055PwmAndSrTests
{
    private const int OUTA_RISE = 0xFE0D, OUTB_RISE = 0xFE0F, OUTB_FALL = 0xFE10;

    // Starts on Setup with the settings file of a topology and the chip switching at 100 kHz
    // (FREQUENCY_SWITCH 400 x 2^-2: a 10 us period), then opens the page from Setup's button.
    private static async Task<(RootViewModelADP1055, PWMAndSR, PWMAndSRViewModel)> OpenPage(string settings, Action writeChip = null)
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(true);
        await root.LoadSettingsCommand.ExecuteAsync(System.IO.Path.Combine(AppContext.BaseDirectory, settings));
        md_Declarations.Freq_Val[2, 0] = -2;
        md_Declarations.Freq_Val[3, 0] = 400;
        md_Conversion.Set_Val("SwitchFreq", 0, true);
        writeChip?.Invoke();
        md_Declarations.SWDT_FB = md_Declarations.SRDT_FB = 0.1;
        md_Declarations.PADT = md_Declarations.APDT = md_Declarations.SRDT_PSFB = 0.1;

        ((SetUpViewModel)root.Page.DataContext).PWMAndSRCommand.Execute(null);

        var page = Assert.IsType<PWMAndSR>(root.Page);
        page.UpdateLayout();
        return (root, page, (PWMAndSRViewModel)page.DataContext);
    }

    private static float OnChip(int command)
    {
        int steps = 0;
        md_Aardvark_RALDAREN.I2C(0, command, "R", 15, 4, ref steps);
        return steps * 0.005f;
    }

    private static void Click(Control control, double dx = 0)
    {
        var window = (Window)TopLevel.GetTopLevel(control);
        Point center = control.TranslatePoint(new Point(control.Bounds.Width / 2, control.Bounds.Height / 2), window).Value;
        window.MouseDown(center, MouseButton.Left);
        window.MouseMove(center + new Point(dx, 0), RawInputModifiers.LeftMouseButton);
        window.MouseUp(center + new Point(dx, 0), MouseButton.Left);
    }

    [AvaloniaFact]
    public async Task OpeningThePageDrawsTheEdgesOfTheChipOverItsPeriod()
    {
        // Custom topology: the page shows the edges as the chip holds them.
        var (root, page, vm) = await OpenPage("Custom_DefaultValues.55s", () =>
        {
            md_Declarations.OUTA_T[0, 0] = 1.5f;
            md_Declarations.OUTA_T[1, 0] = 4f;
            md_Declarations.SR1_T[0, 0] = 6f;
            md_Declarations.SR1_T[1, 0] = 1f;
            // Sense bits (0xFE56): OUTD and OUTB by the lower bit, OUTB's upper one too, OUTC by
            // the upper bit only, OUTA by neither.
            md_Declarations.Duty_bal_ES[0] = 0x01 | 0x04 | 0x40 | 0x20;
            foreach (string edge in new[] { "OUTA_R", "OUTA_F", "SR1_R", "SR1_F", "Duty_val_edge" })
            {
                md_Conversion.Set_Val(edge, 0, true);
            }
        });

        Assert.Equal(10, vm.SwitchingPeriod, 3);
        Assert.Equal(("1.5", "4"), (vm.OUTA_PWM.RiseTime, vm.OUTA_PWM.FallTime));
        // 344 pixels a period: OUTA is high from 51.6 to 137.6; SR1 (rising after falling) is
        // high at the period's start, low from 34.4 to 206.4.
        Assert.Equal((51.6, 5), (Math.Round(vm.Point_Mid1Start.X, 3), vm.Point_Mid1Start.Y));
        Assert.Equal(137.6, vm.Point_Mid1End.X, 3);
        Assert.Equal(new Point(0, 5), vm.Point_SR1Start);
        Assert.Equal((34.4, 30), (Math.Round(vm.Point_Mid1SR1Start.X, 3), vm.Point_Mid1SR1Start.Y));
        Assert.Equal(51.6, Canvas.GetLeft(page.FindControl<Line>("OutA_line1")), 3);
        Assert.Equal(FeatureList.ADP1055PWM, root.Feature);
        // Lower bit Positive (0), upper bit Negative (1), neither Disabled (2).
        Assert.Equal((2, 0, 1, 0), (vm.SensingOUTAContentIndex, vm.SensingOUTBContentIndex, vm.SensingOUTCContentIndex, vm.SensingOUTDContentIndex));
    }

    [AvaloniaTheory]
    [InlineData("FullBridge_DefaultValues.55s", new[] { 5.1f, 5.1f, 0.1f, 0.1f, 0.1f, 0.1f, 5.1f, 5.1f, 0.2f, 0f, 5.2f, 5f })]
    [InlineData("PhaseShiftBridgeRegMap.55s", new[] { 5f, 9.9f, 0f, 4.9f, 5.1f, 0f, 0.1f, 5f, 5.1f, 0f, 0.1f, 5f })]
    public async Task TheTopologyPlacesTheEdgesByItsDeadTimes(string settings, float[] edges)
    {
        // All dead times 0.1 us, period 10 us.
        var (root, page, vm) = await OpenPage(settings);

        float[] shown = new[] { vm.OUTA_PWM, vm.OUTB_PWM, vm.OUTC_PWM, vm.OUTD_PWM, vm.SR1_PWM, vm.SR2_PWM }
            .SelectMany(wave => new[] { float.Parse(wave.RiseTime), float.Parse(wave.FallTime) }).ToArray();
        Assert.Equal(edges, shown);
    }

    [AvaloniaFact]
    public async Task DraggingAnEdgeHandleOneStepWritesTheEdgeOnApply()
    {
        var (root, page, vm) = await OpenPage("Custom_DefaultValues.55s", () =>
        {
            md_Declarations.OUTA_T[0, 0] = 1.5f;
            md_Conversion.Set_Val("OUTA_R", 0, true);
        });
        Rectangle handle = page.GetVisualDescendants().OfType<Rectangle>().First(rect => rect.DataContext == vm.SideArrowItems[0]);

        // One 5 ns step is 0.172 pixels of the 344-pixel, 10 us period.
        Click(handle, 0.005 * 34.4);

        Assert.Equal("1.505", vm.OUTA_PWM.RiseTime);
        Assert.Equal(1.505 * 34.4, vm.OUTA1, 3);
        Assert.Equal(1.5f, OnChip(OUTA_RISE), 3);
        root.ApplyCommand.Execute(null);
        Assert.Equal(1.505f, OnChip(OUTA_RISE), 3);

        // Dragged past the period's end, the edge stops at the end.
        Click(handle, 400);
        Assert.Equal("10", vm.OUTA_PWM.RiseTime);

        // The OUTB row's TF right arrow steps OUTB's falling edge, queued for Apply.
        float fall = OnChip(OUTB_FALL);
        PWM_TrTfSidePanel outB = page.GetVisualDescendants().OfType<PWM_TrTfSidePanel>().ElementAt(1);
        Click(outB.GetVisualDescendants().OfType<Button>().Single(button => "TfRight".Equals(button.CommandParameter)));
        Assert.Equal(fall + 0.005f, float.Parse(vm.OUTB_PWM.FallTime), 3);
        Assert.Equal(fall, OnChip(OUTB_FALL), 3);
        root.ApplyCommand.Execute(null);
        Assert.Equal(fall + 0.005f, OnChip(OUTB_FALL), 3);
    }

    [AvaloniaFact]
    public async Task TheSwitchDeadTimeStepMovesTheBridgeEdgesOnTheChip()
    {
        var (root, page, vm) = await OpenPage("FullBridge_DefaultValues.55s");

        Click(page.FindControl<Button>("SWDTRight"));

        Assert.Equal("0.105us", vm.SWDTDelay);
        Assert.Equal(("0.105", "5.105", "0.205"), (vm.OUTB_PWM.RiseTime, vm.OUTA_PWM.RiseTime, vm.SR1_PWM.RiseTime));
        Assert.Equal(0.105 * 34.4, Canvas.GetLeft(page.FindControl<Line>("OutB_line1")), 3);
        root.ApplyCommand.Execute(null);
        Assert.Equal(0.105f, OnChip(OUTB_RISE), 3);
        Assert.Equal(5.105f, OnChip(OUTA_RISE), 3);

        // Not below zero.
        for (int i = 0; i < 25; i++)
        {
            vm.LeftRightBtnFBOUTlick("Left");
        }
        Assert.Equal("0us", vm.SWDTDelay);
    }
}
