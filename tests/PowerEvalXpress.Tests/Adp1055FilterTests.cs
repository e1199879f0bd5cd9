/*
 * Tests the Filter page by loading the full-bridge defaults, writing raw pole bytes to the
 * simulated chip at 0xFE03 and 0xFE0B, and opening the page through Setup's filter command.
 * Handles are moved with real mouse events on the headless window. Edits reach the chip only after
 * root.ApplyCommand, so register values are read back after it.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Power_EvalXpress;
using Power_EvalXpress.Views;
using Xunit;

namespace PowerEvalXpress.Tests;

/// <summary>
/// The ADP1055 Filter page, opened from the Setup page on the Aardvark stand-in's chip loaded with
/// the full-bridge defaults (150 kHz).
/// </summary>
public class Adp1055FilterTests
{
    private static int Chip(int code)
    {
        int value = 0;
        // Bits 7..0 of the register are read, so only its low byte is returned.
        md_Aardvark_RALDAREN.I2C(0, code, "R", 7, 0, ref value);
        return value;
    }

    private static async Task<(RootViewModelADP1055, FilterSettings)> OpenFilter(int pole1, int pole3)
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(true);
        await root.LoadSettingsCommand.ExecuteAsync(Path.Combine(AppContext.BaseDirectory, "FullBridge_DefaultValues.55s"));
        // The pole bytes go in after the settings file is loaded, so the page, built next, reads
        // these values.
        md_Aardvark_RALDAREN.I2C(0, 0xFE03, "W", 7, 0, ref pole1);
        md_Aardvark_RALDAREN.I2C(0, 0xFE0B, "W", 7, 0, ref pole3);
        ((SetUpViewModel)root.Page.DataContext).FilterSettingCommand.Execute(null);
        var page = Assert.IsType<FilterSettings>(root.Page);
        // Layout must run before any drag, or TranslatePoint has no positions to map.
        TopLevel.GetTopLevel(page).UpdateLayout();
        return (root, page);
    }

    // Presses on a handle's centre, moves by (dx, dy) in plot pixels and lets go.
    private static void Drag(FilterSettings page, string handle, double dx, double dy)
    {
        var window = (Window)TopLevel.GetTopLevel(page);
        var plot = page.FindControl<Canvas>("FullCanvas");
        var knob = page.FindControl<Canvas>(handle);
        // The handle's centre, taken from its set Width and Height, expressed in the plot canvas's
        // coordinates.
        Point centre = knob.TranslatePoint(new Point(knob.Width / 2, knob.Height / 2), plot).Value;
        // Mouse events on the window need window coordinates, so both ends of the move are
        // translated out of the plot.
        Point from = plot.TranslatePoint(centre, window).Value, to = plot.TranslatePoint(centre + new Point(dx, dy), window).Value;
        window.MouseDown(from, MouseButton.Left);
        window.MouseMove(to);
        window.MouseUp(to, MouseButton.Left);
    }

    [AvaloniaFact]
    public async Task OpeningDrawsTheChipsFilterAndEachModeShowsItsOwnHandles()
    {
        (_, FilterSettings page) = await OpenFilter(0x60, 0xA0);
        var filter = (FilterSettingViewModel)page.DataContext;

        Assert.True(page.FindControl<Canvas>("MainCanvas").Children.Count > 100);
        // In mode 0 the HF pole handle sits at the x of the pole read from 0xFE03 (0x60); in mode
        // 2, at the pole from 0xFE0B (0xA0).
        Assert.Equal(filter.F_2_X(md_Conversion.R_2_PF(0, 0x60 / 256f)), filter.HFGFLeft + 28, 3);
        Assert.True(page.FindControl<Canvas>("CndEFCanvas").IsVisible);

        filter.FilterMode = 1;
        Assert.False(page.FindControl<Canvas>("CndEFCanvas").IsVisible);
        filter.FilterMode = 2;
        Assert.True(page.FindControl<Canvas>("CndEFCanvas").IsVisible);
        Assert.Equal(filter.F_2_X(md_Conversion.R_2_PF(0, 0xA0 / 256f)), filter.HFGFLeft + 28, 3);
    }

    [AvaloniaFact]
    public async Task DraggingTheZeroHandleWritesThatZeroFrequency()
    {
        (RootViewModelADP1055 root, FilterSettings page) = await OpenFilter(0x80, 0x80);
        var filter = (FilterSettingViewModel)page.DataContext;
        // On the rising part of the curve, 500 Hz lies 20 dB a decade below the HF gain at the pole.
        float gain = (float)(md_Declarations.HFGain[0, 0] - 20 * Math.Log10(md_Declarations.PoleFreq[0, 0] / 500));

        // dy moves the handle's centre (ZFTop + 15) onto the y of that gain, with x unchanged.
        Drag(page, "CndZFCanvas", 0, filter.Db_2_Y(gain) - (filter.ZFTop + 15));
        Assert.Contains("Filter", root.ChangedRegisterValue);
        root.ApplyCommand.Execute(null);

        int zero = Chip(0xFE02);
        // The width of one register step at the chip's code, used as the allowed rounding error
        // around 500 Hz.
        float step = md_Conversion.R_2_ZF(0, zero / 256f) - md_Conversion.R_2_ZF(0, (zero + 1) / 256f);
        Assert.InRange(md_Conversion.R_2_ZF(0, zero / 256f), 500 - step, 500 + step);
    }

    [AvaloniaFact]
    public async Task APoleHandleDraggedPastItsRangeStopsAtTheHighestPole()
    {
        (RootViewModelADP1055 root, FilterSettings page) = await OpenFilter(0x80, 0x80);

        // 2000 pixels lies well past the plot's right edge, so the pole is held at its limit.
        Drag(page, "CndHFGFCanvas", 2000, 0);
        root.ApplyCommand.Execute(null);

        // 0.2265625 x 256: the highest pole frequency the handle's range allows.
        Assert.Equal(58, Chip(0xFE03));
        Assert.False(page.FindControl<Label>("ReadingLbl").IsVisible);
    }
}
