/*
 * Holds one grid cell's row, column, text and fill brush as observable properties; the brush
 * starts green, and SetFlagFault switches it between red and green.
 */
using System.Net.NetworkInformation;
using Avalonia.Media;
using System.Timers;
using CommunityToolkit.Mvvm.ComponentModel;
using Avalonia.Collections;

namespace Power_EvalXpress
{
    public partial class FlagBlock : BaseViewModel
    {
        /// <summary>
        /// The toolkit generates public RowNo, ColNo, Content and Color_rect properties from these
        /// fields, with change notifications.
        /// </summary>
        [ObservableProperty]
        private int _rowNo;

        [ObservableProperty]
        private int _colNo;

        [ObservableProperty]
        private string _content;

        [ObservableProperty]
        private SolidColorBrush _color_rect;


        public FlagBlock()
        {
            Color_rect = new SolidColorBrush(Colors.Green);
        }

        /// <summary>
        /// Passing true sets red and false sets green; each call assigns a new brush.
        /// </summary>
        public void SetFlagFault(bool isGreen)
        {
            if (isGreen)
            {
                Color_rect = new SolidColorBrush(Colors.Red);
            }
            else
            { Color_rect = new SolidColorBrush(Colors.Green); }
            
        }
    }
    
}
