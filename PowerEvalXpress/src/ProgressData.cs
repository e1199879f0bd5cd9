/*
 * Holds a labelled indicator row (label, row number, maximum, current value and unit) as
 * observable properties, all set together by the constructor.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress
{
    public partial class ProgressData : BaseViewModel
    {
        [ObservableProperty]
        private string _lblData;

        [ObservableProperty]
        private int _rowNo;

        [ObservableProperty]
        private float _indicatorMaxValue;

        [ObservableProperty]
        private float _indicatorVal;

        [ObservableProperty]
        private string _indicatorUnit;

        /// <summary>
        /// The maximum and current value arrive as int and widen to float on assignment, so 100
        /// becomes 100.0f.
        /// </summary>
        public ProgressData(string lbl, int rowNo, int indicatorMaxValue, int indicatorVal, string indicatorUnit)
        {
            this.LblData = lbl;
            this.RowNo = rowNo;
            this.IndicatorMaxValue = indicatorMaxValue;
            this.IndicatorVal = indicatorVal;
            this.IndicatorUnit = indicatorUnit;
        }
    }
}
