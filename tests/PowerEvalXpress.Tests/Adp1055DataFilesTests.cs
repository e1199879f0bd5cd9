/*
 * Checks the shipped ADP1055 register map, the settings-file round trip and the Intel HEX export.
 * All three tests work on the shared static tables in md_Declarations (Reg, Board, SMB_Val,
 * VOUT_COMMAND) and on the simulated chip. Each test therefore reloads the register map, and the
 * two save tests also reload the full-bridge defaults, before checking, so no test depends on what
 * another left behind.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Avalonia.Headless.XUnit;
using Power_EvalXpress;
using Xunit;

namespace PowerEvalXpress.Tests;

/// <summary>
/// The ADP1055 data files shipped with the program and the jobs of md_Load_Save that read and
/// write them: the register map, settings files and the Intel HEX export.
/// </summary>
public class Adp1055DataFilesTests
{
    private static readonly string FullBridge = Path.Combine(AppContext.BaseDirectory, "FullBridge_DefaultValues.55s");

    [AvaloniaFact]
    public void LoadRegMapFillsTheRegisterTableBoardNamesAndFrequencies()
    {
        new md_Load_Save().Load_Reg_Map();

        Assert.Equal(new object[] { "VOUT_COMMAND", "RW", "2", 0 }, Row(0x21));
        Assert.Equal(new object[] { "STATUS_WORD", "RO", "2", 0 }, Row(0x79));
        // Each Row is the four map columns of one register. Row 256 + 0x59 is where the map keeps
        // its IIN_SCALE_MONITOR entry.
        Assert.Equal(new object[] { "STORE_USER_ALL", "WO", "1", 1 }, Row(0x15));
        Assert.Equal(new object[] { "PMBUS_CMD_MASK", "B", "32", 0 }, Row(0xF4));
        Assert.Equal(new object[] { "IIN_SCALE_MONITOR", "RW", "2", 0 }, Row(256 + 0x59));
        Assert.Equal("Vin", md_Declarations.Board_Name[0, 0]);
        Assert.Equal("SR 2", md_Declarations.Board_Name[37, 0]);
        Assert.Equal(149.925f, md_Declarations.Freq_Switch[1, 825]);
        // Entry 825 holds a shown frequency in row 1, and a mantissa (row 3) and exponent (row 2)
        // whose mantissa * 2^exponent gives exactly 150.
        Assert.Equal(150f, md_Declarations.Freq_Switch[3, 825] * MathF.Pow(2, md_Declarations.Freq_Switch[2, 825]));
    }

    private static object[] Row(int row)
    {
        return Enumerable.Range(0, 4).Select(c => md_Declarations.Reg[row, c]).ToArray();
    }

    [AvaloniaFact]
    public void SaveSettingsThenLoadSettingsRestoresRegistersAndBoard()
    {
        Adp1055RegisterLayerTests.Connect(true);
        new md_Load_Save().Load_Reg_Map();
        md_Load_Save.Load_Settings(FullBridge, 0, "All");
        Assert.Equal(48, md_Declarations.Board[0, 0]);

        md_Declarations.VOUT_COMMAND[0] = 5;
        md_Conversion.Set_Val("VOUT_COMMAND", 0, true);
        // High byte 0x40 is the mask and low byte 0x79 the status code STATUS_WORD, per the map
        // row above. Code 27 (0x1B) takes this pair.
        int alert = 0x40 * 256 + 0x79;
        md_Aardvark_RALDAREN.I2C(0, 27, "W", 15, 0, ref alert);
        md_Declarations.Board[4, 0] = 33;
        string file = Path.GetTempFileName();
        try
        {
            md_Load_Save.Save_Settings(file, 0, "All");
            // Reloading the defaults in between, with VOUT_COMMAND back at 12, shows that the
            // later asserts come from the saved file and not from leftover state.
            md_Load_Save.Load_Settings(FullBridge, 0, "All");
            md_Conversion.Get_Val("VOUT_COMMAND", 0);
            Assert.Equal(12, md_Declarations.VOUT_COMMAND[0]);

            md_Load_Save.Load_Settings(file, 0, "All");
        }
        finally
        {
            File.Delete(file);
        }

        md_Conversion.Get_Val("VOUT_COMMAND", 0);
        md_Conversion.Get_Val("SMBALERT", 0);
        Assert.Equal(5, md_Declarations.VOUT_COMMAND[0]);
        Assert.Equal(alert, md_Declarations.SMB_Val[1, 0]);
        Assert.Equal(33, md_Declarations.Board[4, 0]);
        Assert.Equal(48, md_Declarations.Board[0, 0]);

        // A register-only load keeps the board values, also from a file with no board lines.
        string registers = Path.GetTempFileName();
        // TakeWhile stops at the "Board Settings" line, so the copy keeps only the register lines.
        File.WriteAllLines(registers, File.ReadLines(FullBridge).TakeWhile(line => line != "Board Settings"));
        md_Declarations.Board[4, 0] = 21;
        md_Load_Save.Load_Settings(registers, 0, "Cmd");
        File.Delete(registers);
        Assert.Equal(21, md_Declarations.Board[4, 0]);
    }

    [AvaloniaFact]
    public void SaveHexWritesCheckedRecordsAndTheEndRecord()
    {
        Adp1055RegisterLayerTests.Connect(false);
        new md_Load_Save().Load_Reg_Map();
        md_Load_Save.Load_Settings(FullBridge, 0, "All");
        md_Declarations.SMB_Val[1, 0] = 0x40 * 256 + 0x79;
        string file = Path.GetTempFileName();
        string[] lines;
        try
        {
            md_Load_Save.Save_Hex(file, 0);
            lines = File.ReadAllLines(file);
        }
        finally
        {
            File.Delete(file);
        }

        foreach (string line in lines)
        {
            Assert.StartsWith(":", line);
            // The hex pairs after the colon, as bytes.
            byte[] bytes = Enumerable.Range(0, (line.Length - 1) / 2).Select(i => byte.Parse(line.Substring(1 + 2 * i, 2), NumberStyles.HexNumber)).ToArray();
            // Count byte, two address bytes, type byte, data and checksum: length = count + 5.
            Assert.True(bytes.Length == bytes[0] + 5, line);
            // The checksum makes every byte of a record sum to 0 mod 256.
            Assert.True(bytes.Sum(b => b) % 256 == 0, line);
        }
        // 0x10 data bytes at address 0x001B, where the SMBALERT pair 0x40, 0x79 written above
        // appears.
        Assert.Contains(lines, line => line.StartsWith(":10001B00") && line.Contains("4079"));
        // Two bytes at 0x0021, the VOUT_COMMAND code.
        Assert.Contains(lines, line => line.StartsWith(":0200210060"));
        // 0x76 data bytes starting at address 0x00B6.
        Assert.Contains(lines, line => line.StartsWith(":7600B60075010203"));
        // The Intel HEX end-of-file record, type 01, must come last.
        Assert.Equal(":00000001FF", lines[^1]);
    }
}
