using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Power_EvalXpress;

/// <summary>
/// Root of the ADP1055 product: its side menu, and the footer bar of open pages (FooterItems).
/// Showing a feature adds its tab; a page's CloseBtn removes the tab, which drops the page.
/// Its header bar shows the device (DeviceAdd) and offers Apply, Save to EEPROM, Load / Save
/// settings and Save HEX for the selected device (md_Declarations.Selected_ID).
/// </summary>
public partial class RootViewModelADP1055 : RootViewModel
{
    public ObservableCollection<EntityStruct> FooterItems { get; } = new ObservableCollection<EntityStruct>();

    /// <summary>
    /// Names of the settings md_Conversion.Set_Val queued while a page is loaded; Apply writes them.
    /// </summary>
    public List<string> ChangedRegisterValue { get; } = new List<string>();

    /// <summary>
    /// Backgrounds of the Apply and Save-to-EEPROM buttons; Set_Val paints them red while changes
    /// wait.
    /// </summary>
    [ObservableProperty]
    private IBrush _applyChangeBG = ButtonBackground;

    [ObservableProperty]
    private IBrush _eEPROMBtnBG = ButtonBackground;

    private static readonly IBrush ButtonBackground = new SolidColorBrush(Color.Parse("#1560BD"));

    /// <summary>
    /// The device in use ("..adapter -address h"), or "Simulation Mode"; set by the Setup page.
    /// </summary>
    [ObservableProperty]
    private string _deviceAdd;

    public md_Load_Save LoadSavedriverInstance { get; } = new md_Load_Save();

    /// <summary>
    /// The adapter module (Find_Devices, Fill_CRC); its static members do the transfers.
    /// </summary>
    public md_Aardvark_RALDAREN driverInstance { get; } = new md_Aardvark_RALDAREN();

    public RootViewModelADP1055()
    {
        AddFeature("Setup", FeatureList.ADP1055Setup, () => new SetUp());
        AddFeature("Auto Setup", FeatureList.ADP1055AutoSetup, () => new AutoSetup());
        AddFeature("PWM & SR", FeatureList.ADP1055PWM, () => new PWMAndSR());
        AddFeature("Monitor", FeatureList.ADP1055Monitor, () => new Monitor());
        AddFeature("Command Access", FeatureList.ADP1055CommandAccess, () => new CommandAccess());
        AddFeature("Checksum", FeatureList.ADP1055CheckSum, () => new CheckSum());
        AddFeature("EEPROM", FeatureList.ADP1055EEPROM, () => new ADP1055.EEPROMAccess());
        AddFeature("Key Code", FeatureList.ADP1055KeyCode, () => new ChangeKeynode());
        AddFeature("PMBus Calculator", FeatureList.ADP1055PMBUSCal, () => new Power_EvalXpres.PMBUSCalculator());
        AddPage(FeatureList.ADP1055GPIO, () => new GPIO());
        AddPage(FeatureList.ADP1055FilterSetting, () => new FilterSettings());
        AddPage(FeatureList.ADP1055Trim, () => new TrimSetting());
        AddPage(FeatureList.ADP1055FaultResponse, () => new FaultResponse());
        AddPage(FeatureList.ADP1055PGOOD, () => new PGOODSettings());
        AddPage(FeatureList.ADP1055SMBAlert, () => new SMBALERTSettings());
        FooterItems.CollectionChanged += FooterItems_CollectionChanged;
    }

    protected override void FeatureShown(FeatureList feature)
    {
        if (feature != FeatureList.InvalidateFeature && !FooterItems.Any(item => item.BtnName == feature))
        {
            FeatureItem entry = Features.FirstOrDefault(item => item.Feature == feature);
            FooterItems.Add(new EntityStruct { BtnName = feature, Name = entry?.Name ?? feature.ToString().Replace("ADP1055", "") });
        }
    }

    private void FooterItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.OldItems != null)
        {
            foreach (EntityStruct item in e.OldItems)
            {
                ForgetPage(item.BtnName);
            }
        }
    }

    [RelayCommand]
    private void ShowTab(EntityStruct tab)
    {
        Feature = tab.BtnName;
    }

    /// <summary>
    /// Writes each queued setting to the device and clears the queue.
    /// </summary>
    [RelayCommand]
    private void Apply()
    {
        foreach (string name in ChangedRegisterValue.ToList())
        {
            md_Conversion.Set_Val(name, md_Declarations.Selected_ID, true);
        }
        ChangedRegisterValue.Clear();
        ApplyChangeBG = ButtonBackground;
    }

    /// <summary>
    /// Stores the device's registers in its EEPROM, then the board values.
    /// </summary>
    [RelayCommand]
    private void SaveToEEPROM()
    {
        int id = md_Declarations.Selected_ID;
        md_Conversion.Set_Val("Unlock EEPROM", id, true);
        md_Conversion.Set_Val("Upload EEPROM", id, true);
        md_Conversion.Set_Val("Lock EEPROM", id, true);
        md_Load_Save.Save_Board_EEPROM(id);
        EEPROMBtnBG = ButtonBackground;
    }

    /// <summary>
    /// Loads a .55s settings file (fileName, or one the user picks) into the device; the open
    /// pages are built anew to show it.
    /// </summary>
    [RelayCommand]
    private async Task LoadSettings(string fileName)
    {
        fileName ??= await PickFile(false, "55s");
        if (fileName == null)
        {
            return;
        }
        md_Load_Save.Load_Settings(fileName, md_Declarations.Selected_ID, "All");
        // The device now holds the file alone: nothing queued before it waits.
        ChangedRegisterValue.Clear();
        ApplyChangeBG = EEPROMBtnBG = ButtonBackground;
        FeatureList shown = Feature;
        foreach (EntityStruct tab in FooterItems)
        {
            ForgetPage(tab.BtnName);
        }
        Feature = FeatureList.InvalidateFeature;
        Feature = shown;
    }

    /// <summary>
    /// Saves the device's settings to a .55s file (fileName, or one the user picks).
    /// </summary>
    [RelayCommand]
    private async Task SaveSettings(string fileName)
    {
        fileName ??= await PickFile(true, "55s");
        if (fileName != null)
        {
            md_Load_Save.Save_Settings(fileName, md_Declarations.Selected_ID, "All");
        }
    }

    /// <summary>
    /// Saves the device's settings as an Intel HEX file (fileName, or one the user picks).
    /// </summary>
    [RelayCommand]
    private async Task SaveHex(string fileName)
    {
        fileName ??= await PickFile(true, "hex");
        if (fileName != null)
        {
            md_Load_Save.Save_Hex(fileName, md_Declarations.Selected_ID);
        }
    }

    // Asks for a file of the extension in the main window; null when none is chosen.
    private static async Task<string> PickFile(bool save, string extension)
    {
        IStorageProvider storage = md_Declarations.window?.StorageProvider;
        if (storage == null)
        {
            return null;
        }
        var type = new FilePickerFileType(extension + " files") { Patterns = new[] { "*." + extension } };
        IStorageFile file = save
            ? await storage.SaveFilePickerAsync(new FilePickerSaveOptions { DefaultExtension = extension, FileTypeChoices = new[] { type } })
            : (await storage.OpenFilePickerAsync(new FilePickerOpenOptions { FileTypeFilter = new[] { type } })).FirstOrDefault();
        return file?.TryGetLocalPath();
    }
}
