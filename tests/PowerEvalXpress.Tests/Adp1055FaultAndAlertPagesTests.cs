using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Power_EvalXpress;
using Xunit;

namespace PowerEvalXpress.Tests;

/// <summary>
/// The ADP1055 Trim, Monitor, Fault response, PGOOD and SMBALERT pages, opened where the program
/// opens them (Setup's buttons, the side menu) on the Aardvark stand-in's chip.
/// </summary>
public class Adp1055FaultAndAlertPagesTests
{
    private static readonly string FullBridge = Path.Combine(AppContext.BaseDirectory, "FullBridge_DefaultValues.55s");

    private static async Task<RootViewModelADP1055> StartWithDefaults()
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(true);
        await root.LoadSettingsCommand.ExecuteAsync(FullBridge);
        return root;
    }

    private static SetUpViewModel Setup(RootViewModelADP1055 root)
    {
        return (SetUpViewModel)Assert.IsType<SetUp>(root.Page).DataContext;
    }

    private static int Read(int code, int hiBit = 15, int loBit = 0)
    {
        int value = 0;
        md_Aardvark_RALDAREN.I2C(0, code, "R", hiBit, loBit, ref value);
        return value;
    }

    private static void Write(int code, int hiBit, int loBit, int value)
    {
        md_Aardvark_RALDAREN.I2C(0, code, "W", hiBit, loBit, ref value);
    }

    private static double Linear(int code)
    {
        int exponent = 0, mantissa = 0;
        return md_Conversion.Men_Exp_Val(Read(code), ref exponent, ref mantissa);
    }

    private static int SmbalertMask(int statusCode)
    {
        int mask = 0;
        md_Aardvark_RALDAREN.SMBALERT_Read(0, statusCode, ref mask);
        return mask;
    }

    // VIN_SCALE_MONITOR as the board values give it: 1 / (N1 * (R6 + R7) / R7 / N2), R6 being the
    // trimmed Board_trim[1].
    private static double VinScale()
    {
        return 1 / (md_Declarations.Board[1, 0] * ((md_Declarations.Board_trim[1, 0] + md_Declarations.Board[30, 0]) / md_Declarations.Board[30, 0]) / md_Declarations.Board[2, 0]);
    }

    [AvaloniaFact]
    public async Task TrimTakesTheMeterValueIntoTheInputVoltageScale()
    {
        RootViewModelADP1055 root = await StartWithDefaults();
        Setup(root).TrimSettingCommand.Execute(null);
        var trim = (TrimSettingViewModel)Assert.IsType<TrimSetting>(root.Page).DataContext;
        double nominal = Linear(0xFE58);
        Assert.Equal(VinScale(), nominal, 3);

        using (var boxes = new MessageBoxes())
        {
            // A blank entry is read as 0: no trim.
            trim.TIVolClickCommand.Execute(null);
            boxes.Answer("Enter measured input Voltage on the meter", "", "OkButton");
            Assert.Empty(root.ChangedRegisterValue);

            trim.TIVolClickCommand.Execute(null);
            boxes.Answer("Enter measured input Voltage on the meter", "48.5", "OkButton");
            // The chip's readings stay where they are, so the value lies outside them.
            boxes.Answer("The Nomial register value is outside the expected value. Do you want to over-write the value?", null, "OkButton");
        }

        Assert.Contains("VIN_Scale_Monitor", root.ChangedRegisterValue);
        root.ApplyCommand.Execute(null);
        Assert.NotEqual(nominal, Linear(0xFE58), 3);
        Assert.Equal(VinScale(), Linear(0xFE58), 3);

        // Cancel on the warning writes back the scale of the trim in use and keeps that trim.
        double trimmed = md_Declarations.Board_trim[1, 0];
        using (var boxes = new MessageBoxes())
        {
            trim.TIVolClickCommand.Execute(null);
            boxes.Answer("Enter measured input Voltage on the meter", "49.5", "OkButton");
            boxes.Answer("The Nomial register value is outside the expected value. Do you want to over-write the value?", null, "Cancel");
        }
        root.ApplyCommand.Execute(null);
        Assert.Equal(trimmed, md_Declarations.Board_trim[1, 0]);
        Assert.Equal(VinScale(), Linear(0xFE58), 3);

        // So does Cancel on the input current's warning: IIN_CAL_GAIN (0xFE59) takes
        // N1 * trim / N2 again.
        double currentTrim = md_Declarations.Board_trim[0, 0];
        using (var boxes = new MessageBoxes())
        {
            trim.TICurrClickCommand.Execute(null);
            boxes.Answer("Enter measured input Current on the meter", "2", "OkButton");
            boxes.Answer("The Nomial register value is outside the expected value. Do you want to over-write the value?", null, "Cancel");
        }
        root.ApplyCommand.Execute(null);
        Assert.Equal(currentTrim, md_Declarations.Board_trim[0, 0]);
        Assert.Equal(md_Declarations.Board[9, 0] * currentTrim / md_Declarations.Board[10, 0], Linear(0xFE59), 3);
    }

    [AvaloniaFact]
    public async Task MonitorWritesTheScaleOfAChangedComponent()
    {
        RootViewModelADP1055 root = await StartWithDefaults();
        // Setup takes R7 without writing the input voltage scale.
        Setup(root).R7Input = "2";
        double before = Linear(0xFE58);

        root.Features.Single(item => item.Name == "Monitor").Selected = true;

        var monitor = (MonitorViewModel)Assert.IsType<Monitor>(root.Page).DataContext;
        Assert.Equal("2", monitor.R7Input);
        Assert.NotEqual(before, Linear(0xFE58), 3);
        Assert.Equal(VinScale(), Linear(0xFE58), 3);
    }

    [AvaloniaFact]
    public async Task FaultResponseShowsTheChipAndWritesAChangedRow()
    {
        RootViewModelADP1055 root = await StartWithDefaults();
        // VOUT_OV_FAULT_RESPONSE (0x41): retry time 3 (bits 2..0).
        Write(0x41, 2, 0, 3);
        Setup(root).FaultResponseCommand.Execute(null);
        var page = Assert.IsType<FaultResponse>(root.Page);
        var fault = (FaultResponseViewModel)page.DataContext;
        md_Declarations.window.UpdateLayout();
        RowData vout_ov = fault.VoltageFault[0], vout_uv = fault.VoltageFault[2];
        Assert.Equal(3, vout_ov.SelectedIndexTime);

        // A change undone by Reset stays off the chip.
        vout_ov.SelectedIndexFault = 1;
        fault.ResetButtonClickCommand.Execute(null);
        Assert.Equal(0, vout_ov.SelectedIndexFault);

        // P3 on VOUT_OV, P7 on VOUT_UV; a P7 output unchecked keeps both.
        vout_ov.SelectedIndexFault = 2;
        vout_uv.SelectedIndexFault = 3;
        fault.Ckb_Mask1 = false;
        Assert.Equal(2, vout_ov.SelectedIndexFault);
        Assert.Equal(3, vout_uv.SelectedIndexFault);
        Assert.StartsWith("P7. Disable OUT2/3/4, SR1/2", vout_uv.CmbItemsFault[3]);

        fault.ApplyChangesCommand.Execute(null);
        root.ApplyCommand.Execute(null);

        Assert.Equal(2, Read(0x41, 7, 6));
        Assert.Equal(3, Read(0x41, 2, 0));
        Assert.Equal(3, Read(0x45, 7, 6));
        Assert.Equal(1, Read(0xFE3D, 0, 0));
        // The current rows were left alone: their responses are still what the chip held.
        Assert.Equal(0, Read(0x4C, 7, 6));
        Assert.Equal(0, Read(0x5C, 7, 6));
        Assert.Equal(0, Read(0xFE38, 7, 6));
    }

    [AvaloniaFact]
    public async Task PgoodSwitchesWriteTheirOwnMaskOnly()
    {
        RootViewModelADP1055 root = await StartWithDefaults();
        Write(0xFE44, 15, 0, 0x8000);
        Setup(root).PGOODCommand.Execute(null);
        var pgood = (PGOODSettingsViewModel)Assert.IsType<PGOODSettings>(root.Page).DataContext;
        // Built from the chip, writing nothing.
        Assert.True(pgood.Switches1_pgood[15].IsSelected);
        Assert.Empty(root.ChangedRegisterValue);

        pgood.Switches1_pgood[0].IsSelected = true;
        pgood.Switches_pgood[3].IsSelected = true;
        pgood.Ondebounce2 = 1;

        Assert.DoesNotContain("SMBALERT", root.ChangedRegisterValue);
        root.ApplyCommand.Execute(null);
        Assert.Equal(0x8001, Read(0xFE44));
        Assert.Equal(0x0008, Read(0xFE45));
        Assert.Equal(1, Read(0xFE43, 5, 4));
        Assert.Equal(0, SmbalertMask(128));
    }

    [AvaloniaFact]
    public async Task SmbalertSwitchesWriteTheMaskOfTheirStatusBit()
    {
        RootViewModelADP1055 root = await StartWithDefaults();
        // STATUS_VOUT's mask: VOUT_OV_FAULT (bit 7) set.
        int word = 0x80 * 256 + 122;
        md_Aardvark_RALDAREN.I2C(0, 27, "W", 15, 0, ref word);
        Setup(root).SMBAlertCommand.Execute(null);
        var smbalert = (SMBALERTSettingsViewModel)Assert.IsType<SMBALERTSettings>(root.Page).DataContext;
        // Built from the chip, writing nothing.
        Assert.True(smbalert.Switches1[15].IsSelected);
        Assert.Equal(0, SmbalertMask(128));

        // GPIO1 of STATUS_MFR_SPECIFIC (bit 4).
        smbalert.Switches[4].IsSelected = true;
        Assert.Equal(0, SmbalertMask(128));
        root.ApplyCommand.Execute(null);

        Assert.Equal(0x10, SmbalertMask(128));
        Assert.Equal(0x80, SmbalertMask(122));
    }

    /// <summary>
    /// Answers the Trim page's message boxes. MsBox shows a box only under a desktop lifetime,
    /// which the headless test app has none of: one, not started, stands in meanwhile.
    /// </summary>
    private sealed class MessageBoxes : IDisposable
    {
        private static readonly FieldInfo Lifetime = typeof(Application).GetField("_applicationLifetime", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly List<Window> Opened = new List<Window>();

        static MessageBoxes()
        {
            Window.WindowOpenedEvent.AddClassHandler(typeof(Window), (sender, e) => Opened.Add((Window)sender));
        }

        public MessageBoxes()
        {
            Lifetime.SetValue(Application.Current, new ClassicDesktopStyleApplicationLifetime());
        }

        /// <summary>
        /// Waits for the box that says message, types input (if any) and clicks the named button.
        /// </summary>
        public void Answer(string message, string input, string button)
        {
            Dispatcher.UIThread.RunJobs();
            Window box = Opened.Last(window => window.IsVisible);
            box.UpdateLayout();
            Assert.Contains(box.GetVisualDescendants().OfType<TextBox>(), text => text.Text == message);
            if (input != null)
            {
                box.GetVisualDescendants().OfType<TextBox>().Single(text => !text.IsReadOnly && text.IsEffectivelyVisible).Text = input;
            }
            Button ok = box.GetVisualDescendants().OfType<Button>().Single(item => item.Name == button || item.Content as string == button);
            Point center = ok.TranslatePoint(new Point(ok.Bounds.Width / 2, ok.Bounds.Height / 2), box).Value;
            box.MouseDown(center, MouseButton.Left);
            box.MouseUp(center, MouseButton.Left);
            Dispatcher.UIThread.RunJobs();
        }

        public void Dispose()
        {
            Lifetime.SetValue(Application.Current, null);
        }
    }
}
