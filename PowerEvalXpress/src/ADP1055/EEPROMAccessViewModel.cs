/*
 * Shows one 512-location EEPROM page for viewing and editing as text, with a grid of
 * location/value pairs beside it. Typed text becomes character codes in the shared
 * md_Declarations.EEPROM_GUI_Val cache, and the grid mirrors them. Reading goes the other way:
 * md_Aardvark_RALDAREN.EEPROM fills the cache, then Display_Data rebuilds the grid and text from
 * it. Apply unlocks the EEPROM, makes two device calls, reads back, then locks again.
 */
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.ObjectModel;
using System.Runtime.Intrinsics.X86;

namespace Power_EvalXpress.ADP1055
{
    public partial class EepromLocationValue : BaseViewModel
    {
        [ObservableProperty]
        private int _location;

        [ObservableProperty]
        private int _value;

        /// <summary>
        /// Assigning through the generated properties raises change notifications for the grid
        /// cell.
        /// </summary>
        public EepromLocationValue(int loc, int val)
        {
            Location = loc;
            Value = val;
        }
    }
    
    public partial class EEPROMAccessViewModel : BaseViewModel
    {
        /// <summary>
        /// Kept only so CloseBtn can edit the root's footer items and switch its active feature.
        /// </summary>
        RootViewModelADP1055 root;
        #region Public Property
        [ObservableProperty]
        public int _cmbSelectedIndex;

        private string _mySelectedItem;

        /// <summary>
        /// Setting this property re-reads the selected page from the device and redisplays it. It
        /// raises no change notification of its own.
        /// </summary>
        public string MySelectedItem
        {
            get
            {
                return _mySelectedItem;
            }
            set
            {
                _mySelectedItem = value;
                CmbRelChanged(); // Calls the function that I want on property change
            }
        }
        [ObservableProperty]
        public string _labelCnt;

        [ObservableProperty]
        public string _txtInputeeprom;

        string Name;

        [ObservableProperty]
        private ObservableCollection<EepromLocationValue> _locationValue;

        [ObservableProperty]
        private ObservableCollection<string> _cmbItems;

        #endregion

        /// <summary>
        /// Offset from combo index to cache page slot. For example, index 0 uses slot 4 and passes
        /// 182 (0 + 4 + 178) to the EEPROM calls.
        /// </summary>
        int p = 4;
        public EEPROMAccessViewModel(RootViewModelADP1055 adp1055)
        {
            root = adp1055;
            // The flag is cleared while CreateList builds the collections and set again once they
            // exist.
            md_Declarations.isTabLoaded = false;
            md_Declarations.Selected_ID = Conversions.ToInteger(Name);
            CreateList();
            md_Declarations.isTabLoaded = true;
        }

        public void CmbRelChanged()
        {
            Get_Data();
            Display_Data();
        }
        /// <summary>
        /// Each edit rewrites all 512 locations: "AB" gives 65 and 66, then 510 zeros. Characters
        /// past 512 are not stored. Empty text skips the whole update, so the cache keeps its
        /// values.
        /// </summary>
        partial void OnTxtInputeepromChanged(string? oldValue, string newValue)
        {
            if (!string.IsNullOrEmpty(TxtInputeeprom))
            {
                // Conversion.Str puts a leading space before a non-negative number.
                LabelCnt = Conversion.Str(512 - TxtInputeeprom.Length) + " Characters left";
                int i;
                var loopTo = 512;
                string str = TxtInputeeprom;
                for (i = 1;i<=loopTo ; i++)
                {
                    int tmp;
                    if (i > TxtInputeeprom.Length)
                    {
                        tmp = 0;
                    }
                    else
                    {
                        // AscW gives the UTF-16 code unit of the character.
                        int chcode = Strings.AscW(str[i - 1]);
                        tmp = chcode;
                    }

                    md_Declarations.EEPROM_GUI_Val[i - 1, CmbSelectedIndex + p, Conversions.ToInteger(Name)] = tmp;
                    LocationValue[i - 1].Location = i - 1;
                    LocationValue[i - 1].Value = tmp;
                }
            }
        }

        /// <summary>
        /// Must run before any text change or display, since both index LocationValue[0..511].
        /// </summary>
        void CreateList()
        {
            LocationValue = new ObservableCollection<EepromLocationValue>();

            CmbItems = new ObservableCollection<string>();

            for (int i = 0; i < 512; i++)
            {
                LocationValue.Add(new EepromLocationValue(i, 0));
            }
            // Ten entries, Page6 to Page15, in combo index order.
            for (int i = 6; i <= 15; i++)
            {
                CmbItems.Add("Page" + i.ToString());
            }

            LabelCnt = "512 Characters left";

            // This sets only the index, not MySelectedItem, so nothing is read from the device
            // during construction.
            CmbSelectedIndex = 0;
        }

       

        [RelayCommand]
        public void Reset_btn()
        {
            // Zeroes the selected page in the cache and grid only; nothing is written to the
            // device.
            for (int i = 0; i < 512; i++)
            {
                LocationValue[i].Location = i;
                LocationValue[i].Value = 0;
                md_Declarations.EEPROM_GUI_Val[i, CmbSelectedIndex + p, Conversions.ToInteger(Name)] = 0;
            }
            LabelCnt = "512 Characters left";
            // The empty string makes OnTxtInputeepromChanged return early, so the zeros just
            // written stay.
            TxtInputeeprom = "";
        }

        [RelayCommand]
        public void cmb_Apply_Click()
        {
            // The read-back refreshes the cache and view from the device before the EEPROM is
            // locked again.
            md_Conversion.Set_Val("Unlock EEPROM", Conversions.ToInteger(Name), false);
            md_Aardvark_RALDAREN.EEPROM(Conversions.ToInteger(Name), CmbSelectedIndex + p + 178, "Re", 511, 0);
            md_Aardvark_RALDAREN.EEPROM(Conversions.ToInteger(Name), CmbSelectedIndex + p + 178, "W", 511, 0);
            Get_Data();
            Display_Data();
            md_Conversion.Set_Val("Lock EEPROM", Conversions.ToInteger(Name), false);
        }

        [RelayCommand]
        public void Reload_btn()
        {
            CmbRelChanged();
        }

        /// <summary>
        /// Fills the cache slot that Display_Data reads next.
        /// </summary>
        void Get_Data()
        {
            md_Aardvark_RALDAREN.EEPROM(Conversions.ToInteger(Name), CmbSelectedIndex + p + 178, "R", 511, 0);
        }

        void Display_Data()
        {
            int i;
            string c = "";
            var loopTo = 512;
            // Each cached value is cast to a char. Assigning the text afterwards fires
            // OnTxtInputeepromChanged, which writes the cache and grid again.
            for (i = 1;i <= loopTo; i++)
            {
                int val = md_Declarations.EEPROM_GUI_Val[i - 1, CmbSelectedIndex + p, Conversions.ToInteger(Name)];
                c = c + Convert.ToChar(val).ToString();

                LocationValue[i - 1].Location = i - 1;
                LocationValue[i - 1].Value = val;
            }

            // The text ends at the zero bytes that fill the rest of the page.
            TxtInputeeprom = c.TrimEnd('\0');
        }

        /// <summary>
        /// Removes the first footer entry for the EEPROM feature. It then activates the last
        /// remaining entry's feature, or InvalidateFeature when no entries remain.
        /// </summary>
        [RelayCommand]
        void CloseBtn()
        {
            FeatureList removalFeature = FeatureList.ADP1055EEPROM;
            EntityStruct? itemToBeDelete = null;
            foreach (var item in root.FooterItems)
            {
                if (item.BtnName == removalFeature)
                {
                    itemToBeDelete = item;
                    break;
                }
            }
            root.FooterItems.Remove(itemToBeDelete);
            // Check for count
            int count = root.FooterItems.Count;
            if (count > 0)
            {
                // Go to last element in the list
                root.Feature = root.FooterItems[count - 1].BtnName;
            }
            else
            {
                root.Feature = FeatureList.InvalidateFeature;
            }
            
        }
    }
}
