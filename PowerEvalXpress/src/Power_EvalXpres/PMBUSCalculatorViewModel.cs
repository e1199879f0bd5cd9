/*
 * Converts between a real number and a word of a 5-bit exponent followed by an 11- or 16-bit
 * mantissa, showing the word in decimal, hex and binary alongside its mantissa and exponent. Each
 * bound text property's change hook records in update_mem which field the user last edited, and
 * the Calculate command uses that code to pick the source field and rewrite all the others.
 * Writing those fields fires the same hooks, so each branch sets update_mem back to its own code
 * at the end. IsChecked routes the mantissa through md_Conversion.Compliment, and the combo index
 * picks the mantissa width. CloseBtn removes the calculator from the root's footer list and moves
 * to another feature.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Avalonia.Media;
using Avalonia;
using Avalonia.Markup.Xaml.Styling;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MsBox.Avalonia;
using Power_EvalXpress;

namespace Power_EvalXpres
{
    public partial class PMBUSCalculatorViewModel : BaseViewModel
    {
        /// <summary>
        /// Root view model whose FooterItems list and Feature value are changed by CloseBtn.
        /// </summary>
        RootViewModelADP1055 root;
        #region ObervableProperty
        [ObservableProperty]
        public bool _isChecked;

        [ObservableProperty]
        public string? _inpTxt;

        [ObservableProperty]
        public string? _inpdecTxt;

        [ObservableProperty]
        public string? _inphexTxt;

        [ObservableProperty]
        public string? _inpbinTxt;

        [ObservableProperty]
        public string? _inpmenTxt;

        [ObservableProperty]
        public string? _inpexpTxt;
        #endregion
        /// <summary>
        /// Index 1 selects a 16-bit mantissa; any other index, including -1 when nothing is
        /// selected, selects 11 bits.
        /// </summary>
        public int Cmb_men_bits_SelectedIndex { get; set; }
        /// <summary>
        /// Codes are 1 real value, 2 decimal, 3 hex, 4 binary and 5 mantissa or exponent; Calculate
        /// tests them in the order 1, 5, 2, 4, 3.
        /// </summary>
        private void LoadInpTxt(int num)
        {
            update_mem = num;
        }

        partial void OnInpTxtChanged(string? oldValue, string? newValue) => LoadInpTxt(1);

        partial void OnInpdecTxtChanged(string? oldValue, string? newValue) => LoadInpTxt(2);

        partial void OnInphexTxtChanged(string? oldValue, string? newValue) => LoadInpTxt(3);

        partial void OnInpbinTxtChanged(string? oldValue, string? newValue) => LoadInpTxt(4);

        partial void OnInpmenTxtChanged(string? oldValue, string? newValue) => LoadInpTxt(5);

        /// <summary>
        /// The exponent shares code 5 with the mantissa because that branch reads both fields
        /// together.
        /// </summary>
        partial void OnInpexpTxtChanged(string? oldValue, string? newValue) => LoadInpTxt(5);

        /// <summary>
        /// Only used to set Selected_ID, so it must stay integer text or Conversions.ToInteger
        /// throws in the constructor.
        /// </summary>
        private string Name = "0";
        private int update_mem = 0;

        public PMBUSCalculatorViewModel(RootViewModelADP1055 adp1055)
        {
            root = adp1055;
            md_Declarations.Selected_ID = Conversions.ToInteger(Name);
            Debug.WriteLine("asd");
            
        }






        /// <summary>
        /// Gives the mantissa width in bits, used both to split a word in PMB_calc and to pad and
        /// bound the mantissa in Calculate.
        /// </summary>
        public int men_cbx_read()
        {
            int men_bit2 = 0;
            if (Cmb_men_bits_SelectedIndex == 1)
            {
                men_bit2 = 16;
            }
            else
            {
                men_bit2 = 11;
            }
            return men_bit2;
        }

        private float PMB_calc(int input_val, int men_bit)
        {
            float exp_val = 0.0f;
            // Despite its name, input_bin holds the decimal text, which is parsed back for the hex
            // form.
            string input_bin = input_val.ToString();
            InpdecTxt = input_bin;
            InpbinTxt = Convert.ToString(input_val, 2);
            InphexTxt = Conversion.Hex(Convert.ToInt32(input_bin, 10));
            // Example with 11 bits: 1000 becomes "0000001111101000", the left 5 bits "00000" give
            // raw exponent 0 and the right 11 bits "01111101000" give mantissa 1000. PadLeft never
            // trims, so for values above 16 bits the exponent comes from the top of the longer
            // string.
            string val = Convert.ToString(input_val, 2).PadLeft(16, '0');
            int men_val = Convert.ToInt32(Strings.Right(val, men_bit), 2);
            InpmenTxt = men_val.ToString();

            int exp_val_int = Convert.ToInt32(Strings.Left(val, 5), 2);

            int exp_val1;
            // Unchecked, the raw mantissa bits are used unchanged as the multiplier.
            if (IsChecked)
            {
                exp_val1 = (int)Math.Round(md_Conversion.Compliment("G", men_val, men_bit));
            }
            else
            {
                exp_val1 = men_val;
            }
            // The exponent always goes through Compliment on 5 bits, whatever IsChecked is.
            int exp_val_val = (int)Math.Round(md_Conversion.Compliment("G", exp_val_int, 5));
            InpexpTxt = exp_val_val.ToString();
            // The real value: mantissa × 2^exponent.
            exp_val = (float)(exp_val1 * Math.Pow(2.0, exp_val_val));
            // Each field written here fires its change hook, leaving update_mem at 1 after this
            // line, so callers restore their own code.
            InpTxt = exp_val.ToString();
            return exp_val;
        }

        [RelayCommand]
        public void Calculate()
        {
            if (update_mem == 1)
            {
                try
                {
                    int men_val, exp_val1;
                    float factor;
                    if (IsChecked)
                    {
                        // For 11 bits the bound is 2^10 = 1024 when checked and 2^11 = 2048 when
                        // not; EXP_Select picks the exponent from it and the absolute value.
                        factor = (float)Math.Pow(2.0, men_cbx_read() - 1);
                    }
                    else
                    {
                        factor = (float)Math.Pow(2.0, men_cbx_read());
                    }
                    int exp_val = md_Conversion.EXP_Select(Math.Abs(Conversions.ToSingle(InpTxt)), (int)Math.Round(factor));
                    // Example: 12.5 with exponent -1 gives 12.5 / 0.5 = 25 as the mantissa.
                    int men_valint = (int)Math.Round(Conversions.ToDouble(InpTxt) / Math.Pow(2.0, exp_val));
                    InpmenTxt = men_valint.ToString();
                    InpexpTxt = exp_val.ToString();
                    if (IsChecked)
                    {
                        men_val = (int)Math.Round(md_Conversion.Compliment("R", men_valint, men_cbx_read()));
                    }
                    else
                    {
                        men_val = men_valint;
                    }
                    exp_val1 = (int)Math.Round(md_Conversion.Compliment("R", exp_val, 5));
                    // Packs the word as 5 exponent bits then the mantissa bits (11 or 16, as the
                    // combo selects), the layout PMB_calc reads back.
                    string val = Convert.ToString(exp_val1, 2).PadLeft(5, '0') + Convert.ToString(men_val, 2).PadLeft(men_cbx_read(), '0');
                    InpbinTxt = val;
                    InpdecTxt = Convert.ToInt32(val, 2).ToString();
                    InphexTxt = Conversion.Hex(Convert.ToInt32(val, 2));
                    // The last setter, InphexTxt, left update_mem at 3, which would otherwise also
                    // run the hex branch below in this same call.
                    update_mem = 1;
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            }
            // Bad mantissa or exponent text is reported in a message box, as in the other
            // branches.
            if (update_mem == 5)
            {
                try
                {
                int men_val1;
                if (IsChecked)
                {
                    // Checked, the mantissa text is parsed as a Single before Compliment with "R";
                    // unchecked it is parsed straight to an integer.
                    men_val1 = (int)Math.Round(md_Conversion.Compliment("R", Conversions.ToSingle(InpmenTxt), men_cbx_read()));
                }
                else
                {
                    men_val1 = Conversions.ToInteger(InpmenTxt);
                }
                int exp_val = (int)Math.Round(md_Conversion.Compliment("R", Conversions.ToSingle(InpexpTxt), 5));
                string val = Convert.ToString(exp_val, 2).PadLeft(5, '0') + Convert.ToString(men_val1, 2).PadLeft(men_cbx_read(), '0');
                InpbinTxt = val;
                InpdecTxt = Convert.ToInt32(val, 2).ToString();
                InphexTxt = Conversion.Hex(Convert.ToInt32(val, 2));

                // The real value is rebuilt from the mantissa and exponent text, not from the
                // packed word.
                if (IsChecked)
                {
                    val = (md_Conversion.Compliment("G", Conversions.ToSingle(InpmenTxt), men_cbx_read()) * Math.Pow(2.0, md_Conversion.Compliment("G", Conversions.ToSingle(InpexpTxt), 5))).ToString();
                }
                else
                {
                    val = (Conversions.ToDouble(InpmenTxt) * Math.Pow(2.0, md_Conversion.Compliment("G", Conversions.ToSingle(InpexpTxt), 5))).ToString();
                }

                InpTxt = val;
                // Writing InpTxt just set update_mem to 1, which would run the real-value branch
                // on the next Calculate if not restored.
                update_mem = 5;
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            }
            if (update_mem == 2)
            {
                try
                {
                    // The float result is discarded; PMB_calc writes every field itself.
                    _ = PMB_calc(Conversions.ToInteger(InpdecTxt), men_cbx_read());
                    update_mem = 2;
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            }
            if (update_mem == 4)
            {
                try
                {
                    // Characters other than 0 and 1 make Convert.ToInt32 throw, and the message is
                    // shown below.
                    _ = PMB_calc(Convert.ToInt32(InpbinTxt, 2), men_cbx_read());
                    update_mem = 4;
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            }

            if (update_mem == 3)
            {            
                        try
                        {
                            // Base-16 parsing accepts text such as "1F" or "0x1F".
                            PMB_calc(Convert.ToInt32(InphexTxt, 16), men_cbx_read());
                            update_mem = 3;
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message);
                        }                           

            }
        }

        // Shows why a conversion failed, in a message box over the main window.
        private static async void ShowMessage(string text)
        {
            // Being async void, the caller returns at once rather than waiting for the dialog to
            // close.
            await MessageBoxManager.GetMessageBoxStandard("PMBus calculator", text).ShowWindowDialogAsync(md_Declarations.window);
        }

        [RelayCommand]
        private void CloseBtn()
        {
            FeatureList feature = FeatureList.ADP1055PMBUSCal;
            EntityStruct itemjsonObj= null;
            // Takes the first footer entry whose BtnName is this calculator.
            foreach (EntityStruct item in root.FooterItems)
            {
                if (item.BtnName == feature)
                {
                        itemjsonObj = item;
                        break;
                }
            }
            root.FooterItems.Remove(itemjsonObj);
            int itemcount = root.FooterItems.Count;
            // Focus moves to the last remaining footer entry, or to InvalidateFeature when the
            // list is now empty.
            if (itemcount > 0 )
            { root.Feature = root.FooterItems[itemcount - 1].BtnName; }
            else { root.Feature = FeatureList.InvalidateFeature; }
            return;
           
        }


    }
}
