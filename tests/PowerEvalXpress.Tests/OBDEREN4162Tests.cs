/*
 * Tests the OBDEREN4162 driver and its view models against FakeBridgeDevice. It covers SMBus word
 * frames, address search, engineering register rows, Excel export and upload, the JEITA page's
 * conversions, and the product's pages opened from the main window. AttachFake puts the fake
 * behind the driver's own private Bridge, so every driver and view-model call reaches the fake
 * chip.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Avalonia.Headless.XUnit;
using Power_EvalXpress;
using Power_EvalXpress.OBDEREN4162;
using Welrevex;
using Xunit;

namespace PowerEvalXpress.Tests;

public class OBDEREN4162Tests
{
    /// <summary>
    /// Puts the fake bridge device (chip at 0x68) behind the driver, connected and addressed.
    /// </summary>
    internal static FakeBridgeDevice AttachFake(DriverOBDEREN4162 driver)
    {
        // BridgeInstance is private, so it is read by reflection. Address 0x68 matches the fake's
        // ChipAddress; any other address gets the fake's no-ACK status 1. Connected is needed
        // because a disconnected driver finds nothing, as the search test shows.
        var bridge = (Bridge)typeof(DriverOBDEREN4162).GetField("BridgeInstance", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(driver);
        bridge._smbusDeviceAddr = 0x68;
        driver.ConnStatus = ConnectionStatus.Connected;
        return FakeBridgeDevice.AttachTo(bridge);
    }

    [Fact]
    public void ReadRegAndWriteRegSendSMBusWordFrames()
    {
        var driver = new DriverOBDEREN4162("{}");
        FakeBridgeDevice device = AttachFake(driver);

        driver.WriteReg(0x1A, 0x1234);
        Bridge.ResponseStatus status = driver.ReadReg(0x1A, out ushort value);

        // Same layout as Bridge.I2CWrite: register 0x1A, with the word 0x1234 sent low byte first.
        Assert.Equal(new byte[] { 0x06, 0x22, 0x00, 0x68, 0x1A, 0x34, 0x12 }, device.Sent[0]);
        Assert.Equal(new byte[] { 0x05, 0x21, 0x00, 0x68, 0x02, 0x1A }, device.Sent[1]);
        Assert.Equal(Bridge.ResponseStatus.SUCCESS, status);
        Assert.Equal(0x1234, value);
    }

    [Fact]
    public void SearchAddressFindsTheChipOnlyWhenConnected()
    {
        var driver = new DriverOBDEREN4162("{}");
        FakeBridgeDevice device = AttachFake(driver);

        Assert.Equal(0x68, driver.searchAddress());
        Assert.True(driver.EvkitFound);

        driver.ConnStatus = ConnectionStatus.Disconnected;
        Assert.Equal(0, driver.searchAddress());
        Assert.False(driver.EvkitFound);
    }

    [Fact]
    public void EngineeringRowReadsItsRegisterAndABitChangeWritesIt()
    {
        var root = new RootViewModelOBDEREN4162();
        FakeBridgeDevice device = AttachFake(root.driverInstance);
        device.Registers[0x1A] = new byte[] { 0x05, 0x00 };
        device.Registers[0x34] = new byte[] { 0x40, 0x00 };
        // Only the low byte is writable, so the chip drops the high byte of every written word.
        // This shows whether a row rereads the chip after writing.
        device.WritableBits = 0x00FF;

        var engineering = new EngineeringOBDEREN4162ViewModel(root);
        RegisterRow setting = engineering.RegisterMap_charger_settings.Single(row => row.RegisterAdd == "0x1A");
        RegisterRow state = engineering.RegisterMap_charger_status.Single(row => row.RegisterAdd == "0x34");
        Assert.Equal(5, setting.BinData);
        Assert.Equal(0x40, state.BinData);

        // Setting BinData writes the register at once. 0x0107 masked by 0x00FF is stored as
        // 0x0007.
        setting.BinData = 0x0107;
        state.BinData = 0x41;

        Assert.Equal(0x07, device.Word(0x1A));
        Assert.Equal(0x07, setting.BinData); // the row shows what the chip holds after the write
        Assert.Equal(0x40, device.Word(0x34)); // read-only rows are never written
    }

    [Fact]
    public void ExportThenUploadRestoresTheReadWriteRegisters()
    {
        var root = new RootViewModelOBDEREN4162();
        FakeBridgeDevice device = AttachFake(root.driverInstance);
        device.Registers[0x1A] = new byte[] { 0x05, 0x00 };
        device.Registers[0x25] = new byte[] { 0x34, 0x12 };
        device.Registers[0x36] = new byte[] { 0x09, 0x00 };
        var engineering = new EngineeringOBDEREN4162ViewModel(root);
        // A random file name in the temp folder keeps runs from sharing a file.
        string path = Path.Combine(Path.GetTempPath(), "OBDEREN4162-" + Path.GetRandomFileName() + ".xlsx");

        engineering.ExportRegistersToExcel(path);
        // With the chip emptied, any register present afterwards was put back by the upload.
        device.Registers.Clear();
        engineering.ImportRegistersFromExcel(path);
        // A root with no fake attached is not connected, so its upload reaches no chip and its row
        // stays 0.
        var disconnected = new EngineeringOBDEREN4162ViewModel(new RootViewModelOBDEREN4162());
        disconnected.ImportRegistersFromExcel(path);
        File.Delete(path);

        Assert.Equal(0x0005, device.Word(0x1A));
        Assert.Equal(0x1234, device.Word(0x25));
        // 0x36 was exported, but the upload does not write it back.
        Assert.False(device.Registers.ContainsKey(0x36));
        Assert.Equal(0, disconnected.RegisterMap_charger_settings.Single(row => row.RegisterAdd == "0x1A").BinData);
    }

    [AvaloniaFact]
    public void JeitaEnterKeyConvertsTheValueAndWritesItsField()
    {
        var root = new RootViewModelOBDEREN4162();
        FakeBridgeDevice device = AttachFake(root.driverInstance);
        // Three 5-bit fields share one word: bits 0-4 hold 31, bits 5-9 hold 0, and bits 10-14
        // hold 23.
        ushort regions234 = 31 | 0 << 5 | 23 << 10;
        device.Registers[0x26] = new byte[] { (byte)regions234, (byte)(regions234 >> 8) };

        var jeita = new JEITALTC4162ViewModel(root);
        // Codes 31 and 23 read as 4.200 V and 4.100 V. Eight codes therefore span 0.1 V, or 12.5
        // mV per code.
        Assert.Equal("4.200", jeita.Vcharge_jeita_2);
        Assert.Equal("4.100", jeita.Vcharge_jeita_4);

        // 4.1 V converts to code 23, which goes into bits 5-9 only; the other two fields keep
        // their values.
        jeita.Vcharge_jeita_3 = "4.1";
        jeita.EnterKey("Vcharge_jeita_3_TB");
        Assert.Equal(31 | 23 << 5 | 23 << 10, device.Word(0x26));
        Assert.Equal("4.100", jeita.Vcharge_jeita_3);

        jeita.Jeita_t1 = "25";
        jeita.EnterKey("Jeita_t1_TB");
        Assert.Equal(10914, device.Word(0x1F)); // NTC at 25 °C equals its bias resistor: half of 21829
        Assert.Equal("25.0", jeita.Jeita_t1);

        // 9 V is outside the field's range, so nothing is written and the box goes back to 4.100.
        jeita.Vcharge_jeita_4 = "9";
        jeita.EnterKey("Vcharge_jeita_4_TB");
        Assert.Equal(31 | 23 << 5 | 23 << 10, device.Word(0x26)); // out of range: nothing written
        Assert.Equal("4.100", jeita.Vcharge_jeita_4);
    }

    [AvaloniaFact]
    public void ChoosingTheProductOpensItsPagesDisconnected()
    {
        MainWindow window = App.CreateMainWindow();
        window.Show();
        var main = (MainWindowViewModel)DataContextLocator.windows[0];

        // Selecting the product makes its root view model the ProductInstance.
        main.SelectedProduct = ProductList.OBDEREN4162;
        var root = (RootViewModelOBDEREN4162)main.ProductInstance;
        window.UpdateLayout();

        var dashboard = Assert.IsType<DashboardOBDEREN4162>(root.Page);
        Assert.StartsWith("Disconnected", ((DashboardOBDEREN4162ViewModel)dashboard.DataContext).Connection);
        // Selecting each feature in turn must set Page and record the feature's name in the static
        // activeTab.
        foreach (FeatureItem item in root.Features)
        {
            item.Selected = true;
            window.UpdateLayout();
            Assert.NotNull(root.Page);
            Assert.Equal(item.Feature.ToString(), MainWindowViewModel.activeTab);
        }
        // The loop ends on the engineering page, which is the instance MainWindowViewModel keeps.
        Assert.Same(main.engineeringOBDEREN4162, root.Page);
    }
}
