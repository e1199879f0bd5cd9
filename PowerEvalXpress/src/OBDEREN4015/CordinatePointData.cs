/*
 * Holds one bindable text value; the toolkit generates Txt from _txt.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress.OBDEREN4015
{
    public partial class CordinatePointData : BaseViewModel
    {

        [ObservableProperty]
        public string _txt;

    }


}
