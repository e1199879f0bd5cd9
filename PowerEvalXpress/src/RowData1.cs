/*
 * Holds one row of two checkboxes and writes each checkbox change into shared settings. The enable
 * flags are fixed by the constructor, and the toolkit runs OnCheck1Changed and OnCheck2Changed
 * after each checked change. Set sss_ssb and index before any change fires, because they choose
 * what gets written.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.VisualBasic;


namespace Power_EvalXpress
{
    public partial class RowData1 : BaseViewModel
    {
        /// <summary>
        /// When 1, changes go into the Blank_SStr table; any other value writes a named setting.
        /// </summary>
        public int sss_ssb = 0;

        public string? Lbl1 { get; set; }

        public string ?Lbl2 { get; set; }

        

        [ObservableProperty]
        public bool _check1;

        [ObservableProperty]
        public bool _check2;

        [ObservableProperty]
        public bool _isChkbxEnabl1;

        [ObservableProperty]
        public bool _isChkbxEnabl2;

        /// <summary>
        /// Row position: in mode 1, checkbox 1 uses this row of Blank_SStr and checkbox 2 uses row
        /// index + 8.
        /// </summary>
        public int index = 0;

        public RowData1(bool _isEnbl1, bool _isEnbl2)
        {
            IsChkbxEnabl1 = _isEnbl1;
            IsChkbxEnabl2 = _isEnbl2;
        }

        partial void OnCheck1Changed(bool oldValue, bool newValue)
        {
           

            if(sss_ssb == 1)
            {
                
                if (index >= 0)
                {
                    // Stores 1 for checked and 0 for unchecked; for example, checking row 3 sets
                    // Blank_SStr[3, 0] to 1.
                    md_Declarations.Blank_SStr[index, 0] = (int)Interaction.IIf(newValue, 1, 0);
                    md_Conversion.Set_Val("Blank During Soft Start", 0);
                }
            }
            else
            {
                // Only rows 0, 2 and 4 map to a setting, so other rows write nothing.
                if(index == 0)
                {
                    md_Conversion.Set_Val("SSr_Precharge", 0);
                }
                if (index == 2)
                {
                    md_Conversion.Set_Val("SSr_DisLLFilter", 0);
                }
                if (index == 4)
                {
                    md_Conversion.Set_Val("SSr_ForceSSFilter", 0);
                }

            }
        }

        partial void OnCheck2Changed(bool oldValue, bool newValue)
        {
        
    
            if(sss_ssb == 1)
            {
                
                if (index >= 0)
                {
                    md_Declarations.Blank_SStr[index + 8, 0] = (int)Interaction.IIf(newValue, 1, 0);
                    md_Conversion.Set_Val("Blank During Soft Start", 0);
                }
            } 
            else
            {
                md_Conversion.Set_Val("SSr_BSR", 0);
            }
            
           
        }
    }
}
