using CommunityToolkit.Mvvm.ComponentModel;
using System;

namespace Power_EvalXpress;

/// <summary>
/// Defines a type that is used for the Binary To Decimal Calculator.
/// When a binary digit is changed, the corresponding checkbox state indicates whether it is 0 or 1,
/// then a call must be made to update the decimal number,
/// so the conversion action is passed into the class constructor and called
/// whenever the digit changes.
/// </summary>

public partial class BinDigit : BaseViewModel

{
    [ObservableProperty]
    public bool _isDigithigh;
    /// <summary>
    /// Runs on every toggle so the owner recalculates the decimal value from all digits.
    /// </summary>
    partial void OnIsDigithighChanged(bool oldValue, bool newValue)

    {
        Bin_2DecFun();
    }

    [ObservableProperty]
    public int _index;
  

    private Action Bin_2DecFun;
   
     

    public BinDigit( bool ishigh, Action bin2dec, int ind)

    {
        // Assign the action first, because setting IsDigithigh below runs the change hook, which
        // invokes this action. Passing false does not change the default value, so the hook does
        // not run.
        Bin_2DecFun = bin2dec;
        IsDigithigh = ishigh;
        Index = ind;

    }
}
