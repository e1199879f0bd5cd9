/*
 * A user control whose constructor only loads its XAML, plus a row view model whose combo-box item
 * lists and selected indices become generated observable properties. Every selected-index change
 * invokes the callback passed to the constructor: debounce changes pass the row's label, while the
 * others pass an empty string.
 */
using System;
using System.Collections.ObjectModel;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress
{
    /// <summary>
    /// The view of one RowData on the Fault response page.
    /// </summary>
    public partial class UCRow : UserControl
    {
        public UCRow()
        {
            InitializeComponent();
        }
    }

    public partial class RowData : BaseViewModel
    {
        /// <summary>
        /// The generated property raises change notifications and calls the matching partial
        /// On...Changed hook defined below.
        /// </summary>
        [ObservableProperty]
        public ObservableCollection<string> _cmbItemsFault;
    
        [ObservableProperty]
        public int _selectedIndexFault;

        [ObservableProperty]
        public ObservableCollection<string> _cmbItemsDebounce;
        [ObservableProperty]
        public int _selectedIndexDebounce;

        [ObservableProperty]
        public ObservableCollection<string> _cmbItemsTime;

        [ObservableProperty]
        public ObservableCollection<string> _cmbItemsShutDown;

        [ObservableProperty]
        public int _selectedIndexShutDown;

        [ObservableProperty]
        public int _selectedIndexTime;        
        
        public Action<string> action;
        public string? LabelContent { get; set; }
        public bool isvariableChanged = false;
        /// <summary>
        /// The callback is stored without a null check, and every index change then invokes it.
        /// </summary>
        public RowData(Action<string> UpdateArr)
        {
            action = UpdateArr;        
        }
        partial void OnSelectedIndexFaultChanged(int oldValue, int newValue)
        {
                action("");
        }

        partial void OnSelectedIndexDebounceChanged(int oldValue, int newValue)
        {
            // If the OC flag is set on the UC row, or the UC flag on the OC row, both shared flags
            // are cleared and this one change is not reported to the callback.
            if ((md_Declarations.isOCFAstClicked && LabelContent == "_IOUT_UC_FAST") ||
                 md_Declarations.isUCFAstClicked && LabelContent== "_IOUT_OC_FAST")
            {
                md_Declarations.isOCFAstClicked = false;
                md_Declarations.isUCFAstClicked = false;
            }
            else
                action(LabelContent);

        }      
        
        partial void OnSelectedIndexShutDownChanged(int oldValue, int newValue)
        {
                action("");

        }
        partial void OnSelectedIndexTimeChanged(int oldValue, int newValue)
        {
                action("");
        }        
    }  
}
