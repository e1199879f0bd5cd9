/*
 * Builds the Engineering page's register map: each (group, address, name) entry becomes a
 * RegisterRow added by reflection to the RegisterMap_ collection named after its group, and rows
 * of the read-only groups never write. Reads go row by row through the shared driver, while an
 * edited read/write row writes its new value and then rereads it. The map can be saved to an xlsx
 * workbook and loaded back, the load writing only read/write rows whose address text matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MsBox.Avalonia;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Welrevex;

namespace Power_EvalXpress.OBDEREN4162;

/// <summary>
/// Register map of the Engineering page: ten groups of register rows, read from the chip by
/// updateUI (and the Read button); a bit changed in a read/write row is written to the chip.
/// The OBDEREN4015 page uses the same model with its own register list.
/// </summary>
public partial class EngineeringOBDEREN4162ViewModel : BaseViewModel
{
    /// <summary>
    /// Group, address and name of each register (addresses and names from the page's help text).
    /// </summary>
    private static readonly (string Group, byte Address, string Name)[] Registers =
    {
        ("alerts", 0x36, "limit_alerts"), ("alerts", 0x37, "charger_state_alerts"), ("alerts", 0x38, "charge_status_alerts"),
        ("charger_alert_enables", 0x0E, "en_charger_state_alerts"), ("charger_alert_enables", 0x0F, "en_charge_status_alerts"),
        ("charger_settings", 0x10, "thermal_reg_start_temp"), ("charger_settings", 0x11, "thermal_reg_end_temp"),
        ("charger_settings", 0x1A, "charge_current_setting"), ("charger_settings", 0x1B, "vcharge_setting"),
        ("charger_settings", 0x1C, "c_over_x_threshold"), ("charger_settings", 0x1D, "max_cv_time"),
        ("charger_settings", 0x1E, "max_charge_time"), ("charger_settings", 0x29, "charger_config_bits"),
        ("charger_status", 0x34, "charger_state"), ("charger_status", 0x35, "charge_status"), ("charger_status", 0x39, "system_status"),
        ("charger_status", 0x42, "jeita_region"), ("charger_status", 0x43, "chem_cells"), ("charger_status", 0x44, "icharge_dac"),
        ("charger_status", 0x45, "vcharge_dac"), ("charger_status", 0x46, "iin_limit_dac"), ("charger_status", 0x4A, "telemetry_valid"),
        ("charger_status", 0x4B, "input_undervoltage_dac"),
        ("jeita_settings", 0x1F, "jeita_t1"), ("jeita_settings", 0x20, "jeita_t2"), ("jeita_settings", 0x21, "jeita_t3"),
        ("jeita_settings", 0x22, "jeita_t4"), ("jeita_settings", 0x23, "jeita_t5"), ("jeita_settings", 0x24, "jeita_t6"),
        ("jeita_settings", 0x25, "vcharge_jeita_5_6"), ("jeita_settings", 0x26, "vcharge_jeita_2_4"),
        ("jeita_settings", 0x27, "icharge_jeita_5_6"), ("jeita_settings", 0x28, "icharge_jeita_2_4"),
        ("switcher_settings", 0x15, "iin_limit_target"), ("switcher_settings", 0x16, "input_undervoltage_setting"),
        ("system_settings", 0x14, "config_bits"), ("system_settings", 0x19, "arm_ship_mode"),
        ("user_alert_enables", 0x0D, "en_limit_alerts"),
        ("user_alert_limit", 0x01, "vbat_lo_alert_limit"), ("user_alert_limit", 0x02, "vbat_hi_alert_limit"),
        ("user_alert_limit", 0x03, "vin_lo_alert_limit"), ("user_alert_limit", 0x04, "vin_hi_alert_limit"),
        ("user_alert_limit", 0x05, "vout_lo_alert_limit"), ("user_alert_limit", 0x06, "vout_hi_alert_limit"),
        ("user_alert_limit", 0x07, "iin_hi_alert_limit"), ("user_alert_limit", 0x08, "ibat_lo_alert_limit"),
        ("user_alert_limit", 0x09, "die_temp_hi_alert_limit"), ("user_alert_limit", 0x0A, "bsr_hi_alert_limit"),
        ("user_alert_limit", 0x0B, "thermistor_voltage_hi_alert_limit"), ("user_alert_limit", 0x0C, "thermistor_voltage_lo_alert_limit"),
        ("user_status", 0x30, "tchargetimer"), ("user_status", 0x31, "tcvtimer"), ("user_status", 0x3A, "vbat"),
        ("user_status", 0x3B, "vin"), ("user_status", 0x3C, "vout"), ("user_status", 0x3D, "ibat"), ("user_status", 0x3E, "iin"),
        ("user_status", 0x3F, "die_temp"), ("user_status", 0x40, "thermistor_voltage"), ("user_status", 0x41, "bsr"),
        ("user_status", 0x47, "vbat_filt"), ("user_status", 0x48, "bsr_charge_current"),
    };

    /// <summary>
    /// Rows of these groups get readOnly, so they neither write on edit nor take imported values;
    /// the names must match the Group strings exactly, since Contains compares ordinally.
    /// </summary>
    private static readonly string[] ReadOnlyGroups = { "alerts", "charger_status", "user_status" };

    private readonly DriverOBDEREN4162 driver;

    /// <summary>
    /// The constructor finds each collection by name, "RegisterMap_" plus the group, e.g. group
    /// "alerts" goes to RegisterMap_alerts, so renaming a property breaks that group.
    /// </summary>
    public ObservableCollection<RegisterRow> RegisterMap_alerts { get; } = new ObservableCollection<RegisterRow>();
    public ObservableCollection<RegisterRow> RegisterMap_charger_alert_enables { get; } = new ObservableCollection<RegisterRow>();
    public ObservableCollection<RegisterRow> RegisterMap_charger_settings { get; } = new ObservableCollection<RegisterRow>();
    public ObservableCollection<RegisterRow> RegisterMap_charger_status { get; } = new ObservableCollection<RegisterRow>();
    public ObservableCollection<RegisterRow> RegisterMap_jeita_settings { get; } = new ObservableCollection<RegisterRow>();
    public ObservableCollection<RegisterRow> RegisterMap_switcher_settings { get; } = new ObservableCollection<RegisterRow>();
    public ObservableCollection<RegisterRow> RegisterMap_system_settings { get; } = new ObservableCollection<RegisterRow>();
    public ObservableCollection<RegisterRow> RegisterMap_user_alert_enables { get; } = new ObservableCollection<RegisterRow>();
    public ObservableCollection<RegisterRow> RegisterMap_user_alert_limit { get; } = new ObservableCollection<RegisterRow>();
    public ObservableCollection<RegisterRow> RegisterMap_user_status { get; } = new ObservableCollection<RegisterRow>();

    /// <summary>
    /// The OBDEREN4162 page uses this class's own list; the protected constructor lets the
    /// OBDEREN4015 page pass its list instead.
    /// </summary>
    public EngineeringOBDEREN4162ViewModel(RootViewModelOBDEREN4162 root) : this(root.driverInstance, Registers)
    {
    }

    protected EngineeringOBDEREN4162ViewModel(DriverOBDEREN4162 driver, (string Group, byte Address, string Name)[] registers)
    {
        this.driver = driver;
        // Rows keep the list's order within each group; a group string with no matching property
        // makes GetProperty return null and the constructor throw.
        foreach (var (group, address, name) in registers)
        {
            var row = new RegisterRow(driver, address, name, ReadOnlyGroups.Contains(group));
            ((ObservableCollection<RegisterRow>)GetType().GetProperty("RegisterMap_" + group).GetValue(this)).Add(row);
        }
        // Reads every row once at construction, so the page opens with the chip's values when the
        // driver can reach it.
        updateUI();
    }

    /// <summary>
    /// Flattens the ten collections in this fixed group order; updateUI, export and the import
    /// lookup all walk rows this way, so a new collection must also be added here.
    /// </summary>
    public IEnumerable<RegisterRow> AllRows => new[]
    {
        RegisterMap_alerts, RegisterMap_charger_alert_enables, RegisterMap_charger_settings, RegisterMap_charger_status,
        RegisterMap_jeita_settings, RegisterMap_switcher_settings, RegisterMap_system_settings, RegisterMap_user_alert_enables,
        RegisterMap_user_alert_limit, RegisterMap_user_status
    }.SelectMany(group => group);

    /// <summary>
    /// Reads every register from the chip into its row (rows whose read fails keep their value).
    /// </summary>
    public void updateUI()
    {
        // Each row is a separate ReadReg call; a failed read leaves that row's previous value,
        // which is 0 for a row never read.
        foreach (RegisterRow row in AllRows)
        {
            row.Read();
        }
    }

    /// <summary>
    /// Generates ReadUserStatusCommand for the Read button; it rereads all groups through updateUI.
    /// </summary>
    [RelayCommand]
    private void ReadUserStatus()
    {
        updateUI();
    }

    /// <summary>
    /// One sheet "Registers": Address ("0xNN"), Name, Value ("0xNNNN") per register.
    /// </summary>
    public void ExportRegistersToExcel(string path)
    {
        var workbook = new XSSFWorkbook();
        ISheet sheet = workbook.CreateSheet("Registers");
        IRow header = sheet.CreateRow(0);
        header.CreateCell(0).SetCellValue("Address");
        header.CreateCell(1).SetCellValue("Name");
        header.CreateCell(2).SetCellValue("Value");
        // Row 0 holds the header, so register rows start at sheet row 1, where import also starts
        // reading.
        int index = 1;
        foreach (RegisterRow row in AllRows)
        {
            IRow line = sheet.CreateRow(index++);
            line.CreateCell(0).SetCellValue(row.RegisterAdd);
            line.CreateCell(1).SetCellValue(row.Name);
            // Four upper-case hex digits, e.g. 0x1A2B; on import, Convert.ToUInt16 with base 16
            // accepts the 0x prefix.
            line.CreateCell(2).SetCellValue("0x" + row.BinData.ToString("X4"));
        }
        using FileStream stream = File.Create(path);
        workbook.Write(stream);
    }

    /// <summary>
    /// Writes each read/write register listed in a file ExportRegistersToExcel made; read-only and
    /// unknown addresses are skipped.
    /// </summary>
    public void ImportRegistersFromExcel(string path)
    {
        using FileStream stream = File.OpenRead(path);
        // Only the first sheet is read, whatever its name.
        ISheet sheet = new XSSFWorkbook(stream).GetSheetAt(0);
        // LastRowNum is zero-based and inclusive, so the loop covers every row below the header.
        for (int i = 1; i <= sheet.LastRowNum; i++)
        {
            IRow line = sheet.GetRow(i);
            // Cells are read as text, and the address must equal RegisterAdd exactly, e.g. "0x1A";
            // "0x1a" or "1A" finds no row.
            string address = line?.GetCell(0)?.ToString();
            string value = line?.GetCell(2)?.ToString();
            // A missing row or cell gives null, which matches no row and is skipped.
            RegisterRow row = AllRows.FirstOrDefault(r => r.RegisterAdd == address);
            if (row != null && !row.ReadOnly && !string.IsNullOrEmpty(value))
            {
                // A value that is not hex or exceeds 0xFFFF throws and ends the import part-way;
                // registers written before it stay written, and the caller reports the error.
                row.Write(Convert.ToUInt16(value, 16));
            }
        }
    }

    [RelayCommand]
    private async Task UploadRegistersFromExcel()
    {
        // Without a classic desktop lifetime there is no window to host the picker, so the command
        // does nothing.
        var window = (Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;
        if (window == null)
            return;
        // Picks one .xlsx file; a cancelled dialog returns an empty list, handled next.
        var files = await window.StorageProvider.OpenFilePickerAsync(new FilePickerOpenOptions
        {
            Title = "Upload register configuration",
            FileTypeFilter = new[] { new FilePickerFileType("xlsx files") { Patterns = new[] { "*.xlsx" } } }
        });
        if (files.Count == 0)
            return;
        // A read, parse or write exception from the import is shown in a message box instead of
        // escaping the async command.
        try
        {
            ImportRegistersFromExcel(files[0].Path.LocalPath);
        }
        catch (Exception ex)
        {
            await MessageBoxManager.GetMessageBoxStandard("Upload", "The file could not be read: " + ex.Message).ShowAsync();
        }
    }
}

/// <summary>
/// One register row of the Engineering page. RegisterAdd ("0xNN") keys the help text and
/// BinaryDisplay's RW_Map; a change of BinData in a read/write row is written to the chip, and the
/// row then shows the chip's value.
/// </summary>
public partial class RegisterRow : BaseViewModel
{
    private readonly DriverOBDEREN4162 driver;
    /// <summary>
    /// True while Show assigns BinData, so a value read from the chip is not written back to it by
    /// OnBinDataChanged.
    /// </summary>
    private bool showing;

    public RegisterRow(DriverOBDEREN4162 driver, byte address, string name, bool readOnly)
    {
        this.driver = driver;
        Address = address;
        Name = name;
        ReadOnly = readOnly;
        // Two upper-case hex digits, e.g. address 0x3A gives "0x3A"; import and the help text
        // match on this exact form.
        RegisterAdd = "0x" + address.ToString("X2");
        // BinaryDisplay disables the listed bits (and hides the others): all 16 for a read-only row.
        ReservedBits = readOnly ? Enumerable.Range(0, 16).Select(bit => (ushort)bit).ToList() : null;
    }

    public byte Address { get; }
    public string Name { get; }
    public string RegisterAdd { get; set; }
    public bool ReadOnly { get; }
    public List<ushort> ReservedBits { get; }

    [ObservableProperty]
    private ushort _binData;

    /// <summary>
    /// Runs after every BinData assignment. A user edit on a read/write row restores the old value,
    /// writes the new one, and the reread then shows what the chip holds.
    /// </summary>
    partial void OnBinDataChanged(ushort oldValue, ushort newValue)
    {
        if (!showing && !ReadOnly)
        {
            // Showing the old value first means that if the reread after the write fails, the row
            // shows its last known value rather than the unconfirmed edit.
            Show(oldValue);
            Write(newValue);
        }
    }

    /// <summary>
    /// Rereads this register.
    /// </summary>
    [RelayCommand]
    private void Select()
    {
        Read();
    }

    public void Read()
    {
        // Only a SUCCESS status updates the row; any other status leaves BinData as it was.
        if (driver.ReadReg(Address, out ushort data) == Bridge.ResponseStatus.SUCCESS)
        {
            Show(data);
        }
    }

    /// <summary>
    /// Writes the register and shows what the chip then holds (a failed read keeps the row's value).
    /// </summary>
    public void Write(ushort value)
    {
        // The write's status is not checked; the reread below decides what the row shows.
        driver.WriteReg(Address, value);
        Read();
    }

    private void Show(ushort value)
    {
        // The change notification runs synchronously inside the assignment, so the flag covers
        // OnBinDataChanged and can be cleared right after.
        showing = true;
        BinData = value;
        showing = false;
    }
}
