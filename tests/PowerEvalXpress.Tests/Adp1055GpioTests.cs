using System.Linq;
using Avalonia.Headless.XUnit;
using Power_EvalXpress;
using Power_EvalXpress.MonitoringAndLogging;
using Xunit;

namespace PowerEvalXpress.Tests;

/// <summary>
/// The ADP1055 GPIO page, opened from the Setup page on the Aardvark stand-in's chip.
/// </summary>
public class Adp1055GpioTests
{
    private static int Chip(int code)
    {
        int value = 0;
        md_Aardvark_RALDAREN.I2C(0, code, "R", 7, 0, ref value);
        return value;
    }

    private static void WriteChip(int code, int value)
    {
        md_Aardvark_RALDAREN.I2C(0, code, "W", 7, 0, ref value);
    }

    // GPIO_CONFIG, GPIO_FUNC_1_2, GPIO_FUNC_3_4 as given, then the GPIO button of the Setup page.
    private static (RootViewModelADP1055, GPIOViewModel) OpenGpio(int config, int func12, int func34)
    {
        RootViewModelADP1055 root = Adp1055SetupTests.StartOnSetup(true);
        WriteChip(0xFE40, config);
        WriteChip(0xFE41, func12);
        WriteChip(0xFE42, func34);
        ((SetUpViewModel)root.Page.DataContext).GPIOCommand.Execute(null);
        return (root, (GPIOViewModel)Assert.IsType<GPIO>(root.Page).DataContext);
    }

    [AvaloniaFact]
    public void OpeningShowsEachGpioAsTheChipHoldsIt()
    {
        // GPIO1, 3, 4 outputs (GPIO1 inverted), GPIO2 an input; functions 3, 2, 7 and 14 (GPIO4 on
        // its own PWM pair).
        (_, GPIOViewModel gpio) = OpenGpio(0x53, 0x23, 0xE7);

        Assert.Equal(new[] { false, true, false, false }, new[] { gpio.IsGPIO1Left, gpio.IsGPIO2Left, gpio.IsGPIO3Left, gpio.IsGPIO4Left });
        Assert.True(gpio.Isgpio3LogicBtnVis);
        Assert.False(gpio.Isgpio4LogicBtnVis);
        Assert.Equal(gpio.OutDSR2, gpio.Gpio4Img);
        gpio.OpenLogicMatricCommand.Execute("GPIO1");
        Assert.True(gpio.IsLogicPopUpVis);
        Assert.Equal("Function 3 (set)", Assert.Single(gpio.LogicGateMatrixData, item => item.Gpio1Lbl.EndsWith("(set)")).Gpio1Lbl);
    }

    [AvaloniaFact]
    public void ChoicesWaitForApplyThenReachTheChip()
    {
        (RootViewModelADP1055 root, GPIOViewModel gpio) = OpenGpio(0x01, 0x00, 0x00);

        gpio.SwitchGpio1Command.Execute(null);
        gpio.Gpio1SwClickCommand.Execute(null);
        gpio.OpenLogicMatricCommand.Execute("GPIO1");
        gpio.BoxBtnClickCommand.Execute("9");
        gpio.SwitchGpio3Command.Execute(null);
        gpio.OpenLogicMatricCommand.Execute("GPIO3");
        gpio.BoxBtnClickCommand.Execute("6");

        Assert.False(gpio.IsLogicPopUpVis);
        Assert.Equal(0x01, Chip(0xFE40));
        Assert.Equal(new[] { "GPIO 1 Func", "GPIO 3 Func", "GPIO_IO_Pol" }, root.ChangedRegisterValue.Distinct().Order());
        root.ApplyCommand.Execute(null);

        // GPIO1 turned to an input with inverted polarity (bits 0, 1), GPIO3 to an output (bit 4).
        Assert.Equal(0x12, Chip(0xFE40));
        Assert.Equal(0x09, Chip(0xFE41));
        Assert.Equal(0x06, Chip(0xFE42));
    }

    [AvaloniaFact]
    public void APwmChoiceTheOtherGpioForbidsOpensTheMatrixBoxInstead()
    {
        // GPIO3 and GPIO4 outputs on their logic blocks (functions 2 and 5).
        (RootViewModelADP1055 root, GPIOViewModel gpio) = OpenGpio(0x50, 0x00, 0x52);
        gpio.OpenSingleMatricCommand.Execute("GPIO3");
        gpio.ChnageGpio3AndGPIO4Command.Execute("3");
        Assert.False(gpio.Isgpio3LogicBtnVis);
        Assert.Equal(gpio.OutCDSR12, gpio.Gpio3Img);

        gpio.OpenSingleMatricCommand.Execute("GPIO4");
        Assert.Equal("GPIO4", gpio.SingleMatrixLbl);
        Assert.Equal(gpio.OutDSR2, gpio.Single2nd);
        gpio.ChnageGpio3AndGPIO4Command.Execute("3");

        Assert.True(gpio.IsMatrixBoxOpen);
        Assert.False(gpio.IsSingleBoxVis);
        Assert.True(gpio.Isgpio4LogicBtnVis);
        root.ApplyCommand.Execute(null);
        Assert.Equal(0x5F, Chip(0xFE42));

        // Both on their own PWM pairs.
        gpio.BoxBtnClickCommand.Execute("4");
        root.ApplyCommand.Execute(null);
        Assert.False(gpio.IsMatrixBoxOpen);
        Assert.Equal(0xEE, Chip(0xFE42));
    }
}
