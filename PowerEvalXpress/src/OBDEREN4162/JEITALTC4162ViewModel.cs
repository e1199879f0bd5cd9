using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using Welrevex;

namespace Power_EvalXpress.OBDEREN4162;

/// <summary>
/// JEITA page: the six temperature limits t1..t6 (registers 0x1F..0x24) and the charge voltage and
/// current of regions 2..6 (5-bit fields of 0x25..0x28), in engineering units, and the profile
/// drawn from them. The OBDEREN4015 has the same JEITA registers.
/// </summary>
public partial class JEITALTC4162ViewModel : BaseViewModel
{
    // Graph area of the page, in its own pixels: it spans t1..t6, regions R2..R6 of equal width
    // (R1 and R7, charger off, lie beside it). 20 axis labels of 24 px span its height.
    private const double GraphWidth = 1120;
    private const double GraphHeight = 470;
    private const double VoltageMax = 4.75;
    // Board value the page has no setting for: a 10 kΩ NTC (B = 3380 K) biased by 10 kΩ.
    private const double NtcBeta = 3380;
    private const double KelvinAt25 = 298.15;

    /// <summary>
    /// Register and bit offset of each field: Jeita_tN a whole signed word, the others 5 bits.
    /// </summary>
    private static readonly Dictionary<string, (byte Register, int Shift)> Fields = new Dictionary<string, (byte, int)>
    {
        { "Jeita_t1", (0x1F, 0) }, { "Jeita_t2", (0x20, 0) }, { "Jeita_t3", (0x21, 0) },
        { "Jeita_t4", (0x22, 0) }, { "Jeita_t5", (0x23, 0) }, { "Jeita_t6", (0x24, 0) },
        { "Vcharge_jeita_2", (0x26, 0) }, { "Vcharge_jeita_3", (0x26, 5) }, { "Vcharge_jeita_4", (0x26, 10) },
        { "Vcharge_jeita_5", (0x25, 0) }, { "Vcharge_jeita_6", (0x25, 5) },
        { "Icharge_jeita_2", (0x28, 0) }, { "Icharge_jeita_3", (0x28, 5) }, { "Icharge_jeita_4", (0x28, 10) },
        { "Icharge_jeita_5", (0x27, 0) }, { "Icharge_jeita_6", (0x27, 5) },
    };

    private readonly DriverOBDEREN4162 driver;
    // Full-scale thermistor code and charge current sense resistor RSNSB (Ω) of the chip's board.
    private readonly double thermistorFullScale;
    private readonly double rsnsb;

    [ObservableProperty] private string _jeita_t1 = "";
    [ObservableProperty] private string _jeita_t2 = "";
    [ObservableProperty] private string _jeita_t3 = "";
    [ObservableProperty] private string _jeita_t4 = "";
    [ObservableProperty] private string _jeita_t5 = "";
    [ObservableProperty] private string _jeita_t6 = "";
    [ObservableProperty] private string _vcharge_jeita_2 = "";
    [ObservableProperty] private string _vcharge_jeita_3 = "";
    [ObservableProperty] private string _vcharge_jeita_4 = "";
    [ObservableProperty] private string _vcharge_jeita_5 = "";
    [ObservableProperty] private string _vcharge_jeita_6 = "";
    [ObservableProperty] private string _icharge_jeita_2 = "";
    [ObservableProperty] private string _icharge_jeita_3 = "";
    [ObservableProperty] private string _icharge_jeita_4 = "";
    [ObservableProperty] private string _icharge_jeita_5 = "";
    [ObservableProperty] private string _icharge_jeita_6 = "";

    [ObservableProperty] private List<string> _yAxis;
    [ObservableProperty] private List<string> _currYAxis;
    [ObservableProperty] private ObservableCollection<TemData> _xAxis = new ObservableCollection<TemData>();
    [ObservableProperty] private Geometry _voltagePath;
    [ObservableProperty] private Geometry _currentPath;
    [ObservableProperty] private Geometry _tempPath;

    public JEITALTC4162ViewModel(RootViewModelOBDEREN4162 root) : this(root.driverInstance, 21829, 0.010)
    {
    }

    protected JEITALTC4162ViewModel(DriverOBDEREN4162 driver, double thermistorFullScale, double rsnsb)
    {
        this.driver = driver;
        this.thermistorFullScale = thermistorFullScale;
        this.rsnsb = rsnsb;
        YAxis = Ticks(VoltageMax, "F2");
        CurrYAxis = Ticks(CurrentMax, "F1");
        updateUI();
    }

    /// <summary>
    /// Reads the JEITA registers into the fields (a field whose register can't be read is left
    /// empty) and redraws the profile.
    /// </summary>
    public void updateUI()
    {
        foreach (var (name, (register, shift)) in Fields)
        {
            string text = "";
            if (driver.ReadReg(register, out ushort word) == Bridge.ResponseStatus.SUCCESS)
            {
                int code = name.StartsWith("Jeita") ? (short)word : (word >> shift) & 0x1F;
                double? value = ToValue(name, code);
                text = value == null ? "" : value.Value.ToString(name.StartsWith("Jeita") ? "F1" : name.StartsWith("V") ? "F3" : "F2", CultureInfo.InvariantCulture);
            }
            GetType().GetProperty(name).SetValue(this, text);
        }
        DrawProfile();
    }

    /// <summary>
    /// Enter in the text box textBoxName ("Vcharge_jeita_2_TB", "Jeita_t1_TB"...): converts its
    /// value to the register code and writes it into its field of the register. A value that is
    /// no number or out of the field's range writes nothing; the page then shows the chip's values.
    /// </summary>
    public void EnterKey(string textBoxName)
    {
        string name = textBoxName.Replace("_TB", "");
        if (!Fields.TryGetValue(name, out var field))
            return;
        string text = (string)GetType().GetProperty(name).GetValue(this);
        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value)
            && ToCode(name, value) is int code
            && driver.ReadReg(field.Register, out ushort word) == Bridge.ResponseStatus.SUCCESS)
        {
            ushort mask = name.StartsWith("Jeita") ? (ushort)0xFFFF : (ushort)(0x1F << field.Shift);
            word = (ushort)((word & ~mask) | ((code << field.Shift) & mask));
            driver.WriteReg(field.Register, word);
        }
        updateUI();
    }

    // Top of the current axis: a little above full scale, 32 mV across RSNSB.
    private double CurrentMax => 0.038 / rsnsb;

    private double? ToValue(string name, int code)
    {
        if (name.StartsWith("Vcharge"))
            return code * 0.0125 + 3.8125;
        if (name.StartsWith("Icharge"))
            return (code + 1) * 0.001 / rsnsb;
        // Thermistor code: RNTC / RBIAS = code / (full scale - code); beta model of the NTC.
        if (code <= 0 || code >= thermistorFullScale)
            return null;
        double ratio = code / (thermistorFullScale - code);
        return 1 / (1 / KelvinAt25 + Math.Log(ratio) / NtcBeta) - 273.15;
    }

    private int? ToCode(string name, double value)
    {
        int code;
        if (name.StartsWith("Vcharge"))
            code = (int)Math.Round((value - 3.8125) / 0.0125);
        else if (name.StartsWith("Icharge"))
            code = (int)Math.Round(value * rsnsb / 0.001 - 1);
        else
        {
            double ratio = Math.Exp(NtcBeta * (1 / (value + 273.15) - 1 / KelvinAt25));
            return (int)Math.Round(thermistorFullScale * ratio / (1 + ratio));
        }
        return code >= 0 && code <= 0x1F ? code : null;
    }

    private static List<string> Ticks(double max, string format) =>
        Enumerable.Range(0, 20).Select(i => ((19 - i) * max / 19).ToString(format, CultureInfo.InvariantCulture)).ToList();

    /// <summary>
    /// Voltage and current as steps over regions R2..R6, the six limits as vertical lines with
    /// their temperatures under the axis.
    /// </summary>
    private void DrawProfile()
    {
        double width = GraphWidth / 5;
        VoltagePath = Steps(region => Number(GetType().GetProperty("Vcharge_jeita_" + region).GetValue(this)) / VoltageMax, width);
        CurrentPath = Steps(region => Number(GetType().GetProperty("Icharge_jeita_" + region).GetValue(this)) / CurrentMax, width);
        var limits = new StringBuilder();
        XAxis.Clear();
        for (int t = 1; t <= 6; t++)
        {
            limits.Append(FormattableString.Invariant($"M {(t - 1) * width},0 V {GraphHeight} "));
            XAxis.Add(new TemData((string)GetType().GetProperty("Jeita_t" + t).GetValue(this), (t - 1) * width));
        }
        TempPath = Geometry.Parse(limits.ToString());
    }

    private static Geometry Steps(Func<int, double> level, double width)
    {
        var path = new StringBuilder(FormattableString.Invariant($"M 0,{GraphHeight}"));
        for (int region = 2; region <= 6; region++)
        {
            double y = GraphHeight * (1 - Math.Clamp(level(region), 0, 1));
            path.Append(FormattableString.Invariant($" V {y} H {(region - 1) * width}"));
        }
        return Geometry.Parse(path.Append(FormattableString.Invariant($" V {GraphHeight}")).ToString());
    }

    private static double Number(object text) =>
        double.TryParse(text as string, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;
}
