/*
 * A view model for an Avalonia checksum page that shows a device checksum and a checksum read from
 * a chosen .55s file, and lists the registers whose two values differ. The constructor resets the
 * labels through Form_Setup and fixes the selected ID at 0 from the Name field. DeviceCheckSum and
 * CheckSumClick each fill one label. Btn_CompareChecksum_Click compares the two value tables in
 * md_Declarations and rebuilds Lv_Reg. CloseBtn removes this page's footer entry and moves
 * root.Feature to another page.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace Power_EvalXpress
{
    /// <summary>
    /// One row of the mismatch list: Add holds the register address text, and both values are
    /// uppercase hex with a " h" suffix.
    /// </summary>
    public class InfoData
    {
        public string? Add { get; set; }
        public string? Name { get; set; }
        public string? DeviceValue { get; set; }
        public string? FileVAlue { get; set; }

    }

    public partial class CheckSumViewModel : BaseViewModel
    {
        private RootViewModelADP1055 root;
        /// <summary>
        /// The toolkit generates a public property for each [ObservableProperty] field by dropping
        /// the leading underscore, such as Lbl_DeviceCheckSum here.
        /// </summary>
        [ObservableProperty] public string _lbl_DeviceCheckSum;
        [ObservableProperty] public ObservableCollection<InfoData> _lv_Reg;
        [ObservableProperty] public string _lbl_FileName;
        [ObservableProperty] public string _lbl_CompareChecksums;
        public TopLevel topLevel1;
        [ObservableProperty] public string _lbl_FileChecksum;

        /// <summary>
        /// Name is parsed as an integer wherever a column of the value tables is chosen, so "0"
        /// always selects column 0.
        /// </summary>
        string Name = "0";

        public CheckSumViewModel(RootViewModelADP1055 adp1055)
        {
            // isTabLoaded stays false while Form_Setup assigns the labels and is set to true only
            // afterwards.
            md_Declarations.isTabLoaded = false;
            this.root = adp1055;
            md_Declarations.Selected_ID = Conversions.ToInteger(Name);

            Form_Setup();

            md_Declarations.isTabLoaded = true;
        }

        [RelayCommand]
        public void DeviceCheckSum()
        {
            if (md_Declarations.Simulation_Mode)
            {
                Lbl_DeviceCheckSum = "Simulaton Mode";
            }
            else
            {
                // Conversion.Hex gives uppercase hex without a prefix, so a result of 4660 shows
                // as "1234".
                Lbl_DeviceCheckSum = Conversion.Hex(md_Load_Save.Device_CRC(Conversions.ToInteger(Name))).ToString();
            }
        }

        /// <summary>
        /// Lets the user pick a .55s file, starting in the settings folder (created when missing),
        /// and shows its checksum. async void: an exception thrown here goes to the
        /// synchronization context rather than to a caller.
        /// </summary>
        public async void CheckSumClick(TopLevel topLevel)
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify);
            // Directory.CreateDirectory does nothing if the folder already exists, so the picker
            // always has this start folder.
            dir += "/DortaTor Inc/ADP1055";
            Directory.CreateDirectory(dir);

            var storageProvider = topLevel.StorageProvider;
            var storageFolder = await storageProvider.TryGetFolderFromPathAsync(dir);

            if (storageFolder is null)
                throw new Exception($"Unable to access the folder at path: {dir}");

            var fileTypeFilter = new FilePickerFileType("55s files")
            {
                Patterns = ["*.55s"]
            };

            var files = await storageProvider.OpenFilePickerAsync(new FilePickerOpenOptions()
            {
                Title = "Open 55s File",
                AllowMultiple = false,
                FileTypeFilter = new[] { fileTypeFilter },
                SuggestedStartLocation = storageFolder
            });

            // A cancelled picker returns an empty list, so both file labels keep their previous
            // text.
            if (files.Count >= 1)
            {
                if (!string.IsNullOrEmpty(files[0].Path.LocalPath))
                {
                    Lbl_FileName = files[0].Name;
                    // The file checksum uses md_Declarations.Selected_ID, which the constructor
                    // set from Name.
                    Lbl_FileChecksum = Conversion.Hex(md_Load_Save.File_CRC(files[0].Path.LocalPath, md_Declarations.Selected_ID));
                }
            }
        }

        [RelayCommand]
        public void Btn_CompareChecksum_Click()
        {
            string[] Arr = new string[4];
            string Result_Text;

            int j;
            int chk_i = 0;
            Result_Text = "Match";
            // A new collection is assigned on each run, so rows from an earlier comparison are
            // cleared and the bound list is told of the change.
            Lv_Reg = new ObservableCollection<InfoData>();
            // Indices 0 to 255 are plain addresses and 256 to 511 are extended addresses shown
            // with an FE prefix.
            for (var i = 0; i <= 511; i++)
            {
                InfoData data = new();
                // A register is compared only when its access is "RW" or "WO" and Reg[i, 3] equals
                // 0, and it is not 27, 244 or 245. The comparisons are late-bound, so the table
                // cells can hold any object type.
                if (Conversions.ToBoolean(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.AndObject(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 1], "WO", false)), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[i, 3], 0, false)), Operators.ConditionalCompareObjectNotEqual(i, 27, false)), Operators.ConditionalCompareObjectNotEqual(i, 244, false)), Operators.ConditionalCompareObjectNotEqual(i, 245, false))))
                {
                    if (md_Declarations.Reg_Value[i, Conversions.ToInteger(Name)] != md_Declarations.Reg_Value_CRC[i, Conversions.ToInteger(Name)])
                    {
                        if (i < 256)
                        {
                            data.Add = Conversion.Hex(i) + " h";
                        }
                        else
                        {
                            // For example, i = 261 gives j = 5, shown as "FE05 h", and i = 300
                            // gives j = 44, shown as "FE2C h". The padding zero keeps the address
                            // at four digits.
                            j = i - 256;
                            if (j < 16)
                            {
                                data.Add = ("FE0" + Conversion.Hex(j)) + " h";
                            }
                            else
                            {
                                data.Add = ("FE" + Conversion.Hex(j)) + " h";
                            }
                        }
                        data.Name = md_Declarations.Reg[i, 0].ToString();
                        data.DeviceValue = Conversion.Hex(md_Declarations.Reg_Value[i, Conversions.ToInteger(Name)]) + " h";
                        data.FileVAlue = Conversion.Hex(md_Declarations.Reg_Value_CRC[i, Conversions.ToInteger(Name)]) + " h";

                        Result_Text = "Error";
                        Lv_Reg.Add(data);
                    }
                }
                else if ((i == 27) | (i == 244) | (i == 245))
                {
                    // A null cell counts as an empty string, so two null cells match. Column 1 is
                    // shown as the device value and column 0 as the file value.
                    if ((md_Declarations.checksum_block[chk_i, 0] ?? "") != (md_Declarations.checksum_block[chk_i, 1] ?? ""))
                    {

                        data.Add = Conversion.Hex(i) + " h";
                        data.Name = md_Declarations.Reg[i, 0].ToString();
                        data.DeviceValue = md_Declarations.checksum_block[chk_i, 1] + " h";
                        data.FileVAlue = md_Declarations.checksum_block[chk_i, 0] + " h";

                        Result_Text = "Error";
                        Lv_Reg.Add(data);
                    }
                    chk_i++;
                }
            }
            // The label reads "Error" if any row was added, and "Match" otherwise, including when
            // no register qualified.
            Lbl_CompareChecksums = Result_Text;
        }

        private void Form_Setup()
        {
            if (md_Declarations.Simulation_Mode)
            {
                Lbl_DeviceCheckSum = "Simulaton Mode";
            }
            else
            {
                Lbl_DeviceCheckSum = "0";
            }

            Lbl_FileChecksum = "0";

            Lbl_CompareChecksums = "Match / Error";
            Lbl_FileName = "No File Loaded";

        }

        [RelayCommand]
        private void CloseBtn()
        {
            FeatureList feature = FeatureList.ADP1055CheckSum;
            EntityStruct? result = null;

            // Only the first footer item whose BtnName is ADP1055CheckSum is taken.
            foreach (var item in root.FooterItems)
            {
                if (item.BtnName == feature)
                {
                    result = item;
                    break;
                }
            }

            root.FooterItems.Remove(result!);

            int count = root.FooterItems.Count;

            // After removal, the last remaining footer item becomes the active feature. If none is
            // left, root.Feature is set to InvalidateFeature.
            if (count > 0)
            {
                root.Feature = root.FooterItems[count - 1].BtnName;
            }
            else
            {
                root.Feature = FeatureList.InvalidateFeature;
            }
        }
    }
}
