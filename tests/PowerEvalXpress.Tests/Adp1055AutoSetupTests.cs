using System;
using System.IO;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Power_EvalXpress;
using Power_EvalXpress.Views;
using Xunit;

namespace PowerEvalXpress.Tests;

/// <summary>
/// The ADP1055 Auto Setup page, opened from the side menu: its four-panel wizard and the All
/// button, on the Aardvark stand-in's simulated chip.
/// </summary>
public class Adp1055AutoSetupTests
{
    private static readonly string FullBridge = Path.Combine(AppContext.BaseDirectory, "FullBridge_DefaultValues.55s");

    // The Setup page with the full-bridge defaults loaded (12 V out), then the Auto Setup page.
    private static async Task<(RootViewModelADP1055, AutoSetupViewModel)> OpenAutoSetup()
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(true);
        await root.LoadSettingsCommand.ExecuteAsync(FullBridge);
        root.Feature = FeatureList.ADP1055AutoSetup;
        return (root, (AutoSetupViewModel)Assert.IsType<AutoSetup>(root.Page).DataContext);
    }

    // Panels 1 and 2 filled in and passed: 48 V in, 5 V / 20 A out, 4:1 turns.
    private static void FillFirstTwoPanels(AutoSetupViewModel page)
    {
        page.AdditionalClickedCommand.Execute(null);
        page.Txtbx_InputVoltage = "48";
        page.Txtbx_OutputVoltage = "5";
        page.Txtbx_OutputCurrent = "20";
        page.FirstPanelNextCommand.Execute(null);
        page.Txtbx_PrimarySideTurns = "4";
        page.Txtbx_SecondarySideTurns = "1";
        page.SecondPanelNextCommand.Execute(null);
    }

    private static float VoutCommandOnChip()
    {
        md_Declarations.VOUT_COMMAND[0] = 0;
        md_Conversion.Get_Val("VOUT_COMMAND", 0);
        return md_Declarations.VOUT_COMMAND[0];
    }

    private static double LinearOnChip(int code)
    {
        int word = 0, exponent = 0, mantissa = 0;
        md_Aardvark_RALDAREN.I2C(0, code, "R", 15, 0, ref word);
        return md_Conversion.Men_Exp_Val(word, ref exponent, ref mantissa);
    }

    [AvaloniaFact]
    public async Task WizardSubmitWritesTheComputedScalesAndVoutCommand()
    {
        (RootViewModelADP1055 root, AutoSetupViewModel page) = await OpenAutoSetup();
        Assert.True(File.Exists(page.SetupImgSrc));
        FillFirstTwoPanels(page);
        page.Cmbx_SW1 = 1;
        page.Cmbx_SW2 = 2;
        page.Cmbx_SW3 = 3;
        page.ThirdPanelNextCommand.Execute(null);
        page.Cmbx_SR1 = 1;
        Assert.True(page.FourthPanel);
        // Input current sense N1 of 3 turns.
        page.N1Input = "3";

        page.FourthPanelSubmitCommand.Execute(null);
        root.ApplyCommand.Execute(null);

        Assert.False(page.FourthPanel);
        // The page, shown again, keeps the input voltage in its input voltage boxes.
        Assert.Equal(("48", "48"), (page.Txtbx_InputVoltage, page.TopoInputVal));
        Assert.Equal(5, VoutCommandOnChip(), 3);
        // Output divider R1 = 5 V - 1, R2 = 1: VOUT_SCALE_LOOP 1 / 5.
        Assert.Equal(0.2, LinearOnChip(0x29), 3);
        // Input divider R6 = 48 V * 1 / 4 - 1 = 11 over R7 = 1, turns 4:1: VIN_SCALE_MONITOR 1 / 48.
        Assert.Equal(1 / 48.0, LinearOnChip(0xFE58), 3);
    }

    [AvaloniaFact]
    public async Task WizardStaysOnAPanelUntilItsInputsHold()
    {
        (_, AutoSetupViewModel page) = await OpenAutoSetup();
        page.AdditionalClickedCommand.Execute(null);
        page.Txtbx_OutputVoltage = "";
        page.FirstPanelNextCommand.Execute(null);
        Assert.True(page.Panel1Alert);
        Assert.False(page.SecondPanel);

        FillFirstTwoPanels(page);
        Assert.True(page.ThirdPanel);
        // Full bridge: one output for two switches.
        page.Cmbx_SW0 = 0;
        page.Cmbx_SW1 = 1;
        page.Cmbx_SW2 = 2;
        page.Cmbx_SW3 = 1;
        page.ThirdPanelNextCommand.Execute(null);
        Assert.True(page.Panel3Alert);
        Assert.True(page.ThirdPanel);
        page.Cmbx_SW3 = 3;
        page.ThirdPanelNextCommand.Execute(null);
        Assert.True(page.FourthPanel);

        // Diode rectification: both rectifiers on one output is refused.
        page.TopoSelect2 = 0;
        page.Cmbx_SR0 = 1;
        page.Cmbx_SR1 = 1;
        page.FourthPanelSubmitCommand.Execute(null);
        Assert.True(page.Panel4Alert);
        Assert.True(page.FourthPanel);
    }

    [AvaloniaFact]
    public async Task AllWritesTheWizardVoltageAndLandsOnTheFilterPage()
    {
        (RootViewModelADP1055 root, AutoSetupViewModel page) = await OpenAutoSetup();
        // With no wizard voltage entered, All keeps the output voltage of the settings.
        md_Declarations.Board_wiz_voltage[0] = 0;
        page.AllButtonCommand.Execute(null);
        root.ApplyCommand.Execute(null);
        Assert.Equal(12, VoutCommandOnChip(), 3);

        page.Txtbx_OutputVoltage = "5";
        page.AllButtonCommand.Execute(null);
        root.ApplyCommand.Execute(null);

        Assert.Equal(FeatureList.ADP1055FilterSetting, root.Feature);
        Assert.Equal(5, VoutCommandOnChip(), 3);
        // The wizard's settings give the filter a finite zero and pole.
        Assert.StartsWith("Zero 1541 Hz   Pole 16548 Hz", ((FilterSettingViewModel)root.Page.DataContext).Reading);
    }
}
