using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Media;
using Power_EvalXpress;
using Xunit;

namespace PowerEvalXpress.Tests;

/// <summary>
/// The ADP1055 start from the main window: device dialog, Setup page, the root's Apply and
/// settings-file jobs, and the open-page tabs.
/// </summary>
public class Adp1055SetupTests
{
    private static readonly string FullBridge = Path.Combine(AppContext.BaseDirectory, "FullBridge_DefaultValues.55s");

    /// <summary>
    /// Chooses ADP1055 in a new main window and finishes its device dialog; returns the root.
    /// </summary>
    internal static RootViewModelADP1055 StartOnSetup(bool adapter)
    {
        Environment.SetEnvironmentVariable("AARDVARK_NO_ADAPTER", adapter ? null : "1");
        MainWindow window = App.CreateMainWindow();
        window.Show();
        var viewModel = (MainWindowViewModel)DataContextLocator.windows[0];
        // Choosing the product opens StartDevice as the main window's only owned window.
        viewModel.SelectedProduct = ProductList.ADP1055;

        var dialog = Assert.IsType<StartDevice>(Assert.Single(window.OwnedWindows));
        var devices = ((StartDeviceViewmodel)dialog.DataContext).Nodes;
        Assert.Equal(adapter ? new[] { "4Bh" } : new string[0], devices.SelectMany(node => node.SubNodes).Select(node => node.Title));
        Button finish = dialog.FindControl<Button>("FinishButton");
        // Layout has to run first so the button has bounds; a press and release at its center
        // click Finish, after which no owned window may remain.
        dialog.UpdateLayout();
        Point center = finish.TranslatePoint(new Point(finish.Bounds.Width / 2, finish.Bounds.Height / 2), dialog).Value;
        dialog.MouseDown(center, MouseButton.Left);
        dialog.MouseUp(center, MouseButton.Left);
        Assert.Empty(window.OwnedWindows);
        return (RootViewModelADP1055)viewModel.ProductInstance;
    }

    private static SetUpViewModel Setup(RootViewModelADP1055 root)
    {
        return (SetUpViewModel)Assert.IsType<SetUp>(root.Page).DataContext;
    }

    [AvaloniaTheory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task FinishLeadsToSetupWhereApplyWritesTheQueuedChanges(bool adapter)
    {
        RootViewModelADP1055 root = StartOnSetup(adapter);
        Assert.Equal(FeatureList.ADP1055Setup, root.Feature);
        Assert.Equal(!adapter, md_Declarations.Simulation_Mode);
        // With the adapter, the root names the device it found; without one, it shows Simulation
        // Mode.
        Assert.Equal(adapter ? ".. 1 -4B h" : "Simulation Mode", root.DeviceAdd);
        await root.LoadSettingsCommand.ExecuteAsync(FullBridge);
        Assert.Equal("12V", Setup(root).VoutLbl);

        // This edit is only queued, under VOUT_Scale_Loop, and turns Apply red: the chip keeps
        // 1/12 until Apply, and then it holds 2/13.
        Setup(root).R2Input = "2";

        Assert.Contains("VOUT_Scale_Loop", root.ChangedRegisterValue);
        Assert.Equal(Colors.Red, ((ISolidColorBrush)root.ApplyChangeBG).Color);
        Assert.Equal(1 / 12.0, ScaleLoopOnChip(), 3);

        root.ApplyCommand.Execute(null);

        Assert.Empty(root.ChangedRegisterValue);
        Assert.NotEqual(Colors.Red, ((ISolidColorBrush)root.ApplyChangeBG).Color);
        Assert.Equal(2 / 13.0, ScaleLoopOnChip(), 3);

        // The input divider's lower leg R7 rescales the input voltage.
        Setup(root).R7Input = "2";
        Assert.Contains("VIN_Scale_Monitor", root.ChangedRegisterValue);

        // A change queued, then a settings file loaded: the device holds the file alone.
        md_Declarations.ModH[1, 0] = 100;
        // Without the third argument, Set_Val only queues ModH = 100. After the file load and
        // Apply, 0xFE53 reads 0x80, the Full Bridge bit alone, so loading the file dropped the
        // queued change.
        md_Conversion.Set_Val("ModH", 0);
        await root.LoadSettingsCommand.ExecuteAsync(FullBridge);
        Assert.NotEqual(Colors.Red, ((ISolidColorBrush)root.EEPROMBtnBG).Color);
        root.ApplyCommand.Execute(null);
        int modulationLimit = 0;
        md_Aardvark_RALDAREN.I2C(0, 0xFE53, "R", 7, 0, ref modulationLimit);
        Assert.Equal(0x80, modulationLimit);
    }

    // VOUT_SCALE_LOOP as the device holds it (read raw: Get_Val would refill the values that Apply
    // writes).
    private static double ScaleLoopOnChip()
    {
        int word = 0, exponent = 0, mantissa = 0;
        md_Aardvark_RALDAREN.I2C(0, 0x29, "R", 15, 0, ref word);
        // Men_Exp_Val turns the raw word into its value and hands back the exponent and mantissa
        // by ref; only the value is used.
        return md_Conversion.Men_Exp_Val(word, ref exponent, ref mantissa);
    }

    [AvaloniaFact]
    public async Task SaveSettingsThenLoadSettingsThroughTheRoot()
    {
        // Both mask arrays are cleared first, so any PMBUS_CMD_MASK line in the saved file must
        // come from the device read at start.
        md_Declarations.pmb_cmd_reg[0] = null;
        md_Declarations.ext_cmd_reg[0] = null;
        RootViewModelADP1055 root = StartOnSetup(true);
        string file = Path.GetTempFileName();
        try
        {
            // Right after the device is found: its command masks come from the device.
            await root.SaveSettingsCommand.ExecuteAsync(file);
            Assert.Contains(File.ReadLines(file), line => line.EndsWith("- PMBUS_CMD_MASK"));

            await root.LoadSettingsCommand.ExecuteAsync(FullBridge);
            Setup(root).LoadCurrentInput = "25";
            await root.SaveSettingsCommand.ExecuteAsync(file);
            // Reloading FullBridge sets the load current back to 20, so the 25 seen at the end can
            // only come from loading the temp file.
            await root.LoadSettingsCommand.ExecuteAsync(FullBridge);
            Assert.Equal("20", Setup(root).LoadCurrentInput);

            await root.LoadSettingsCommand.ExecuteAsync(file);
        }
        finally
        {
            File.Delete(file);
        }

        // The loaded load current lands in Board[4, 0] as well as in the Setup field.
        Assert.Equal(25, md_Declarations.Board[4, 0]);
        Assert.Equal("25", Setup(root).LoadCurrentInput);
        Assert.Equal(FeatureList.ADP1055Setup, root.Feature);
    }

    [AvaloniaFact]
    public void ClosingAPageTabFallsBackToTheLastOpenTab()
    {
        RootViewModelADP1055 root = StartOnSetup(false);
        // Visiting GPIO and coming back leaves two footer tabs, in opening order.
        root.Feature = FeatureList.ADP1055GPIO;
        root.Feature = FeatureList.ADP1055Setup;
        SetUp page = Assert.IsType<SetUp>(root.Page);
        Assert.Equal(new[] { "Setup", "GPIO" }, root.FooterItems.Select(tab => tab.Name));

        // Closing Setup falls back to GPIO; showing Setup again builds a new page rather than
        // reusing the old one.
        Setup(root).CloseBtnCommand.Execute(null);

        Assert.Equal(FeatureList.ADP1055GPIO, root.Feature);
        Assert.Equal(new[] { "GPIO" }, root.FooterItems.Select(tab => tab.Name));
        root.ShowTabCommand.Execute(new EntityStruct { BtnName = FeatureList.ADP1055Setup });
        Assert.NotSame(page, root.Page);
    }
}
