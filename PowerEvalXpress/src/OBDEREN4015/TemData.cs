/*
 * Pairs a bindable text label with a numeric X position, both set at construction.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress.OBDEREN4015
{
    public partial class TemData:BaseViewModel
    {
        [ObservableProperty]
        public string _tempLbl;

        [ObservableProperty]
        public double _xPos;

        
        public TemData(string lb, double xPos)
        {
            // Assigns through generated setters, which raise change notifications.
            TempLbl = lb;
            XPos = xPos;
        }
    }
}
