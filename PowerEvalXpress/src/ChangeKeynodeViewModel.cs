/*
 * Drives a dialog that changes a device keycode, sent with block_read_write and command 0xD7.
 * Construction sends the default keycode and reads back a reply whose byte 5 is 1 when the key
 * just sent is accepted, then either fills the old-keycode field or sends the stored user keycode.
 * The two type selectors set how many characters each field takes: 4 text characters, 8 hex digits
 * or 10 decimal digits. Finish_Click packs the old and new keys into 4 reversed bytes, sends the
 * old one, checks the status byte, and between unlocking and locking the EEPROM writes the new
 * one. CloseBtn removes this feature's footer entry and moves to the last one left.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Power_EvalXpress
{
    public partial class ChangeKeynodeViewModel : BaseViewModel
    {

        /// <summary>
        /// Owner whose FooterItems and Feature are updated by CloseBtn.
        /// </summary>
        private RootViewModelADP1055 root;

        /// <summary>
        /// Converted to the integer 0 and used as the index into user_keycode and keycode_entered.
        /// </summary>
        private readonly string Name = "0";

        [ObservableProperty]
        public bool _showKeyCode;

        /// <summary>
        /// Keeps the mask character in step with ShowKeyCode: true sets it from an empty string,
        /// false sets the '*' mask.
        /// </summary>
        partial void OnShowKeyCodeChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                Password_Char = Microsoft.VisualBasic.CompilerServices.Conversions.ToChar("");
            }
            else
            {
                Password_Char = Microsoft.VisualBasic.CompilerServices.Conversions.ToChar("*");
            }
        }
        [ObservableProperty]
        public bool _lblWarning_Visible;

        [ObservableProperty]
        public string _txt1;

        [ObservableProperty]
        public string _txt2;

        [ObservableProperty]
        public string _txt3;

        [ObservableProperty]
        public string _lbl_warning;

        [ObservableProperty]
        public char _password_Char;

        /// <summary>
        /// Type of the old keycode as Finish_Click reads it: 0 is text, 2 is decimal, and any other
        /// value is hex.
        /// </summary>
        [ObservableProperty]
        public int _oldKeyCodeType;

        /// <summary>
        /// The generated setter calls this only when the value really changes, so assigning the
        /// same index does not rerun the length update.
        /// </summary>
        partial void OnOldKeyCodeTypeChanged(int oldValue, int newValue)
        {
            ComboBox1_SelectedIndexChanged(newValue);
        }

        /// <summary>
        /// Type of the new keycode with the same meaning: 0 text, 2 decimal, anything else hex.
        /// </summary>
        [ObservableProperty]
        public int _newKeyCodeType;

        /// <summary>
        /// Each real change also clears both new-key fields through
        /// cmb_type_new_SelectedIndexChanged.
        /// </summary>
        partial void OnNewKeyCodeTypeChanged(int oldValue, int newValue)
        {
            cmb_type_new_SelectedIndexChanged(newValue);
        }

        /// <summary>
        /// Input limit for the old-key field, set to 4, 8 or 10 by ComboBox1_SelectedIndexChanged.
        /// </summary>
        [ObservableProperty]
        public int _txt1_MaxLength;

        /// <summary>
        /// Single input limit shared by both new-key fields.
        /// </summary>
        [ObservableProperty]
        public int _txt2MaxLen;

        /// <summary>
        /// isTabLoaded is a shared flag held false here, so other code reading it sees false until
        /// setup, including the device exchange, has finished.
        /// </summary>
        public ChangeKeynodeViewModel(RootViewModelADP1055 adp1055)
        {
            // '**These are global params
            md_Declarations.isTabLoaded = false;
            root = adp1055;
            // The fields must be non-null before frm_Password_change, which calls ToLower on Txt2
            // and Txt3 and would throw on null.
            Txt1 = "";
            Txt2 = "";
            Txt3 = "";

            this.frm_Password_change();
            md_Declarations.isTabLoaded = true;

        }

        /// <summary>
        /// Sends the default keycode, then reads the reply into Value. If byte 5 is 1, the old key
        /// is shown as FFFFFFFF in hex form and unmasked; otherwise the stored user keycode at
        /// index 0 is sent. Exceptions from that check or the second send are ignored, leaving the
        /// form as reset.
        /// </summary>
        private void frm_Password_change()
        {
            Txt2 = Txt2.ToLower();
            Txt3 = Txt3.ToLower();


            byte[] Value = new byte[6];
            int Size = 4;
            md_Aardvark_RALDAREN.block_read_write(md_Declarations.Selected_ID, 0xD7, "W", ref md_Declarations.defaut_RALDAREN_keycode, ref Size);
            int Size1 = 0;
            md_Aardvark_RALDAREN.block_read_write(md_Declarations.Selected_ID, 0xD7, "R", ref Value, ref Size1);

            Lbl_warning = "";
            // Both types default to 0, so these assignments fire the change hooks only when the
            // form held other values.
            OldKeyCodeType = 0;
            NewKeyCodeType = 0;

            Password_Char = '*';

            // Called directly because setting NewKeyCodeType to an unchanged 0 raises no hook;
            // this sets the 4-character limit and clears the new fields.
            cmb_type_new_SelectedIndexChanged(NewKeyCodeType);
            try
            {
                if (Value[5] == 1)
                {

                    Txt1 = "FFFFFFFF";
                    // OldKeyCodeType becoming 1 raises its hook, which sets the old-key limit to
                    // 8.
                    OldKeyCodeType = 1;
                    ShowKeyCode = true;
                    Password_Char = Microsoft.VisualBasic.CompilerServices.Conversions.ToChar("");
                }
                else
                {
                    int SIZ1 = 4;
                    md_Aardvark_RALDAREN.block_read_write(md_Declarations.Selected_ID, 0xD7, "W", ref md_Declarations.user_keycode[Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Name)], ref SIZ1);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the old-key length limit from the type index: 0 gives 4, 1 gives 8, and 2 or any
        /// other value gives 10.
        /// </summary>
        private void ComboBox1_SelectedIndexChanged(int val)
        {
            if (val == 0)
            {
                Txt1_MaxLength = 4;
                Txt1.ToLower();
            }
            
            else if (val == 1)
            {
                Txt1_MaxLength = 8;
                Txt1.ToUpper();
            }
            else
            {
                Txt1_MaxLength = 10;
            }
        }

        /// <summary>
        /// Clears both new-key fields on every type change and sets their shared limit: 0 gives 4,
        /// 1 gives 8, and any other value 10.
        /// </summary>
        private void cmb_type_new_SelectedIndexChanged(int newVAl)
        {

            Txt2 = "";
            Txt3 = "";
            if (newVAl == 0)
            {

                Txt2MaxLen = 4;
                Txt2 = Txt2.ToLower();
                Txt3 = Txt3.ToLower();

            }
            
            else if (newVAl == 1)
            {
                Txt2MaxLen = 8;
                Txt2 = Txt2.ToUpper();
                Txt3 = Txt3.ToUpper();
            }
            else
            {
                Txt2MaxLen = 10;
            }
        }

        /// <summary>
        /// Works in three steps: pack Txt1 into new_key_buff, pack the new key into user_key_buff
        /// once Txt2 equals Txt3, then talk to the device. Going by the code, new_key_buff holds
        /// the current keycode and user_key_buff the replacement.
        /// </summary>
        [RelayCommand]
        private void Finish_Click()
        {
            int stat;
            char[] CHR;
            int l;
            byte[] new_key_buff = new byte[6];
            byte[] eeprom_key_buff = new byte[6];
            byte[] user_key_buff = new byte[6];

            CHR = Txt1.ToCharArray();
            int i = 0;


            try
            {
                // The old keycode is packed in reverse order. Text "abcd" becomes the bytes
                // 'd','c','b','a'. Hex "11223344" becomes 0x44,0x33,0x22,0x11. A decimal key is
                // first turned into 8 hex digits, as the new one is below.
                if (OldKeyCodeType == 2)
                {
                    CHR = Convert.ToString((Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(Txt1)), 16).PadLeft(8, '0').ToCharArray();
                }
                if (OldKeyCodeType == 0)
                {
                    for (int K = 3; K >= 0; K--)
                    {
                        new_key_buff[i] = (byte)Microsoft.VisualBasic.Strings.Asc(CHR[K]);
                        i++;
                    }
                }
                else
                {
                    for (int K = 7; K >= 0; K -= 2)
                    {
                        l = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger("&H" + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(CHR[K - 1]) + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(CHR[K]));
                        new_key_buff[i] = (byte)l;
                        i++;
                    }

                }
            }
            catch (Exception)
            {
                // Bad old-key input, such as fewer characters than the loops index or non-hex
                // digits, only shows the warning; execution goes on with whatever bytes were
                // packed so far.
                LblWarning_Visible = true;
            }

            // 'set the original 4 byte new password

            i = 0;
            bool change_new = false;
            // Null and empty compare equal here, so two empty fields pass this check and then fail
            // the length rule.
            if ((Txt2 ?? "") == (Txt3 ?? ""))
            {

                CHR = Txt2.ToCharArray();
                string eeprom_string = "";
                if (NewKeyCodeType == 0)
                {
                    if (Txt2.Length == 4)
                    {

                        for (int K = 3; K >= 0; K--)
                        {
                            // Text keys are stored in reverse: abcd gives user_key_buff
                            // 0x64,0x63,0x62,0x61, while eeprom_string collects the characters in
                            // typed order as hex, 61626364.
                            user_key_buff[i] = (byte)Microsoft.VisualBasic.Strings.Asc(CHR[K]);
                            eeprom_string += Convert.ToString((Microsoft.VisualBasic.Strings.Asc(CHR[3 - K])), 16);
                            i++;
                        }
                        change_new = true;
                    }
                    else
                    {
                        LblWarning_Visible = true;
                        Lbl_warning = "Password should be 4 characters.";
                    }
                }
                else if (NewKeyCodeType == 2)
                { // To decimal

                    // Decimal input is first turned into a hex string. For example, "0305419896"
                    // becomes "12345678", and the pairs are then taken from the end:
                    // 0x78,0x56,0x34,0x12. The length check applies to the typed text, not to the
                    // converted digits, which are padded to 8.
                    if (Txt2.Length == 10 && Txt2.All(char.IsDigit))
                    {
                        CHR = Convert.ToString((Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(Txt2)), 16).PadLeft(8, '0').ToCharArray();
                        for (int K = 7; K >= 0; K -= 2)
                        {
                            l = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger("&H" + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(CHR[K - 1]) + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(CHR[K]));
                            eeprom_string += Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.Strings.ChrW(l));
                            user_key_buff[i] = (byte)l;
                            i++;
                        }
                        change_new = true;
                    }
                    else
                    {
                        LblWarning_Visible = true;
                        Lbl_warning = "Password should be 10 numbers.";
                    }
                }
                else
                {
                    // Uri.IsHexDigit accepts either case. For 0A0B0C0D the pairs are read from the
                    // end, giving 0x0D,0x0C,0x0B,0x0A.
                    if (Txt2.Length == 8 && Txt2.All(Uri.IsHexDigit))
                    {
                        for (int K1 = 7; K1 >= 0; K1 -= 2)
                        {

                            l = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger("&H" + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(CHR[K1 - 1]) + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(CHR[K1]));
                            user_key_buff[i] = (byte)l;
                            i++;
                        }
                        eeprom_string = Txt2;
                        change_new = true;
                    }
                    else
                    {
                        LblWarning_Visible = true;
                        Lbl_warning = "Password should be 8 hex digits.";
                    }
                }


                // 'SET THE BYTE
                int Size = 4;
                // These steps run whenever the two new fields match, even if the new key failed
                // its rule; only change_new gates the final write. The old key is sent and the
                // status is read back into eeprom_key_buff before the EEPROM is unlocked.
                md_Aardvark_RALDAREN.block_read_write(md_Declarations.Selected_ID, 0xD7, "W", ref new_key_buff, ref Size);
                int Size1 = 4;

                md_Aardvark_RALDAREN.block_read_write(md_Declarations.Selected_ID, 0xD7, "R", ref eeprom_key_buff, ref Size1);

                stat = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(md_Conversion.Set_Val("Unlock EEPROM", md_Declarations.Selected_ID, false)); // '// unlock

                stat = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(md_Conversion.Get_Val("Check EEPROM", md_Declarations.Selected_ID)); //  'Check EEPROM
                // The non-short-circuit & evaluates both sides. A status of 1 with an invalid new
                // key falls through with no further message, leaving the rule warning set above.
                if ((eeprom_key_buff[5] == 1) & change_new)
                {
                    int Size2 = 4;
                    // The old keycode is sent again right before the new one, so the write follows
                    // an accepted unlock.
                    md_Aardvark_RALDAREN.block_read_write(md_Declarations.Selected_ID, 0xD7, "W", ref new_key_buff, ref Size2);
                    int SIZ3 = 4;
                    md_Aardvark_RALDAREN.block_read_write(md_Declarations.Selected_ID, 0xD7, "W", ref user_key_buff, ref SIZ3);
                    LblWarning_Visible = true;
                    Lbl_warning = "Keycode changed.";
                    // Records entry 0 as entered in the shared keycode_entered array.
                    md_Declarations.keycode_entered[Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Name)] = true;

                    change_new = false;
                }
                else if (eeprom_key_buff[5] == 0)
                {
                    // A status byte of 0 is reported as a refused old key; values other than 0 and
                    // 1 give no message.
                    LblWarning_Visible = true;
                    Lbl_warning = "Wrong current keycode.";
                    change_new = false;
                }
                // The memory is locked again whether or not the new keycode was written.
                stat = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(md_Conversion.Set_Val("Lock EEPROM", md_Declarations.Selected_ID, false));


            }
            else
            {
                LblWarning_Visible = true;
                Lbl_warning = "New keycode did not match.";
            }
        }

        /// <summary>
        /// Removes the first footer entry whose BtnName is the keycode feature, then shows the last
        /// remaining entry's feature or, with none left, InvalidateFeature.
        /// </summary>
        [RelayCommand]
        private void CloseBtn()
        {

            var name2 = FeatureList.ADP1055KeyCode;
            EntityStruct entityToRemove = null;

            foreach (var item in root.FooterItems)
            {
                if (item.BtnName == name2)
                {
                    entityToRemove = item;
                    break;
                }
            }

            root.FooterItems.Remove(entityToRemove);
            var count = root.FooterItems.Count;
            if (count > 0)
            {
                // For example, with footers A, B and this one, removing this one makes B the
                // current feature.
                root.Feature = root.FooterItems[count - 1].BtnName;
            }
            else
            {
                root.Feature = FeatureList.InvalidateFeature;
            }
            
        }

    }
}
