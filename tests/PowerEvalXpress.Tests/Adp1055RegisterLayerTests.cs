using System;
using Avalonia.Headless.XUnit;
using Power_EvalXpress;
using TotalPhase;
using Xunit;

namespace PowerEvalXpress.Tests;

/// <summary>
/// The ADP1055 register layer: Set_Val / Get_Val through the adapter module to the simulated
/// chip of the Aardvark stand-in, or to the register image in simulation mode.
/// (AvaloniaFact: these share md_Declarations with the headless window tests, which run on the
/// same thread one at a time.)
/// </summary>
public class Adp1055RegisterLayerTests
{
    /// <summary>
    /// Finds the devices as the device dialog does and takes them (the Aardvark stand-in's one
    /// chip, or none: simulation mode).
    /// </summary>
    internal static void Connect(bool adapter)
    {
        Environment.SetEnvironmentVariable("AARDVARK_NO_ADAPTER", adapter ? null : "1");
        new md_Load_Save().Load_Reg_Map();
        new md_Aardvark_RALDAREN().Find_Devices();
        md_Aardvark_RALDAREN.Add_Devices();
        md_Declarations.isTabLoaded = false;
    }

    [AvaloniaTheory]
    [InlineData(true)]
    [InlineData(false)]
    public void SetValueComesBackFromGetVal(bool adapter)
    {
        Connect(adapter);
        Assert.Equal(!adapter, md_Declarations.Simulation_Mode);

        // Two bit fields of one register (0xFE53): the second write must keep the first.
        md_Declarations.ModH[1, 0] = 100;
        md_Conversion.Set_Val("ModH", 0, true);
        md_Declarations.Full_Bridge[0] = true;
        md_Conversion.Set_Val("Full Bridge", 0, true);
        // A LINEAR11 limit: exponent and mantissa written by two names.
        md_Declarations.POUT_OP_FAULT_LIMIT[0, 0] = md_Conversion.EXP_Select(350, 1023);
        md_Declarations.POUT_OP_FAULT_LIMIT[2, 0] = 350;
        md_Conversion.Set_Val("POUT_LIMITS_EXP", 0, true);
        md_Conversion.Set_Val("POUT_OP_FAULT_LIMIT", 0, true);
        // The fast flags of IOUT_OC (0xFE2D) and IOUT_UC (0xFE2E), and the six Res_Mode bits.
        md_Declarations.IOUT_OC_FAST_F[0, 0] = 2;
        md_Declarations.IOUT_UC_FAST_F[0, 0] = 1;
        md_Conversion.Set_Val("IOUT_OC_FAST Flag", 0, true);
        md_Conversion.Set_Val("IOUT_UC_FAST Flag", 0, true);
        md_Declarations.Res_Mode[0] = true;
        md_Conversion.Set_Val("Res_Mode", 0, true);

        md_Declarations.ModH[1, 0] = 0;
        md_Declarations.Full_Bridge[0] = false;
        md_Declarations.POUT_OP_FAULT_LIMIT[2, 0] = 0;
        md_Conversion.Get_Val("ModH", 0);
        md_Conversion.Get_Val("Full Bridge", 0);
        md_Conversion.Get_Val("POUT_OP_FAULT_LIMIT", 0);
        md_Declarations.IOUT_OC_FAST_F[0, 0] = md_Declarations.IOUT_UC_FAST_F[0, 0] = 0;
        md_Declarations.Res_Mode[0] = false;
        md_Conversion.Get_Val("IOUT_OC_FAST Flag", 0);
        md_Conversion.Get_Val("IOUT_UC_FAST Flag", 0);
        md_Conversion.Get_Val("Res_Mode", 0);

        Assert.Equal(100, md_Declarations.ModH[1, 0]);
        Assert.True(md_Declarations.Full_Bridge[0]);
        Assert.Equal(350, md_Declarations.POUT_OP_FAULT_LIMIT[2, 0]);
        Assert.Equal((2, 1), (md_Declarations.IOUT_OC_FAST_F[0, 0], md_Declarations.IOUT_UC_FAST_F[0, 0]));
        Assert.True(md_Declarations.Res_Mode[0]);

        int register;
        if (adapter)
        {
            byte[] data = new byte[1];
            AardvarkApi.aa_i2c_write(md_Declarations.Device_Address[0, 0], AardvarkApi.TargetAddress, AardvarkI2cFlags.AA_I2C_NO_STOP, 2, new byte[] { 0xFE, 0x53 });
            AardvarkApi.aa_i2c_read(md_Declarations.Device_Address[0, 0], AardvarkApi.TargetAddress, AardvarkI2cFlags.AA_I2C_NO_FLAGS, 1, data);
            register = data[0];
        }
        else
        {
            register = md_Declarations.Reg_Value[256 + 0x53, 0];
        }
        Assert.Equal(0x80 | 100, register);
    }

    [AvaloniaFact]
    public void ALowByteFieldKeepsTheHighByteOfItsWordRegister()
    {
        Connect(true);
        int word = 0x0300;
        md_Aardvark_RALDAREN.I2C(0, 0xFE30, "W", 15, 0, ref word);
        md_Declarations.VOUT_OV_F[0, 0] = 5;

        md_Conversion.Set_Val("VOUT_OV Flag", 0, true);

        md_Aardvark_RALDAREN.I2C(0, 0xFE30, "R", 15, 0, ref word);
        Assert.Equal(0x0305, word);
    }

    [AvaloniaFact]
    public void BlockReadAllocatesTheBufferAndReturnsTheCount()
    {
        Connect(true);
        byte[] key = { 0x12, 0x34, 0x56, 0x78 };
        int size = 4;
        md_Aardvark_RALDAREN.block_read_write(0, 0xD7, "W", ref key, ref size);

        byte[] read = null;
        int length = 0;
        md_Aardvark_RALDAREN.block_read_write(0, 0xD7, "R", ref read, ref length);

        Assert.NotNull(read);
        Assert.Equal(4, length);
        Assert.Equal(new byte[] { 4, 0x12, 0x34, 0x56, 0x78 }, read[..5]);
    }

    [AvaloniaFact]
    public void ConversionRules()
    {
        // Two's complement both ways, 5-bit exponent and 11-bit mantissa.
        Assert.Equal(-2, md_Conversion.Compliment("G", 30, 5));
        Assert.Equal(30, md_Conversion.Compliment("R", -2, 5));
        Assert.Equal(15, md_Conversion.Compliment("G", 15, 5));
        Assert.Equal(-1024, md_Conversion.Compliment("G", 1024, 11));
        Assert.Equal(2047, md_Conversion.Compliment("R", -1, 11));
        Assert.Equal(1023, md_Conversion.Compliment("R", 1023, 11));

        // The smallest exponent whose mantissa stays below the limit, within -16..15.
        Assert.Equal(0, md_Conversion.EXP_Select(1022, 1023));
        Assert.Equal(1, md_Conversion.EXP_Select(1023, 1023));
        Assert.Equal(-1, md_Conversion.EXP_Select(350, 1023));
        Assert.Equal(-1, md_Conversion.EXP_Select(-350, 1023));
        Assert.Equal(-16, md_Conversion.EXP_Select(0.01f, 1023));
        Assert.Equal(15, md_Conversion.EXP_Select(1e9f, 1023));
        Assert.Equal(-12, md_Conversion.EXP_Select(15.9f, 65536));
        Assert.Equal(-11, md_Conversion.EXP_Select(16f, 65536));

        // Command code <-> register-table row.
        Assert.Equal("27", md_Conversion.Ext_Add_Conv(0x1B, "4G"));
        Assert.Equal("345", md_Conversion.Ext_Add_Conv(0xFE59, "4G"));
        Assert.Equal("345", md_Conversion.Ext_Add_Conv(345, "4G"));
        Assert.Equal("1Bh", md_Conversion.Ext_Add_Conv(27, "IC"));
        Assert.Equal("FE59h", md_Conversion.Ext_Add_Conv(345, "IC"));
        Assert.Equal("FE59", md_Conversion.Ext_Add_Conv(345, "hex"));

        // Board values in three EEPROM bytes come back unchanged.
        foreach (double value in new[] { 0.005, 12, -3.3, 470000, 0 })
        {
            double v = value;
            int high = 0, exp = 0, low = 0;
            md_Conversion.Mant_Exp("ME", ref v, ref high, ref exp, ref low);
            Assert.All(new[] { high, exp, low }, b => Assert.InRange(b, 0, 255));
            v = double.NaN;
            md_Conversion.Mant_Exp("V", ref v, ref high, ref exp, ref low);
            Assert.Equal(value, v);
        }
    }
}
