/*
 * Holds one nullable text value that bound views can observe for changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress.OBDEREN4162
{
    public partial class CordinatePointData : BaseViewModel
    {
        [ObservableProperty]
        public string? _txt;
    }

}
