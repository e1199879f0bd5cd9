/*
 * Drives the OBDEREN4015 product through the main window with a fake bridge device behind its
 * driver, then checks both the chip's registers and the view models. Each test starts from
 * Choose4015, which shows a new main window, selects the product and attaches the fake. The wizard
 * tests press its buttons by raising Click on them, then read the counter and dashboard view
 * models that the main window holds. The engineering and JEITA tests build their view models on
 * the chosen root and compare the text they show with the words the fake device holds.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Power_EvalXpress;
using Power_EvalXpress.OBDEREN4015;
using Power_EvalXpress.OBDEREN4162;
using Xunit;

namespace PowerEvalXpress.Tests;

public class OBDEREN4015Tests
{
    /// <summary>
    /// The main window with OBDEREN4015 chosen (dashboard shown), the fake bridge device behind its driver.
    /// </summary>
    private static (RootViewModelOBDEREN4015 Root, FakeBridgeDevice Device) Choose4015()
    {
        MainWindow window = App.CreateMainWindow();
        window.Show();
        // The product is chosen on the first registered window's view model, which the tests take
        // to be the main window just shown.
        var main = (MainWindowViewModel)DataContextLocator.windows[0];
        main.SelectedProduct = ProductList.OBDEREN4015;
        var root = (RootViewModelOBDEREN4015)main.ProductInstance;
        return (root, OBDEREN4162Tests.AttachFake(root.driverInstance));
    }

    private static void Click(Window window, string button)
    {
        // Single throws unless exactly one button in the window's logical tree has this text as
        // its content.
        window.GetLogicalDescendants().OfType<Button>().Single(b => (b.Content as string) == button)
            .RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
    }

    [AvaloniaFact]
    public void WizardFinishConfiguresTheCounterStartsItAndOpensItsPage()
    {
        var (root, device) = Choose4015();
        // Bytes are low first, since the bytes 0x00, 0xC0 at 0x11 below read back as 0xC000, so
        // this word starts as 0x0010.
        device.Registers[0x14] = new byte[] { 0x10, 0x00 };
        var main = (MainWindowViewModel)DataContextLocator.windows[0];
        var dashboard = (DashboardOBDEREN4015ViewModel)main.dashboardOBDEREN4015.DataContext;
        var counter = (CoulombCounterOBDEREN4015ViewModel)main.coulombCounterOBDEREN4015.DataContext;

        // The wizard is opened directly, so Finish acts on the view models of the main window
        // chosen above.
        var wizard = new Qwizard2();
        wizard.Show();
        wizard.FindControl<TextBox>("BatterymAHrTextBox").Text = "15000";
        wizard.FindControl<TextBox>("BatterySoCTextBox").Text = "40";
        Click(wizard, "Finish");

        Assert.Equal("55", counter.QPrescaleDecimalTextBox);
        Assert.Equal("29491", counter.QDecimalTextBox);
        Assert.Equal("40.0", counter.QPercentTextBox);
        Assert.Equal(0x0014, device.Word(0x14)); // count-enable bit 2 set, bit 4 kept
        Assert.Equal(40, dashboard.CoulombDataFill);
        Assert.True(dashboard.QOnOffswitch);
        Assert.Equal(FeatureList.OBDEREN4015CoulombCounter, root.Feature);
        Assert.Same(main.coulombCounterOBDEREN4015, root.Page);

        // 49000 is set as a raw count to check that the shown count keeps the exact number.
        counter.UpdateCoulombCounter(49000);
        Assert.Equal("49000", counter.QDecimalTextBox); // not recomputed from the rounded percent
        counter.ResetCoulombCounter();
        Assert.Equal(16384, device.Word(0x13)); // the count goes to the chip as hex text

        // With the empty mark at 0 and no low limit, the low-count alert (0x0D bit 13) still
        // turns on and off.
        counter.Q0DecimalTextBox = "0";
        counter.Q0LimitDecimalTextBox = "";
        counter.Q0LimitEnableCheckBox = true;
        // The mask keeps only bit 13, so the other alert bits the page writes do not affect the
        // check.
        Assert.Equal(0x2000, device.Word(0x0D) & 0x2000);
        counter.Q0LimitEnableCheckBox = false;
        Assert.Equal(0, device.Word(0x0D) & 0x2000);
    }

    [AvaloniaFact]
    public void WizardCancelTurnsTheSwitchBackOff()
    {
        Choose4015();
        var main = (MainWindowViewModel)DataContextLocator.windows[0];
        var dashboard = (DashboardOBDEREN4015ViewModel)main.dashboardOBDEREN4015.DataContext;
        dashboard.IsUILoaded = false;
        // The switch is turned on while IsUILoaded is false, and the flag is restored before the
        // wizard runs.
        dashboard.QOnOffswitch = true;
        dashboard.IsUILoaded = true;

        var wizard = new Qwizard2();
        wizard.Show();
        Click(wizard, "Cancel");

        Assert.False(dashboard.QOnOffswitch);
    }

    [AvaloniaFact]
    public void EngineeringRowShowsTheChipsValueOnReadAndAfterAWrite()
    {
        var (root, device) = Choose4015();
        device.Registers[0x11] = new byte[] { 0x00, 0xC0 };

        var engineering = new EngineeringOBDEREN4015ViewModel(root);

        RegisterRow row = engineering.RegisterMap_user_alert_limit.Single(r => r.RegisterAdd == "0x11");
        Assert.Equal("qcount_hi_alert_limit", row.Name);
        Assert.Equal(0xC000, row.BinData);

        // Only the low byte takes writes, so 0x0123 reads back as 0x23.
        device.WritableBits = 0x00FF;
        row.Write(0x0123);
        Assert.Equal(0x23, row.BinData); // the chip's value after the write, not the one written
    }

    [AvaloniaFact]
    public void JeitaEnterKeyWritesALimit()
    {
        var (root, device) = Choose4015();
        var jeita = new JEITALTC4015ViewModel(root);

        jeita.Jeita_t6 = "25";
        // EnterKey takes the name of the text box whose value is to be written.
        jeita.EnterKey("Jeita_t6_TB");

        Assert.Equal(10922, device.Word(0x24)); // NTC_RATIO at 25 °C: half of 21845
        Assert.Equal("25.0", jeita.Jeita_t6);
    }
}
