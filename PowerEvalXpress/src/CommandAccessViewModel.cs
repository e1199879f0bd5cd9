/*
 * Implements a command access panel that lists the entries of the shared md_Declarations.Reg table
 * and reads or writes the chosen one through md_Aardvark_RALDAREN. Selecting a grid row changes
 * DataGridInd, which calls DataGrid_SelectedIndex; that turns the row's code text into a table
 * index and passes it to SetUpRegister. SetUpRegister sets the labels, the image and which
 * controls are visible, then reads the current value. A read writes the hex box, whose handler
 * fills the decimal box, whose handler rebuilds the bit list; clicking a bit rebuilds the decimal
 * text. The hexbox and isBinClicked flags stop these handlers from feeding back into each other.
 */
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MsBox.Avalonia;
using MsBox.Avalonia.Dto;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace Power_EvalXpress
{
    public partial class CommandAccessViewModel : BaseViewModel
    {
        // Private Variables
        private RootViewModelADP1055 root;
        /// <summary>
        /// Table index of the selected entry; codes above 255 are stored as 256 plus their low
        /// byte, so they fit the table's upper half.
        /// </summary>
        private int Reg_Selected;
        /// <summary>
        /// Set only for size "1" or "2" in SetUpRegister, and other sizes keep the earlier value;
        /// Dec_2Bin shows NumberOfBytes * 8 bits.
        /// </summary>
        public int NumberOfBytes = 0;
        /// <summary>
        /// Converted with Conversions.ToInteger and passed as the first argument of every I2C and
        /// block_read_write call, so it must stay numeric text.
        /// </summary>
        private string Name = "0";
        /// <summary>
        /// True while the hex handler writes the decimal box, so the decimal handler leaves the hex
        /// text as typed.
        /// </summary>
        private bool hexbox;
        private bool isHexChanged = true;
        /// <summary>
        /// Result of the last single-value I2C call; Get_Data only updates the hex box when it is
        /// true.
        /// </summary>
        private bool I2C_Flag;
        /// <summary>
        /// False while Dec_2Bin rebuilds the bit list, so any call of BitLabel_Click_Handler during
        /// the rebuild makes no change.
        /// </summary>
        public bool isBinClicked = false;
        /// <summary>
        /// Built on the first toggle of the continuous-read box and reused after that.
        /// </summary>
        private DispatcherTimer contReadTimer;

        // Properties
        // DataGrid Code Name
        [ObservableProperty]
        public ObservableCollection<ListViewData> _codeName;

        // Command Access DataGrid Index
        [ObservableProperty]
        public int _dataGridInd;

        // Command Code Label (Top)
        [ObservableProperty]
        public string _lbl_CmdCode;

        // Command Name Label
        [ObservableProperty]
        public string _lbl_CmdName;

        // Command Type
        [ObservableProperty]
        public string _lbl_CmdType;

        // DataGrid - Data Decimal
        [ObservableProperty]
        public string? _tbx_DataDec;

        // DataGrid - Hex Code Image Source
        [ObservableProperty]
        public Bitmap? _imgSrc;

        // ckbx_ContRead Checked
        [ObservableProperty]
        public bool ckbx_ContReadChecked;

        // Btn WriteSend Visibility
        [ObservableProperty]
        public bool _btn_WriteSendVis;

        // Btn Hex, Dec, Bin Visibility
        [ObservableProperty]
        public bool _btn_HexDecBinVis;

        // Read Button Visibility
        [ObservableProperty]
        public bool _btn_ReadVis;

        // ckbx_ContRead Visibility
        [ObservableProperty]
        public bool _ckbx_ContRead;

        // ckbx_DisReadBk Visibility
        [ObservableProperty]
        public bool _ckbx_DisReadBk;

        // txbx_BlockData Visibility
        [ObservableProperty]
        public bool _txbx_BlockData;

        // tbx_DataBlock Write Send Visibility
        [ObservableProperty]
        public bool _tbx_DataBlockWS;

        // Check box Disable Read Back
        [ObservableProperty]
        public bool _ckbx_DisReadBkChecked;

        // Data Digits Enable
        [ObservableProperty]
        public bool _isDigitsEnable;

        // TextBox Data Hex
        [ObservableProperty]
        public string _txbxDataHex;

        // Btn WriteSend 
        [ObservableProperty]
        public string _btn_WriteSend;

        // tbx_dataBlockTxt
        [ObservableProperty]
        public string _tbx_dataBlockTxt;

        // Data Hex MaxLength
        [ObservableProperty]
        public int _hexMaxLength;

        // Block Data MaxLength
        [ObservableProperty]
        public int _tbx_datablockMaxLength;

        // Binary Digits
        [ObservableProperty]
        public ObservableCollection<BinDigit> _binaryDigits;

        // DataGrid SelectedIndex
        partial void OnDataGridIndChanged(int oldValue, int newValue)
        {
            // The index is also kept in md_Declarations so that the constructor can select the
            // same row again when a new instance is built.
            DataGrid_SelectedIndex(newValue);
            md_Declarations.CommandAccessDataGridIndex = newValue;
        }

        // TextBox Data Dec TextChanged
        partial void OnTbx_DataDecChanged(string? oldValue, string? newValue)
        {
            // A new decimal value updates the hex box and the bit list.
            txbx_DataDec_TextChanged();
        }

        partial void OnTxbxDataHexChanged(string oldValue, string newValue)
        {
            // The handler writes the filtered text back, which raises this hook again; the
            // generated setter only notifies on a real change, so the second pass ends there.
            txbx_DataHex_TextChanged();
        }

        partial void OnTbx_dataBlockTxtChanged(string oldValue, string newValue)
        {
            // Block text is filtered to hex characters on each change.
            txbx_BlockData_TextChanged(this, EventArgs.Empty);
        }

        // ckbx_ContRead: while checked, the selected command is read again every second.
        partial void OnCkbx_ContReadCheckedChanged(bool value)
        {
            // Each tick calls BtnReadClick on the UI dispatcher at Background priority, so reads
            // run on the same thread as the bound properties.
            contReadTimer ??= new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Background, (sender, e) => BtnReadClick());
            // Unchecking stops the timer without disposing it; checking again restarts the same
            // timer.
            contReadTimer.IsEnabled = value;
        }

        partial void OnBinaryDigitsChanged(ObservableCollection<BinDigit>? oldValue, ObservableCollection<BinDigit> newValue)
        {
        }

        // Constructor
        public CommandAccessViewModel(RootViewModelADP1055 aDP1055)
        {
            root = aDP1055;
            // Kept false while the constructor loads the list and restores the row, then set true
            // at the end.
            md_Declarations.isTabLoaded = false;
            // Both collections must exist before frm_Registers_Load fills CodeName and
            // SetUpRegister can trigger Dec_2Bin.
            CodeName = new ObservableCollection<ListViewData>();
            BinaryDigits = new ObservableCollection<BinDigit>();

            this.Ckbx_DisReadBkChecked = false;

            // Fills the list and shows entry 3 before the stored row is applied.
            frm_Registers_Load();
            // Assigning -1 first (no row) makes the stored index raise a change notification even
            // when it is 0, so the panel shows the selected row.
            int storedIndex = md_Declarations.CommandAccessDataGridIndex;
            DataGridInd = -1;
            DataGridInd = storedIndex;
            md_Declarations.isTabLoaded = true;
        }

        // Form Reg Load
        private void frm_Registers_Load()
        {
            hexbox = false;
            CodeName.Clear();
            // Scans all 512 table entries; entries whose name column is empty are skipped, and so
            // is entry 0x1B.
            for (int c = 0; c <= 511; c++)
            {
                if (Conversions.ToBoolean(Operators.AndObject(Operators.ConditionalCompareObjectNotEqual(md_Declarations.Reg[c, 0], "", false), !(c == 0x1B))))
                {
                    // Each row pairs the code text from Ext_Add_Conv with the name column;
                    // DataGrid_SelectedIndex later reads the part of that code before the first
                    // 'h' as hex.
                    ListViewData varToAdd = new ListViewData(md_Conversion.Ext_Add_Conv(c, "IC"), md_Declarations.Reg[c, 0].ToString());
                    CodeName.Add(varToAdd);
                }
            }
            // Entry 3 is shown so the panel has content before any row is selected.
            SetUpRegister(3);
        }

        // DataGrid_Click
        public void DataGrid_SelectedIndex(int ind)
        {
            // An index of -1 means no row is selected, as when the constructor resets it, so
            // nothing is set up.
            if ((ind + 1) > 0)
            {
                Lbl_CmdCode = CodeName[ind].Code;
                string[] hexAdd;
                hexAdd = CodeName[ind].Code.Split('h');
                // Val reads "&H...&" as a hexadecimal Long; for example, text "FE20" before the
                // 'h' gives 65056.
                Reg_Selected = (int)(Math.Round(Conversion.Val(("&H" + hexAdd[0]) + "&")));
                if (Reg_Selected > 255)
                {
                    // Keeps the low byte and moves it to the upper half: 0xFE20 becomes 0x20 + 256
                    // = 288.
                    Reg_Selected = (Reg_Selected & 0xFF) + 256;
                }
                SetUpRegister(Reg_Selected);
            }
        }

        // SetUpRegister
        public void SetUpRegister(int regadd)
        {
            string imgpath;
            string BaseDir = AppDomain.CurrentDomain.BaseDirectory;
            if (regadd < 256)
            {
                // Images are named by the code in hex, so entry 0x1B loads "1B.png".
                imgpath = Path.Combine(BaseDir, "Restricted", "Images", Conversion.Hex(regadd) + ".png");
            }
            else
            {
                // Reverses the mapping from DataGrid_SelectedIndex: index 288 gives 0xFE00 + 32 =
                // 0xFE20, so it loads "FE20.png".
                imgpath = Path.Combine(BaseDir, "Restricted", "Images", Conversion.Hex(0xFE00 + (regadd - 256)) + ".png");
            }

            ImgSrc = new Bitmap(imgpath);

            // Column 0 of the table holds the name shown in the list.
            Lbl_CmdName = Conversions.ToString(md_Declarations.Reg[regadd, 0]);
            string param = md_Declarations.Reg[regadd, 2].ToString();
            // Column 2 is the size in bytes; "1" allows two hex digits and "2" allows four, and
            // any other size leaves both fields as they were.
            switch (param)
            {
                case "1":
                    NumberOfBytes = 1;
                    HexMaxLength = 2;
                    break;

                case "2":
                    NumberOfBytes = 2;
                    HexMaxLength = 4;
                    break;

                default:
                    break;
            }

            // Digit editing is enabled only for "RW" and "WO" entries.
            if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[regadd, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[regadd, 1], "WO", false))))
            {
                IsDigitsEnable = true;
            }
            else
            {
                IsDigitsEnable = false;
            }

            object RWO_Type = md_Declarations.Reg[regadd, 1];
            string RWO_Type_Str = RWO_Type as string;

            // Column 1 holds the access type; each case sets the type label and control
            // visibility, and every case but "S" and the default also reads the current value
            // unless read-back is disabled.
            switch (RWO_Type_Str)
            {
                case "RO":
                    Lbl_CmdType = "Read Only";
                    Btn_WriteSendVis = false;
                    Btn_HexDecBinVis = true;
                    Btn_ReadVis = true;
                    Ckbx_ContRead = true;
                    Ckbx_DisReadBk = true;
                    // The disable-read-back box stops the automatic read on selection; the Read
                    // button still reads.
                    if (!Ckbx_DisReadBkChecked)
                    {
                        Get_Data(regadd);
                    }

                    break;

                case "RW":
                    Lbl_CmdType = "Read / Write";
                    Btn_WriteSend = "Write";
                    Btn_WriteSendVis = true;
                    Btn_HexDecBinVis = true;
                    Btn_ReadVis = true;
                    Ckbx_ContRead = true;
                    Ckbx_DisReadBk = true;
                    if (!Ckbx_DisReadBkChecked)
                    {
                        Get_Data(regadd);
                    }
                    // Hides the block box left visible by an earlier block entry.
                    Txbx_BlockData = false;
                    break;

                case "WO":
                    Lbl_CmdType = "Write Only";
                    Btn_WriteSend = "Write";
                    Btn_WriteSendVis = true;
                    Btn_HexDecBinVis = true;
                    Btn_ReadVis = false;
                    Ckbx_ContRead = false;
                    Ckbx_DisReadBk = false;
                    if (!Ckbx_DisReadBkChecked)
                    {
                        Get_Data(regadd);
                    }
                    Txbx_BlockData = false;
                    break;

                // Send entries carry no data, so nothing is read and the digit buttons are hidden.
                case "S":
                    Lbl_CmdType = "Send";
                    Btn_WriteSend = "Send";
                    Btn_WriteSendVis = true;
                    Btn_HexDecBinVis = false;
                    Btn_ReadVis = false;
                    Ckbx_ContRead = false;
                    Ckbx_DisReadBk = false;
                    Txbx_BlockData = false;
                    break;

                case "B":
                    Lbl_CmdType = "Block - Read / Write";
                    Btn_WriteSend = "Write";
                    Btn_WriteSendVis = false;
                    Btn_HexDecBinVis = false;
                    Btn_ReadVis = false;
                    Ckbx_ContRead = false;
                    Ckbx_DisReadBk = false;
                    if (!Ckbx_DisReadBkChecked)
                    {
                        Get_Data(regadd);
                    }
                    Txbx_BlockData = true;
                    Tbx_DataBlockWS = true;
                    // Two hex characters per byte: a size of 4 allows 8 characters.
                    Tbx_datablockMaxLength = Conversions.ToInteger(Operators.MultiplyObject(md_Declarations.Reg[regadd, 2], 2));

                    if (regadd == 0xF4 | regadd == 0xF5)
                    {
                        Btn_WriteSendVis = false;
                    }
                    // Block contents are only fetched outside simulation mode; the Get_Data call
                    // above runs either way.
                    if (!md_Declarations.Simulation_Mode)
                    {
                        Get_block_data(regadd);
                    }
                    break;

                case "BR":
                    Lbl_CmdType = "Block - Read";
                    Btn_WriteSend = "Write";
                    Btn_WriteSendVis = false;
                    Btn_HexDecBinVis = false;
                    Btn_ReadVis = false;
                    Ckbx_ContRead = false;
                    Ckbx_DisReadBk = false;
                    if (!Ckbx_DisReadBkChecked)
                    {
                        Get_Data(regadd);
                    }
                    Txbx_BlockData = true;
                    Tbx_DataBlockWS = false;
                    Tbx_datablockMaxLength = Conversions.ToInteger(Operators.MultiplyObject(md_Declarations.Reg[regadd, 2], 2));
                    if (!md_Declarations.Simulation_Mode)
                    {
                        Get_block_data(regadd);
                    }
                    break;

                default:
                    break;
            }
        }

        // Get Data from Register
        private void Get_Data(int regadd)
        {
            int numBytes;
            int RegData = 0;
            // Eight times the size, minus one: size "2" gives 15, passed as the fourth I2C
            // argument.
            numBytes = Conversions.ToInteger(Operators.SubtractObject(Operators.MultiplyObject(8, md_Declarations.Reg[regadd, 2]), 1));
            I2C_Flag = md_Aardvark_RALDAREN.I2C(Conversions.ToInteger(Name), regadd, "R", numBytes, 0, ref RegData);
            if (I2C_Flag)
            {
                // Writing the hex box starts the chain that updates the decimal box and the bit
                // list.
                TxbxDataHex = Conversion.Hex(RegData);
                isHexChanged = true;
            }
        }

        // Get Block Data from Register
        private void Get_block_data(int regadd)
        {
            // block_read_write fills this array by reference; its first byte is taken as the count
            // of data bytes that follow.
            byte[] block_data_array = null;
            string tempStr = "";
            Tbx_dataBlockTxt = "";
            int len = 0;
            md_Aardvark_RALDAREN.block_read_write(Conversions.ToInteger(Name), regadd, "R", ref block_data_array, ref len);
            // A count of 0 or 0xFF leaves the block box empty.
            if ((block_data_array[0] != 0) & !(block_data_array[0] == 0xFF))
            {
                // MaxBytes is hard-coded as some registers are missing the MaxBytes
                // which leads to Loop/Block error.

                if (regadd == 0x99)
                {
                    block_data_array[0] = 23;
                }
                else if (regadd == 0x9A)
                {
                    block_data_array[0] = 19;
                }
                else if (regadd == 0x9B)
                {
                    block_data_array[0] = 23;
                }
                else if (regadd == 0x9C)
                {
                    block_data_array[0] = 9;
                }
                else if (regadd == 0x9D)
                {
                    block_data_array[0] = 11;
                }
                else if (regadd == 0x9E)
                {
                    block_data_array[0] = 13;
                }

                // Bytes are added from the last to the first, two digits each: with bytes {2,
                // 0x34, 0x12} the text is "1234".
                for (int i = block_data_array[0]; i >= 1; i += -1)
                {
                    if (block_data_array[i] < 0x10)
                    {
                        // Bytes below 0x10 get a leading zero, so every byte takes exactly two
                        // characters and Write_block_data can split the text in pairs.
                        tempStr = tempStr + "0" + Conversion.Hex(block_data_array[i].ToString());
                    }
                    else
                    {
                        tempStr += Conversion.Hex(block_data_array[i].ToString());
                    }
                }
            }

            // Setting the text runs the block handler, which filters it with Str_Hex.
            Tbx_dataBlockTxt = tempStr;
        }

        // Btn_Read
        [RelayCommand]
        private void BtnReadClick()
        {
            // Block entries use the block read; all other types use a single-value read.
            if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[Reg_Selected, 1], "B", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[Reg_Selected, 1], "BR", false))))
            {
                Get_block_data(Reg_Selected);
            }
            else
            {
                Get_Data(Reg_Selected);
            }
        }

        //Btn_Write
        [RelayCommand]
        private void WriteBtn()
        {
            int numBytes;
            int RegData;
            string RegDataStr;
            // Same size formula as Get_Data: eight times the size, minus one.
            numBytes = Conversions.ToInteger(Operators.SubtractObject(Operators.MultiplyObject(8, md_Declarations.Reg[Reg_Selected, 2]), 1));
            RegData = (int)(Math.Round(Conversion.Val(Tbx_DataDec)));
            RegDataStr = Tbx_dataBlockTxt;
            // "RW" and "WO" write the decimal value, "B" and "BR" write the block text, and any
            // other type goes through the "S" call with the decimal value.
            if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[Reg_Selected, 1], "RW", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[Reg_Selected, 1], "WO", false))))
            {
                I2C_Flag = md_Aardvark_RALDAREN.I2C(Conversions.ToInteger(Name), Reg_Selected, "W", numBytes, 0, ref RegData);
            }
            else if (Conversions.ToBoolean(Operators.OrObject(Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[Reg_Selected, 1], "B", false), Operators.ConditionalCompareObjectEqual(md_Declarations.Reg[Reg_Selected, 1], "BR", false))))
            {
                Write_block_data(Reg_Selected, RegDataStr);
            }
            else
            {
                I2C_Flag = md_Aardvark_RALDAREN.I2C(Conversions.ToInteger(Name), Reg_Selected, "S", numBytes, 0, ref RegData);
            }

            // These messages depend only on the entry and on GUI_settings[0] being 1; the result
            // of the call is not checked.
            if ((Reg_Selected == 0x12 & md_Declarations.GUI_settings[0] == 1))
            {
                ShowMessageBoxAsync("RESTORE_DEFAULT_ALL command is sent successfully.");
            }
            else if ((Reg_Selected == 0x15 & md_Declarations.GUI_settings[0] == 1))
            {
                ShowMessageBoxAsync("STORE_USER_ALL command is sent successfully.");
            }
            else if ((Reg_Selected == 0x16 & md_Declarations.GUI_settings[0] == 1))
            {
                ShowMessageBoxAsync("RESTORE_USER_ALL command is sent successfully.");
            }
        }

        // Filtering only HEX Chars in HEX TextBox
        public string Str_Hex(ref string field_val)
        {
            string retStr = null;
            // The text is checked up to its first non-hex character; if that character is the last
            // one it is dropped, a bad character anywhere else clears the whole text, and valid
            // text is returned unchanged. So "1G" gives "1" and "G1" gives "".
            string[] OK_Keys = new string[22] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F", "a", "b", "c", "d", "e", "f" };
            int i;
            bool OK_KeyFound = false;
            var loopTo = field_val.Length - 1;
            for (i = 0; i <= loopTo; i++)
            {
                if (OK_Keys.Contains(field_val.Substring(i, 1)))
                {
                }
                else
                {
                    OK_KeyFound = true;
                    break;
                }
            }

            if (OK_KeyFound)
            {
                // After the break, i is the position of the bad character.
                if (i == field_val.Length - 1)
                {
                    retStr = Strings.Left(field_val, field_val.Length - 1);
                }
                else
                {
                    retStr = "";
                }
            }
            else
            {
                retStr = field_val;
            }

            return retStr;
        }

        // Validation of HEX Characters
        public bool Hex_Data_Field_Valid(ref string field_val)
        {
            bool retVal = false;
            int i, j;
            // 0x15 is the last index of this 22-key list; when no key matches, j ends at 22. An
            // empty string counts as valid.
            string[] keys = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F", "a", "b", "c", "d", "e", "f" };
            retVal = true;
            var loopTo = field_val.Length - 1;
            for (i = 0; i <= loopTo; i++)
            {
                var loopTo1 = 0x15;
                for (j = 0; j <= loopTo1; j++)
                {
                    if (field_val.Substring(i, 1) == keys[j])
                    {
                        break;
                    }
                }
                // Valid only when some key matched before the list ran out.
                retVal = j <= loopTo1;
                if (!retVal)
                {
                    break;
                }
            }

            return retVal;
        }

        // Show Message Box
        private async void ShowMessageBoxAsync(string MsgTxt)
        {
            // Shows MsgTxt in a centred dialog with an OK button and an information icon; the
            // button pressed is not used.
            var box = MessageBoxManager.GetMessageBoxStandard(new MessageBoxStandardParams
            {
                ContentTitle = "Warning",
                ContentMessage = MsgTxt,
                ButtonDefinitions = MsBox.Avalonia.Enums.ButtonEnum.Ok,
                Icon = MsBox.Avalonia.Enums.Icon.Info,
                WindowStartupLocation = Avalonia.Controls.WindowStartupLocation.CenterScreen,
            });

            var result = await box.ShowAsync();
        }

        // Write Block Register Data
        private void Write_block_data(int regadd, string data)
        {
            // Holds up to 33 bytes, lowest-index byte first and with no count byte in front.
            byte[] TempArray = new byte[33];
            int arrindex = 0;
            int TempValue;
            // An odd digit count takes a leading 0, so the first digit is the high half of the
            // last byte instead of being dropped.
            data = data.PadLeft(data.Length + data.Length % 2, '0');
            // reverse back the loaded string into data
            for (int i = data.Length - 2; i >= 0; i -= 2)
            {
                // Each pair of characters is read as one hex byte.
                TempValue = Conversions.ToInteger("&H" + data[i] + data[i + 1]);
                TempArray[arrindex] = (byte)TempValue;
                arrindex += 1;
            }
            // The number of bytes filled is passed by reference as the length to write.
            int MaxBytes = arrindex;
            md_Aardvark_RALDAREN.block_read_write(Conversions.ToInteger(Name), regadd, "W", ref TempArray, ref MaxBytes);
        }

        // Data Hex TextChanged
        public void Txbx_DataHex_Click()
        {
            // Clicking the hex box stops continuous reading, so the timer does not overwrite a
            // value being typed.
            Ckbx_ContReadChecked = false;
        }

        private void txbx_DataHex_TextChanged()
        {
            // An empty hex box leaves the decimal box as it was.
            if (!string.IsNullOrEmpty(TxbxDataHex))
            {
                isHexChanged = false;
                string TempStr = TxbxDataHex;
                // The filtered text may be shorter or empty, as Str_Hex rules.
                TxbxDataHex = Str_Hex(ref TempStr);
                // Without this flag the decimal handler would rewrite the hex box as
                // Hex(Val(...)), turning text being typed such as "0A" into "A".
                hexbox = true;
                if (!string.IsNullOrEmpty(TxbxDataHex))
                {
                    // "FF" is read as 255.
                    Tbx_DataDec = Conversions.ToLong("&H" + TxbxDataHex).ToString();
                }
                hexbox = false;
            }
        }

        // Convert Dec to Bin
        private void Dec_2Bin(int val)
        {
            int buffer = 0;
            string binStr = Convert.ToString(val, 2);
            var loopTo = binStr.Length;
            // Pads with zeros up to NumberOfBytes * 8 digits: 5 with one byte gives "00000101".
            while (buffer < (NumberOfBytes * 8 - loopTo))
            {
                binStr = "0" + binStr;
                buffer += 1;
            }

            BinaryDigits.Clear();
            // Cleared during the rebuild and set again at the end.
            isBinClicked = false;
            // One BinDigit per bit, most significant first; the last argument is the bit position,
            // so the first of eight digits gets 7.
            for (buffer = 0; buffer < NumberOfBytes * 8; buffer++)
            {
                if (binStr[buffer] == '1')
                {
                    BinaryDigits.Add(new BinDigit(true, BitLabel_Click_Handler, NumberOfBytes * 8 - buffer - 1));
                }
                else
                {
                    BinaryDigits.Add(new BinDigit(false, BitLabel_Click_Handler, NumberOfBytes * 8 - buffer - 1));
                }
            }
            isBinClicked = true;
        }

        // Convert Bin to Dec
        private string Bin_2_Dec()
        {
            string buffer = "";
            int i = 0;

            // The bits are joined in list order, most significant first, and read in base 2: high,
            // low, high gives "101", which is 5.
            while (i < BinaryDigits.Count)
            {
                buffer += Convert.ToInt16(BinaryDigits[i].IsDigithigh).ToString();
                i++;
            }
            // An empty list returns the text "null", which BitLabel_Click_Handler checks for.
            if (buffer.Length > 0)
                return Convert.ToInt32(buffer, 2).ToString();
            else
                return "null";
        }

        // Data Dec TextChanged
        public void txbx_DataDec_Click()
        {
            // Clicking the decimal box stops continuous reading as well.
            Ckbx_ContReadChecked = false;
        }

        private void txbx_DataDec_TextChanged()
        {
            if (!string.IsNullOrEmpty(Tbx_DataDec))
            {
                // Only values below 0x10000 (65536) update the hex box and the bits; larger values
                // leave both as they were.
                if (Conversion.Val(Tbx_DataDec) < 0x10000)
                {
                    // Skipped while the hex handler is the one writing the decimal box.
                    if (!hexbox)
                        TxbxDataHex = Conversion.Hex(Conversion.Val(Tbx_DataDec));
                    isBinClicked = false;
                    // The bits take the number Val reads, as the hex box does, so text such as
                    // "12a" shows 12.
                    Dec_2Bin(Conversions.ToInteger(Conversion.Val(Tbx_DataDec)));
                    isBinClicked = true;
                }
            }
        }

        // BitLabel Handler
        public void BitLabel_Click_Handler()
        {
            // Calls made while the bit list is rebuilt are ignored.
            if (isBinClicked)
            {
                string binStr;

                binStr = Bin_2_Dec();
                if (binStr == "null")
                {
                    return;
                }
                else
                {
                    // Writing the decimal box updates the hex box and rebuilds the bit list from
                    // the new value.
                    Tbx_DataDec = binStr;
                }
            }
        }

        // txbx_BlockData TextChanged
        private void txbx_BlockData_TextChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Tbx_dataBlockTxt))
            {
                string TempStr = Tbx_dataBlockTxt;
                // Non-hex input is trimmed or cleared as in Str_Hex; the write path then splits
                // what is left into pairs of digits.
                Tbx_dataBlockTxt = Str_Hex(ref TempStr);
            }
        }

        // Btn_Close (RelayCommand)
        [RelayCommand]
        private void CloseBtn()
        {
            FeatureList featureToClose = FeatureList.ADP1055CommandAccess;
            EntityStruct itemToRemove = null;
            int lastindex;
            // Finds the first footer entry for this panel.
            for (int i = 0; i < root.FooterItems.Count; i++)
            {
                if (root.FooterItems[i].BtnName == featureToClose)
                {
                    itemToRemove = root.FooterItems[i];
                    break;
                }
            }

            //Remove item
            root.FooterItems.Remove(itemToRemove);

            // After removal, the last remaining footer entry becomes the active feature, or
            // InvalidateFeature when none are left.
            lastindex = root.FooterItems.Count;
            if (lastindex > 0)
            {
                root.Feature = root.FooterItems[lastindex - 1].BtnName;
            }
            else
            {
                root.Feature = FeatureList.InvalidateFeature;
            }
        }

    }
}
