/*
 * Builds a tree of found devices for selection, then hands control to the setup screen. The
 * constructor loads the register map, fills the CRC and runs device discovery, then scans the 64
 * rows of the statically imported Device_Address_Temp table into Nodes. If no row qualifies, it
 * turns on simulation mode and says so in LabelText. FinishClick disconnects unused adapters, adds
 * the devices and switches root.Feature to ADP1055Setup.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

using static Power_EvalXpress.md_Aardvark_RALDAREN;
using static Power_EvalXpress.md_Declarations;

namespace Power_EvalXpress
{
    /// <summary>
    /// Tree item for the device list; both constructors set Is_check to true, and the leaf
    /// constructor leaves SubNodes null.
    /// </summary>
    public class Node : BaseViewModel
    {
        public ObservableCollection<Node> SubNodes { get; }
        public string Title { get; }
        
        public bool Is_check { get; }
        public string DispalyPath { get; }

        public Node(string title, string dispalyPath)
        {
            Title = title;
            Is_check = true;
            DispalyPath = dispalyPath;
        }

        public Node(string title, string dispalyPath, ObservableCollection<Node> subNodes)
        {
            Title = title;
            SubNodes = subNodes;
            Is_check = true;
            DispalyPath = dispalyPath;
        }
    }
    public partial class StartDeviceViewmodel: BaseViewModel
    {
        public RootViewModelADP1055 root;
        [ObservableProperty]
        public ObservableCollection<Node>? _nodes;
        [ObservableProperty]
        public string? _labelText;

        public StartDeviceViewmodel(RootViewModelADP1055 adp1055)
        {
            root = adp1055;
            // isTabLoaded is held false while the device list is built and is set true once
            // loading ends.
            isTabLoaded = false;
            
            frm_devices_load();
            isTabLoaded = true;
        }

        private void frm_devices_load()
        {
            int i, j, l;
            int d = 0;

            // These calls run before the scan so the loop reads Device_Address_Temp only after
            // discovery.
            root.LoadSavedriverInstance?.Load_Reg_Map();
            root.driverInstance?.Fill_CRC();
            root.driverInstance?.Find_Devices();
            Nodes = new ObservableCollection<Node>();

            l = -1;
            j= 0;         
            for (i = 0; i <= 63; i++)
            {
                // Rows whose column 1 is zero are skipped; a node is added only when column 1
                // differs from the previous nonzero row, so 5, 5, 7 yields "5" and "7", each with
                // one hex child from that row's column 2.
                if (Device_Address_Temp[i,1] != 0)
                {
                    if (d != Device_Address_Temp[i,1])
                    {
                        j = 0;
                        l++;
                        d = Device_Address_Temp[i, 1];
                        Nodes.Add(new Node(Device_Address_Temp[i,1].ToString(), "/Resources/ImagesAdp1055/btn_EEPROM.BackgroundImage12.jpg",
                        [
                            new Node(Microsoft.VisualBasic.Conversion.Hex(Device_Address_Temp[i,2].ToString())+"h","/Resources/ImagesAdp1055/btn_EEPROM.BackgroundImage12.jpg")
                        ]));
                    }
                    else
                    {
                        j++;
                    }
                }
            }

            
            // l is still -1 only when no row had a nonzero column 1.
            if (l == -1)
            {
                simulation_mode_check = true;
                LabelText = "No ADP1055 found. Please click on 'Finish' to continue in Simulation Mode.";
            }
            else
            {
                simulation_mode_check = false;
                LabelText = "Please select the devices you want to communicate with using this GUI.";
            }

        }

        [RelayCommand]
        public void FinishClick()
        {

            isTabLoaded = false;
            disconnected_unused_aardvark();
            Add_Devices();
            root.Feature = FeatureList.ADP1055Setup;
            isTabLoaded = true;
        }

    }
}
