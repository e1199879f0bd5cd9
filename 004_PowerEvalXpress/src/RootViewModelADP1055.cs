using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Power_EvalXpress;

/// <summary>
/// Root of the ADP1055 product: its side menu, and the footer bar of open pages (FooterItems).
/// Showing a feature adds its tab; a page's CloseBtn removes the tab, which drops the page.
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

    public RootViewModelADP1055()
    {
        AddFeature("Setup", FeatureList.ADP1055Setup, null);
        AddFeature("Auto Setup", FeatureList.ADP1055AutoSetup, null);
        AddFeature("PWM & SR", FeatureList.ADP1055PWM, null);
        AddFeature("Monitor", FeatureList.ADP1055Monitor, null);
        AddFeature("Command Access", FeatureList.ADP1055CommandAccess, null);
        AddFeature("Checksum", FeatureList.ADP1055CheckSum, null);
        AddFeature("EEPROM", FeatureList.ADP1055EEPROM, null);
        AddFeature("Key Code", FeatureList.ADP1055KeyCode, null);
        AddFeature("PMBus Calculator", FeatureList.ADP1055PMBUSCal, null);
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
}
