using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using MsBox.Avalonia.ViewModels;
using Power_EvalXpres;
using Power_EvalXpress;
using Power_EvalXpress.ADP1055;
using Xunit;

namespace PowerEvalXpress.Tests;

/// <summary>
/// The ADP1055 side-menu pages Command access, Checksum, EEPROM, Key code and PMBus calculator, on
/// the simulated chip of the Aardvark stand-in.
/// </summary>
public class Adp1055ToolPagesTests
{
    private static readonly string FullBridge = Path.Combine(AppContext.BaseDirectory, "FullBridge_DefaultValues.55s");

    // Shows the side-menu page of feature on a started ADP1055 root; returns the page.
    private static TPage Open<TPage>(RootViewModelADP1055 root, FeatureList feature) where TPage : Control
    {
        root.Features.Single(item => item.Feature == feature).Selected = true;
        Assert.Equal(feature, root.Feature);
        return Assert.IsType<TPage>(root.Page);
    }

    private static int ChipWord(int code)
    {
        int value = 0;
        md_Aardvark_RALDAREN.I2C(0, code, "R", 15, 0, ref value);
        return value;
    }

    [AvaloniaFact]
    public void CommandAccessReadsAndWritesWordAndBlockCommands()
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(true);
        CommandAccess page = Open<CommandAccess>(root, FeatureList.ADP1055CommandAccess);
        var vm = (CommandAccessViewModel)page.DataContext;
        Assert.Equal(vm.CodeName[vm.DataGridInd].Code, vm.Lbl_CmdCode);

        vm.DataGridInd = vm.CodeName.IndexOf(vm.CodeName.Single(row => row.Code == "21h"));
        Assert.Equal("VOUT_COMMAND", vm.Lbl_CmdName);
        Assert.Equal("Read / Write", vm.Lbl_CmdType);
        // Typed in the hex box: a non-hex last character is dropped, one inside clears the box.
        TextBox hexBox = page.FindControl<TextBox>("HexBox");
        hexBox.Text = "1A2G";
        Assert.Equal("1A2", hexBox.Text);
        hexBox.Text = "1G2";
        Assert.Equal("", vm.TxbxDataHex);
        hexBox.Text = "1A2B";
        Assert.Equal("6699", vm.Tbx_DataDec);
        Assert.Equal(16, vm.BinaryDigits.Count);
        vm.WriteBtnCommand.Execute(null);
        Assert.Equal(0x1A2B, ChipWord(0x21));

        int word = 0x0345;
        md_Aardvark_RALDAREN.I2C(0, 0x21, "W", 15, 0, ref word);
        vm.BtnReadClickCommand.Execute(null);
        Assert.Equal("345", vm.TxbxDataHex);
        Assert.Equal("837", vm.Tbx_DataDec);
        // Decimal text with a trailing letter counts as the number in front of it.
        vm.Tbx_DataDec = "837a";
        Assert.Equal("345", vm.TxbxDataHex);

        // KEY_CODE, a block command: the text shows the last byte first.
        vm.DataGridInd = vm.CodeName.IndexOf(vm.CodeName.Single(row => row.Code == "D7h"));
        Assert.True(vm.Txbx_BlockData);
        Assert.True(vm.Tbx_DataBlockWS);
        Assert.Equal(8, vm.Tbx_datablockMaxLength);
        vm.Tbx_dataBlockTxt = "11223344";
        vm.WriteBtnCommand.Execute(null);
        byte[] block = null;
        int length = 0;
        md_Aardvark_RALDAREN.block_read_write(0, 0xD7, "R", ref block, ref length);
        Assert.Equal(new byte[] { 4, 0x44, 0x33, 0x22, 0x11 }, block[..5]);
        vm.Tbx_dataBlockTxt = "";
        vm.BtnReadClickCommand.Execute(null);
        Assert.Equal("11223344", vm.Tbx_dataBlockTxt);
        // An odd digit count: the first digit is the last byte's high half.
        vm.Tbx_dataBlockTxt = "1223344";
        vm.WriteBtnCommand.Execute(null);
        md_Aardvark_RALDAREN.block_read_write(0, 0xD7, "R", ref block, ref length);
        Assert.Equal(new byte[] { 4, 0x44, 0x33, 0x22, 0x01 }, block[..5]);
    }

    [AvaloniaFact]
    public async Task ChecksumOfTheDeviceAgainstASavedFile()
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(true);
        await root.LoadSettingsCommand.ExecuteAsync(FullBridge);
        CheckSum page = Open<CheckSum>(root, FeatureList.ADP1055CheckSum);
        var vm = (CheckSumViewModel)page.DataContext;
        string file = Path.GetTempFileName();
        string home = Environment.GetEnvironmentVariable("HOME");
        string tempHome = Directory.CreateTempSubdirectory().FullName;
        try
        {
            // The file button starts the picker in the settings folder, made when missing.
            Environment.SetEnvironmentVariable("HOME", tempHome);
            vm.CheckSumClick(TopLevel.GetTopLevel(page));
            Assert.True(Directory.Exists(Path.Combine(tempHome, "Documents", "DortaTor Inc", "ADP1055")));
            Environment.SetEnvironmentVariable("HOME", home);

            // An SMBALERT mask below 16 on status 0x79 gives a word of three hex digits.
            int alert = 0x01 * 256 + 0x79;
            md_Aardvark_RALDAREN.I2C(0, 27, "W", 15, 0, ref alert);
            await root.SaveSettingsCommand.ExecuteAsync(file);
            vm.DeviceCheckSumCommand.Execute(null);
            // What the file button does once the file is picked.
            vm.Lbl_FileChecksum = Microsoft.VisualBasic.Conversion.Hex(md_Load_Save.File_CRC(file, 0));
            Assert.Equal(vm.Lbl_FileChecksum, vm.Lbl_DeviceCheckSum);
            vm.Btn_CompareChecksum_ClickCommand.Execute(null);
            Assert.Equal("Match", vm.Lbl_CompareChecksums);
            Assert.Empty(vm.Lv_Reg);

            int word = ChipWord(0x21) ^ 1;
            md_Aardvark_RALDAREN.I2C(0, 0x21, "W", 15, 0, ref word);
            vm.DeviceCheckSumCommand.Execute(null);
            Assert.NotEqual(vm.Lbl_FileChecksum, vm.Lbl_DeviceCheckSum);
            vm.Btn_CompareChecksum_ClickCommand.Execute(null);
            Assert.Equal("Error", vm.Lbl_CompareChecksums);
            InfoData row = Assert.Single(vm.Lv_Reg);
            Assert.Equal(("21 h", "VOUT_COMMAND"), (row.Add, row.Name));

            // A file whose first SMBALERT_MASK byte differs: the chip's mask stands under Device.
            File.WriteAllText(file, File.ReadAllText(file).Replace("Reg(1Bh) = 00", "Reg(1Bh) = 01"));
            md_Load_Save.File_CRC(file, 0);
            vm.Btn_CompareChecksum_ClickCommand.Execute(null);
            InfoData mask = Assert.Single(vm.Lv_Reg, r => r.Add == "1B h");
            Assert.Equal(("00", "01"), (mask.DeviceValue[..2], mask.FileVAlue[..2]));
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOME", home);
            Directory.Delete(tempHome, true);
            File.Delete(file);
        }

        // Closing falls back to the last open tab.
        vm.CloseBtnCommand.Execute(null);
        Assert.Equal(FeatureList.ADP1055Setup, root.Feature);
    }

    [AvaloniaFact]
    public void EepromUserPageIsWrittenReloadedAndShown()
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(true);
        EEPROMAccess page = Open<EEPROMAccess>(root, FeatureList.ADP1055EEPROM);
        var vm = (EEPROMAccessViewModel)page.DataContext;
        ComboBox pages = page.FindControl<ComboBox>("PageBox");

        pages.SelectedIndex = 1;
        vm.TxtInputeeprom = "Page seven";
        vm.cmb_Apply_ClickCommand.Execute(null);
        pages.SelectedIndex = 0;
        vm.TxtInputeeprom = "Hello";
        vm.cmb_Apply_ClickCommand.Execute(null);

        Array.Clear(md_Declarations.EEPROM_GUI_Val);
        vm.Reset_btnCommand.Execute(null);
        Assert.Equal("512 Characters left", vm.LabelCnt);
        vm.Reload_btnCommand.Execute(null);
        Assert.Equal("Hello", vm.TxtInputeeprom);
        Assert.Equal(" 507 Characters left", vm.LabelCnt);
        Assert.Equal('e', vm.LocationValue[1].Value);
        pages.SelectedIndex = 1;
        Assert.Equal("Page seven", vm.TxtInputeeprom);

        // Reset, then Apply: the page is written empty.
        vm.Reset_btnCommand.Execute(null);
        vm.cmb_Apply_ClickCommand.Execute(null);
        Assert.Equal("", vm.TxtInputeeprom);
    }

    [AvaloniaFact]
    public void KeyCodeIsChangedOnlyWithTheCurrentOne()
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(true);
        var vm = (ChangeKeynodeViewModel)Open<ChangeKeynode>(root, FeatureList.ADP1055KeyCode).DataContext;
        // The chip takes its default key: it is shown, as hex.
        Assert.Equal("FFFFFFFF", vm.Txt1);
        Assert.Equal(1, vm.OldKeyCodeType);

        // A decimal key of fewer than 8 hex digits (0xFFFF).
        vm.NewKeyCodeType = 2;
        vm.Txt2 = "0000065535";
        vm.Txt3 = "0000065534";
        vm.Finish_ClickCommand.Execute(null);
        Assert.Equal("New keycode did not match.", vm.Lbl_warning);
        vm.Txt3 = "0000065535";
        vm.Finish_ClickCommand.Execute(null);
        Assert.Equal("Keycode changed.", vm.Lbl_warning);

        vm = new ChangeKeynodeViewModel(root);
        Assert.Equal("", vm.Txt1);
        vm.OldKeyCodeType = 1;
        vm.Txt1 = "FFFFFFFF";
        vm.NewKeyCodeType = 1;
        vm.Txt2 = vm.Txt3 = "FFFFFFFF";
        vm.Finish_ClickCommand.Execute(null);
        Assert.Equal("Wrong current keycode.", vm.Lbl_warning);
        // The memory is locked again (EEPROM_PASSWORD 0xD5 takes 1) after a refused key too.
        root.ApplyCommand.Execute(null);
        int eepromLock = 0;
        md_Aardvark_RALDAREN.I2C(0, 0xD5, "R", 7, 0, ref eepromLock);
        Assert.Equal(1, eepromLock);
        // A new key that is not hex is refused, not sent.
        vm.Txt1 = "0000FFFF";
        vm.Txt2 = vm.Txt3 = "FFFFFFFG";
        vm.Finish_ClickCommand.Execute(null);
        Assert.Equal("Password should be 8 hex digits.", vm.Lbl_warning);
        vm.Txt2 = vm.Txt3 = "FFFFFFFF";
        vm.Finish_ClickCommand.Execute(null);
        Assert.Equal("Keycode changed.", vm.Lbl_warning);

        // The current key given in decimal.
        vm = new ChangeKeynodeViewModel(root) { OldKeyCodeType = 2, Txt1 = "4294967295", NewKeyCodeType = 1 };
        vm.Txt2 = vm.Txt3 = "FFFFFFFF";
        vm.Finish_ClickCommand.Execute(null);
        Assert.Equal("Keycode changed.", vm.Lbl_warning);

        Assert.Equal("FFFFFFFF", new ChangeKeynodeViewModel(root).Txt1);
    }

    [AvaloniaFact]
    public void PmbusCalculatorConvertsLinear11BothWays()
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(false);
        var vm = (PMBUSCalculatorViewModel)Open<PMBUSCalculator>(root, FeatureList.ADP1055PMBUSCal).DataContext;

        // 3.3 = 1690 x 2^-9: exponent 10111, mantissa 11010011010.
        vm.InpTxt = "3.3";
        vm.CalculateCommand.Execute(null);
        Assert.Equal(("BE9A", "1690", "-9"), (vm.InphexTxt, vm.InpmenTxt, vm.InpexpTxt));

        vm.InphexTxt = "F801";
        vm.CalculateCommand.Execute(null);
        Assert.Equal(("1", "-1", "63489"), (vm.InpmenTxt, vm.InpexpTxt, vm.InpdecTxt));
        Assert.Equal(0.5, double.Parse(vm.InpTxt));

        // A signed 16-bit mantissa: 3.3 = 27034 x 2^-13, packed as 5 + 16 bits.
        vm.Cmb_men_bits_SelectedIndex = 1;
        vm.IsChecked = true;
        vm.InpTxt = "3.3";
        vm.CalculateCommand.Execute(null);
        Assert.Equal(("13699A", "27034", "-13"), (vm.InphexTxt, vm.InpmenTxt, vm.InpexpTxt));

        // A value that is no number is reported in a message box over the main window.
        vm.InpTxt = "3,3V";
        vm.CalculateCommand.Execute(null);
        Window box = Assert.Single(md_Declarations.window.OwnedWindows);
        Assert.Contains("3,3V", ((AbstractMsBoxViewModel)box.DataContext).ContentMessage);
        box.Close();

        // So is a mantissa that is no number.
        vm.InpmenTxt = "1O";
        vm.CalculateCommand.Execute(null);
        box = Assert.Single(md_Declarations.window.OwnedWindows);
        Assert.Contains("1O", ((AbstractMsBoxViewModel)box.DataContext).ContentMessage);
        box.Close();
    }
}
