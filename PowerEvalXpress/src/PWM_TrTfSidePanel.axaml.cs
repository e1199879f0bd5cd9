/*
 * Exposes a command and two parallel groups of styled properties, prefixed Tr and Tf, for this
 * control's template to bind to. Each group holds a text value defaulting to "210.8", a Boolean
 * defaulting to false and a second text value defaulting to "2.1". Each CLR property only wraps
 * GetValue/SetValue, so styles, bindings and setters all read and write the same stored value.
 */
using System;
using System.Windows.Input;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;

namespace Power_EvalXpress;

public class PWM_TrTfSidePanel : TemplatedControl
{
    /// <summary>
    /// Nullable and registered without a default, so the command stays null until a binding or
    /// setter supplies one.
    /// </summary>
    public static readonly StyledProperty<ICommand?> LeftBtnCommandProperty =
        AvaloniaProperty.Register<PWM_TrTfSidePanel, ICommand?>(nameof(LeftBtnCommand));
    public ICommand? LeftBtnCommand
    {
        get => GetValue(LeftBtnCommandProperty);
        set => SetValue(LeftBtnCommandProperty, value);
    }

    #region Tr
    /// <summary>
    /// Defaults are strings, not numbers, so a bound text shows them unchanged, with no parsing or
    /// formatting in this class.
    /// </summary>
    public static readonly StyledProperty<String> TrTxtProperty =
    AvaloniaProperty.Register<PWM_TrTfSidePanel, String>(nameof(TrTxt), "210.8");
    /// <summary>
    /// Starts false, and nothing in this class links it to the Tr_mod_vsb_adt value, which keeps
    /// its own default.
    /// </summary>
    public static readonly StyledProperty<Boolean> Tr_mod_vsb_adt_VisProperty =
        AvaloniaProperty.Register<PWM_TrTfSidePanel, Boolean>(nameof(Tr_mod_vsb_adt_Vis), false);
    public static readonly StyledProperty<String> Tr_mod_vsb_adtProperty =
        AvaloniaProperty.Register<PWM_TrTfSidePanel, String>(nameof(Tr_mod_vsb_adt), "2.1");
    public String TrTxt
    {
        get => GetValue(TrTxtProperty);
        set => SetValue(TrTxtProperty, value);
    }

    public Boolean Tr_mod_vsb_adt_Vis
    {
        get => GetValue(Tr_mod_vsb_adt_VisProperty);
        set => SetValue(Tr_mod_vsb_adt_VisProperty, value);
    }
    public String Tr_mod_vsb_adt
    {
        get => GetValue(Tr_mod_vsb_adtProperty);
        set => SetValue(Tr_mod_vsb_adtProperty, value);
    }
    #endregion

    #region Tf
    /// <summary>
    /// Mirrors the Tr group with identical defaults; the two groups share no state, so setting one
    /// never changes the other.
    /// </summary>
    public static readonly StyledProperty<String> TfTxtProperty =
    AvaloniaProperty.Register<PWM_TrTfSidePanel, String>(nameof(TfTxt), "210.8");
    public static readonly StyledProperty<Boolean> Tf_mod_vsb_adt_VisProperty =
        AvaloniaProperty.Register<PWM_TrTfSidePanel, Boolean>(nameof(Tf_mod_vsb_adt_Vis), false);
    public static readonly StyledProperty<String> Tf_mod_vsb_adtProperty =
        AvaloniaProperty.Register<PWM_TrTfSidePanel, String>(nameof(Tf_mod_vsb_adt), "2.1");
    public String TfTxt
    {
        get => GetValue(TfTxtProperty);
        set => SetValue(TfTxtProperty, value);
    }

    public Boolean Tf_mod_vsb_adt_Vis
    {
        get => GetValue(Tf_mod_vsb_adt_VisProperty);
        set => SetValue(Tf_mod_vsb_adt_VisProperty, value);
    }
    public String Tf_mod_vsb_adt
    {
        get => GetValue(Tf_mod_vsb_adtProperty);
        set => SetValue(Tf_mod_vsb_adtProperty, value);
    }
    #endregion
}
