/*
 * Presents the PGOOD settings: sixteen on/off switches for each of the PGOOD1 and PGOOD2 groups,
 * plus on and off debounce values for each group, all kept in the shared md_Declarations arrays.
 * SwtichState wraps one switch, and its change handlers copy the new state into the array slot for
 * its group and row, then call md_Conversion.Set_Val. The view model's constructor reads stored
 * values through Get_Val in FormSetupVB, then builds the switch collections from the arrays, with
 * isTabLoaded false in between. Debounce property changes flow the same way, and CloseBtn removes
 * this feature's footer entry and picks the feature to show next.
 */
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace Power_EvalXpress
{
    public partial class SwtichState : BaseViewModel
    {
        /// <summary>
        /// Toggling a switch runs both generated change handlers below: the first serves the PGOOD
        /// groups, the second the SMBALERT ones ("first", "second"). The constructor sets it before
        /// the group, so building a switch writes nothing.
        /// </summary>
        [ObservableProperty]
        public bool _isSelected;

        /// <summary>
        /// Chooses the handler branch and array a switch writes. The first handler uses "PGOOD1"
        /// and "PGOOD2". The second uses "second" for SMB1_IP and "first" for SMB2_IP. Any other
        /// value makes that handler write nothing.
        /// </summary>
        public string SwitchGroup;
        /// <summary>
        /// Row in the target array, 0 to 15 for the switches this view model builds.
        /// </summary>
        public int ind;
        /// <summary>
        /// Conversions.ToInteger turns this into 0, the column used for every array access here.
        /// </summary>
        private string Name = "0";

        public SwtichState(bool select, string swGrp, int index)
        {
            IsSelected = select;
            SwitchGroup = swGrp;
            ind = index;
        }

        /// <summary>
        /// Writes the switch as 0 or 1 at [ind, 0], then calls Set_Val with "PGOOD1 IP" or "PGOOD2
        /// IP" and column 0.
        /// </summary>
        partial void OnIsSelectedChanged(bool value)
        {
            if (SwitchGroup == "PGOOD1")
            {
                md_Declarations.PGOOD1_IP[ind, Conversions.ToInteger(Name)] = Convert.ToInt32(IsSelected);
                md_Conversion.Set_Val("PGOOD1 IP", Conversions.ToInteger(Name), false);
            }
            else if (SwitchGroup == "PGOOD2")
            {
                md_Declarations.PGOOD2_IP[ind, Conversions.ToInteger(Name)] = Convert.ToInt32(IsSelected);
                md_Conversion.Set_Val("PGOOD2 IP", Conversions.ToInteger(Name), false);
            }
        }

        partial void OnIsSelectedChanged(bool oldValue, bool newValue)
        {
            if (SwitchGroup == "second")
            {
                // A true newValue converts to 1L, so the slot gets 1; false gives 0.
                md_Declarations.SMB1_IP[ind, Conversions.ToInteger(Name)] = Conversions.ToInteger(Interaction.IIf(Convert.ToInt64(newValue) == 1L, 1, 0));
            }
            else if (SwitchGroup == "first")
            {
                md_Declarations.SMB2_IP[ind, Conversions.ToInteger(Name)] = Conversions.ToInteger(Interaction.IIf(Convert.ToInt64(newValue) == 1L, 1, 0));
            }
            else
            {
                // Any other group skips the SMBALERT Set_Val call, including the PGOOD groups and
                // the null group seen during construction.
                return;
            }
            md_Conversion.Set_Val("SMBALERT", Conversions.ToInteger(Name), false);
        }


    }

    public partial class PGOODSettingsViewModel : BaseViewModel
    {
        RootViewModelADP1055 root;
        [ObservableProperty]
        public ObservableCollection<SwtichState> _switches;

        [ObservableProperty]
        public ObservableCollection<SwtichState> _switches1;

        [ObservableProperty]
        public ObservableCollection<SwtichState> _switches_pgood;

        [ObservableProperty]
        public ObservableCollection<SwtichState> _switches1_pgood;

        [ObservableProperty]
        public int _ondebounce1;

        [ObservableProperty]
        public int _offdebounce1;

        [ObservableProperty]
        public int _ondebounce2;

        [ObservableProperty]
        public int _offdebounce2;

        [ObservableProperty]
        public ObservableCollection<string> _on_off_debounce_cmb = new ObservableCollection<string>(new[] { "0ms", "160ms", "360ms", "560ms" });

        [ObservableProperty]
        public ObservableCollection<string> _pgood2switches;

        [ObservableProperty]
        public ObservableCollection<string> _pgood1switches;


        private string Name = "0";
        public PGOODSettingsViewModel(RootViewModelADP1055 adp1055)
        {
            root = adp1055;

            // Held false while the switches and debounce values load, and set true once the loop
            // is done.
            md_Declarations.isTabLoaded = false;

            Switches_pgood = new ObservableCollection<SwtichState>();
            Switches1_pgood = new ObservableCollection<SwtichState>();
            Pgood2switches = new ObservableCollection<string>();
            Pgood1switches = new ObservableCollection<string>();
            // Runs before the loop, so any values Get_Val places in the arrays are there when the
            // switches read them.
            FormSetupVB();

            // Builds sixteen switches per group for rows 0 to 15. Each label list is replaced with
            // the same sixteen names on every pass, so after the loop each list holds those names
            // once.
            for (int j = 0; j <= 15; j++)
            {
                Pgood2switches = new ObservableCollection<string>(new[] { "_VOUT", "_IOUT/POUT", "_INPUT", "_TEMPERATURE", "_GPIO2/4", "_GPIO1/3", "_WARN_TOFF_MAX", "_IOUT_UC_FAST_FAULT", "_CONSTANT CURRENT", "_IIN_OC_FAST_FAULT", "_IOUT_OC_FAST_FAULT", "_VOUT_OV_FAST", "_SOFT_STOP_RAMP", "_SYNC_UNLOCK", "_MAX_BBOX_REC", "_SOFT_START_FILTER" });
                // Row j, column 0 of PGOOD1_IP becomes the switch's starting state: 0 gives false
                // and any other value gives true.
                Switches1_pgood.Add(new SwtichState(Convert.ToBoolean(md_Declarations.PGOOD1_IP[j, Conversions.ToInteger(Name)]), "PGOOD1", j));

                Pgood1switches = new ObservableCollection<string>(new[] { "_TON_MAX_FAULT", "_IOUT_UC_FAULT", "_POUT_OP_FAULT", "_IIN_OC_FAULT", "_VIN_OV_FAULT", "_VOUT_UV_FAULT", "_VOUT_OV_FAULT", "_IOUT_OC_FAULT", "_VIN_UV_FAULT", "_IIN_OC_FAST_FAULT", "_IOUT_OC_FAST_FAULT", "_VOUT_OV_FAST", "_SOFT_START_RAMP", "_OT_FAULT", "_SR_OFF", "_OFF" });
                Switches_pgood.Add(new SwtichState(Convert.ToBoolean(md_Declarations.PGOOD2_IP[j, Conversions.ToInteger(Name)]), "PGOOD2", j));
            }

            md_Declarations.isTabLoaded = true;
        }

        public void FormSetupVB()
        {
            // A false result from any Get_Val stops the remaining reads, so the later debounce
            // properties keep their defaults of 0.
            if (!md_Conversion.Get_Val("PGOOD1 IP", Conversions.ToInteger(Name))) return;
            if (!md_Conversion.Get_Val("PGOOD2 IP", Conversions.ToInteger(Name))) return;

            if (!md_Conversion.Get_Val("PGOOD1 ON Deb", Conversions.ToInteger(Name))) return;
            // Assigning a value that differs from the current one fires OnOndebounce1Changed. That
            // handler stores the value back in the same slot and calls Set_Val.
            Ondebounce1 = md_Declarations.PGOOD1_ON_Deb[Conversions.ToInteger(Name)];

            if (!md_Conversion.Get_Val("PGOOD1 OFF Deb", Conversions.ToInteger(Name))) return;
            Offdebounce1 = md_Declarations.PGOOD1_OFF_Deb[Conversions.ToInteger(Name)];

            if (!md_Conversion.Get_Val("PGOOD2 ON Deb", Conversions.ToInteger(Name))) return;
            Ondebounce2 = md_Declarations.PGOOD2_ON_Deb[Conversions.ToInteger(Name)];

            if (!md_Conversion.Get_Val("PGOOD2 OFF Deb", Conversions.ToInteger(Name))) return;
            Offdebounce2 = md_Declarations.PGOOD2_OFF_Deb[Conversions.ToInteger(Name)];
        }

        partial void OnOndebounce1Changed(int value)
        {
            // Copies the new value into slot 0 of the PGOOD1 on-debounce array and passes that
            // setting name to Set_Val. The other three debounce handlers do the same for their own
            // arrays.
            md_Declarations.PGOOD1_ON_Deb[Conversions.ToInteger(Name)] = Ondebounce1;
            bool isWarning = md_Conversion.Set_Val("PGOOD1 ON Deb", Conversions.ToInteger(Name), false);
        }

        partial void OnOffdebounce1Changed(int value)
        {
            md_Declarations.PGOOD1_OFF_Deb[Conversions.ToInteger(Name)] = Offdebounce1;
            bool isWarning = md_Conversion.Set_Val("PGOOD1 OFF Deb", Conversions.ToInteger(Name), false);
        }

        partial void OnOndebounce2Changed(int value)
        {
            md_Declarations.PGOOD2_ON_Deb[Conversions.ToInteger(Name)] = Ondebounce2;
            bool isWarning = md_Conversion.Set_Val("PGOOD2 ON Deb", Conversions.ToInteger(Name), false);
        }

        partial void OnOffdebounce2Changed(int value)
        {
            md_Declarations.PGOOD2_OFF_Deb[Conversions.ToInteger(Name)] = Offdebounce2;
            bool isWarning = md_Conversion.Set_Val("PGOOD2 OFF Deb", Conversions.ToInteger(Name), false);
        }

        [RelayCommand]
        private void CloseBtn()
        {
            FeatureList feature = FeatureList.ADP1055PGOOD;
            // Stays null when no footer item has the PGOOD feature, and Remove then finds nothing
            // to take out.
            EntityStruct selected_item = null;
            foreach (EntityStruct item in root.FooterItems)
            {
                if (item.BtnName == feature)
                {
                    selected_item = item;
                    break;
                }
            }

            root.FooterItems.Remove(selected_item);

            // The last remaining footer item becomes the shown feature: with three items left,
            // index 2 is chosen. With none left, the feature becomes InvalidateFeature.
            int MaxCount = root.FooterItems.Count;
            if (MaxCount > 0)
            {
                root.Feature = root.FooterItems[MaxCount - 1].BtnName;
            }
            else
            {
                root.Feature = FeatureList.InvalidateFeature;
            }

        }
    }
}
