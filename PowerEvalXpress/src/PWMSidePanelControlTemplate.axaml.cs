/*
 * Defines a templated control whose entire state is nine Avalonia styled properties: two booleans
 * and seven solid-colour brushes. Each CLR property only wraps GetValue and SetValue on its
 * registered field, so values set from code, XAML, styles or bindings all end up in one property
 * store. The control has no behaviour of its own, and what it shows is left to its control
 * template.
 */
using System.IO.Ports;
using System.Net.Http.Headers;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Media;

namespace Power_EvalXpress;

/// <summary>
/// Deriving from TemplatedControl means these properties take effect only through whatever template
/// is applied to the control.
/// </summary>
public class PWMSidePanelControlTemplate : TemplatedControl
{
   /// <summary>
   /// Reads false until something sets it, because the registration supplies no default value.
   /// </summary>
   public bool Is_Checked
   {
      get => GetValue(Is_CheckedProperty);
      set => SetValue(Is_CheckedProperty, value);
   }

   public bool IsIndicatorVis
   {
      get => GetValue(IsIndicatorVisProperty);
      set => SetValue(IsIndicatorVisProperty, value);
   }

   /// <summary>
   /// Like the other brush properties, this holds null until it is set or styled, because no
   /// default brush is registered.
   /// </summary>
   public SolidColorBrush LblModRColor
   {
      get => GetValue(LblModRColorProperty);
      set => SetValue(LblModRColorProperty, value);
   }

   public SolidColorBrush LblColor
   {
      get => GetValue(LblColorProperty);
      set => SetValue(LblColorProperty, value);
   }

   public SolidColorBrush LblModFColor
   {
      get => GetValue(LblModFColorProperty);
      set => SetValue(LblModFColorProperty, value);
   }

   public SolidColorBrush LblVsbFColor
   {
      get => GetValue(LblVsbFColorProperty);
      set => SetValue(LblVsbFColorProperty, value);
   }

   public SolidColorBrush LblVsbRColor
   {
      get => GetValue(LblVsbRColorProperty);
      set => SetValue(LblVsbRColorProperty, value);
   }

   public SolidColorBrush LblADTFColor
   {
      get => GetValue(LblADTFColorProperty);
      set => SetValue(LblADTFColorProperty, value);
   }

   public SolidColorBrush LblADTRColor
   {
      get => GetValue(LblADTRColorProperty);
      set => SetValue(LblADTRColorProperty, value);
   }

   /// <summary>
   /// Passing nameof of the wrapper keeps the registered name equal to the CLR name, which is the
   /// name XAML and bindings look up.
   /// </summary>
   public static readonly StyledProperty<bool> Is_CheckedProperty =
       AvaloniaProperty.Register<PWMSidePanelControlTemplate, bool>(nameof(Is_Checked));

   public static readonly StyledProperty<bool> IsIndicatorVisProperty =
      AvaloniaProperty.Register<PWMSidePanelControlTemplate, bool>(nameof(IsIndicatorVis));

   public static readonly StyledProperty<SolidColorBrush> LblModRColorProperty =
       AvaloniaProperty.Register<PWMSidePanelControlTemplate, SolidColorBrush>(nameof(LblModRColor));

   public static readonly StyledProperty<SolidColorBrush> LblColorProperty =
       AvaloniaProperty.Register<PWMSidePanelControlTemplate, SolidColorBrush>(nameof(LblColor));

   public static readonly StyledProperty<SolidColorBrush> LblModFColorProperty =
       AvaloniaProperty.Register<PWMSidePanelControlTemplate, SolidColorBrush>(nameof(LblModFColor));

   public static readonly StyledProperty<SolidColorBrush> LblVsbFColorProperty =
       AvaloniaProperty.Register<PWMSidePanelControlTemplate, SolidColorBrush>(nameof(LblVsbFColor));

   public static readonly StyledProperty<SolidColorBrush> LblVsbRColorProperty =
       AvaloniaProperty.Register<PWMSidePanelControlTemplate, SolidColorBrush>(nameof(LblVsbRColor));

   public static readonly StyledProperty<SolidColorBrush> LblADTFColorProperty =
       AvaloniaProperty.Register<PWMSidePanelControlTemplate, SolidColorBrush>(nameof(LblADTFColor));

   /// <summary>
   /// Every registration follows the same pattern, so a new brush needs both a wrapper and a field
   /// like this one.
   /// </summary>
   public static readonly StyledProperty<SolidColorBrush> LblADTRColorProperty =
       AvaloniaProperty.Register<PWMSidePanelControlTemplate, SolidColorBrush>(nameof(LblADTRColor));
}
