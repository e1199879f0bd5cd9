/*
 * Builds the SMBALERT settings view: two collections of switch states are filled from
 * md_Declarations.SMB1_IP and SMB2_IP, using the column chosen by Name.
 * md_Declarations.isTabLoaded is held false from the start of the constructor until both
 * collections are filled. CloseBtn removes this feature's entry from the root footer and makes the
 * last remaining footer entry the active feature.
 */
using System;
using System.Collections.ObjectModel;
using Avalonia.Interactivity;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Avalonia.Media;
using Avalonia.Layout;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Threading;

namespace Power_EvalXpress
{
    public partial class SMBALERTSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Owning view model whose FooterItems and Feature are changed by CloseBtn.
        /// </summary>
        RootViewModelADP1055 root;

        [ObservableProperty]
        public ObservableCollection<SwtichState> _switches;

        [ObservableProperty]
        public ObservableCollection<SwtichState> _switches1;

        [ObservableProperty]
        public ObservableCollection<string> _smb1switchnames;

        [ObservableProperty]
        public ObservableCollection<string> _smb2switchnames;

        /// <summary>
        /// Parsed with Convert.ToInt32 as the column index for the SMB tables and for Get_Val, so
        /// "0" selects column 0.
        /// </summary>
        String Name = "0";
        public SMBALERTSettingsViewModel(RootViewModelADP1055 adp1055)
        {

            root = adp1055;

            // To prevent running getval before all switches are loaded below
            md_Declarations.isTabLoaded = false;

            // Created before SetUp and the loops so that every Add below has a collection to go
            // into.
            Switches = new ObservableCollection<SwtichState>();
            Switches1 = new ObservableCollection<SwtichState>();
            Smb1switchnames = new ObservableCollection<string>();
            Smb2switchnames = new ObservableCollection<string>();


            // Runs while isTabLoaded is still false and before any switch has been added.
            SetUp();

            for (int i = 0; i < 16; i++)
            {
                Smb2switchnames = new ObservableCollection<String>()
         {
          "_MFR_UNKNOWN", "_INVALID_COMMAND", "_INVALID_DATA", "_PEC_FAULT", "_COMM_FAULT", "_VIN_OV_FAULT", "_VIN_UV_FAULT", "_UNIT_OFF_LOW_VIN", "_IIN_OC_FAULT", "_GPIO4", "_GPIO3", "_GPIO2", "_GPIO1", "_IIN_OC_FAST_FAULT", "_IOUT_UC_FAST_FAULT", "_IOUT_OC_FAST_FAULT", "_VOUT_OV_FAST"
         };

                // Row i, column from Name: only an entry equal to exactly 1 turns the switch on; 0
                // or any other value such as 2 leaves it off.
                int Value2 = (md_Declarations.SMB1_IP[i, Convert.ToInt32(Name)] == 1) ? 1 : 0;
                // The "second" tag and the row index i identify this switch.
                Switches1.Add(new SwtichState(Convert.ToBoolean(Value2), "second", i));

            }

            for (int i = 0; i < 17; i++)
            {
                Smb1switchnames = new ObservableCollection<String>()
         {
          "_VOUT_OV_FAULT", "_VOUT_OV_WARNING", "_VOUT_UV_WARNING", "_VOUT_UV_FAULT", "_VOUT_MAX_WARNING", "_TON_MAX_FAULT", "_TOFF_MAX_WARNING", "_IOUT_OC_FAULT", "_IOUT_OC_LV_FAULT", "_IOUT_OC_WARNING", "_IOUT_UC_FAULT", "_CURRENT_SHARE_FAULT", "_POUT_OP_FAULT", "_OT_FAULT", "_OT_WARNING", "_BUSY"
         };
                int Value3 = (md_Declarations.SMB2_IP[i, Convert.ToInt32(Name)] == 1) ? 1 : 0;
                // The "first" tag and the row index i identify this switch.
                Switches.Add(new SwtichState(Convert.ToBoolean(Value3), "first", i));
            }

            // Reached only if both loops finish, so an exception above leaves the flag false.
            md_Declarations.isTabLoaded = true;
        }
        private void SetUp()
        {

            bool value = md_Conversion.Get_Val("SMBALERT", Convert.ToInt32(Name));

            if (value == false)
            {

            }
        }


        [RelayCommand]
        private void CloseBtn()
        {

            FeatureList thisFeature = FeatureList.ADP1055SMBAlert;
            EntityStruct removeItem = null;
            // The search stops at the first footer entry whose BtnName matches, so only one entry
            // is removed.
            foreach (var entityItem in root.FooterItems)
            {

                if (entityItem.BtnName == thisFeature)
                {

                    removeItem = entityItem;
                    break;
                }
            }

            root.FooterItems.Remove(removeItem);

            int itemCount = root.FooterItems.Count;

            // With three entries left after removal, index 2, the most recently added entry,
            // becomes the active feature.
            if (itemCount > 0)
            {

                root.Feature = root.FooterItems[itemCount - 1].BtnName;
            }
            else
            {

                root.Feature = FeatureList.InvalidateFeature;
            }
        }

      
    }
}
