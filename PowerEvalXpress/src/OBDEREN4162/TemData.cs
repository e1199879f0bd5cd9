/*
 * Pairs a nullable label with a numeric position, both observable, set by the constructor.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress.OBDEREN4162
{
    public partial class TemData : BaseViewModel
    {
        [ObservableProperty]
        public string? _tempLbl;

        [ObservableProperty]
        public double _xPos;

        public TemData(string? lb, double xPos)
        {
            // Assigns through the generated properties so change notifications fire.
            TempLbl = lb;
            XPos = xPos; 
        }
    }
}
