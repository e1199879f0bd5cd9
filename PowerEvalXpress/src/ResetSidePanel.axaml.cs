/*
 * User control that loads its XAML in the constructor and exposes two nullable brushes and a
 * string list as bindable styled properties.
 */
using System.Collections.Generic;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Styling;

namespace Power_EvalXpress;

public partial class ResetSidePanel : UserControl
{
    public ResetSidePanel()
    {
        InitializeComponent();
    }

    public static readonly StyledProperty<IBrush?> UpCmpBorderProperty =
            AvaloniaProperty.Register<ResetSidePanel, IBrush?>(nameof(UpCmpBorder));
    /// <summary>
    /// Plain field, not a styled property: null until assigned, and assignment notifies no binding.
    /// </summary>
    public List<KeyValuePair<bool, string>> CmpLimitOptions;
    public IBrush? UpCmpBorder
    {
        get => GetValue(UpCmpBorderProperty);
        set => SetValue(UpCmpBorderProperty, value);
    }


    public static readonly StyledProperty<IBrush?> LoCmpBorderProperty =
           AvaloniaProperty.Register<ResetSidePanel, IBrush?>(nameof(LoCmpBorder));
    public IBrush? LoCmpBorder
    {
        get => GetValue(LoCmpBorderProperty);
        set => SetValue(LoCmpBorderProperty, value);
    }

    /// <summary>
    /// No default, so null until set; only replacing the list, not editing its items, raises a
    /// property change.
    /// </summary>
    public static readonly StyledProperty<List<string>> FdRstTxtColorListProperty =
        AvaloniaProperty.Register<ResetSidePanel, List<string>>(nameof(FdRstTxtColorList));

    public List<string> FdRstTxtColorList
    {
        get => GetValue(FdRstTxtColorListProperty);
        set => SetValue(FdRstTxtColorListProperty, value);
    }

}
