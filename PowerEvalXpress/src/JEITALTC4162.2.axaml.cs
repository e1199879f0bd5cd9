/*
 * Pressing Enter in a text box rebuilds two YAxisValues objects, one from seven charge-voltage
 * inputs and one from seven charge-current inputs, and assigns each one's getYaxis result to its
 * own axis control.
 */
using System.Net.WebSockets;
using Avalonia.Controls;
using Avalonia.Input;
using System.Windows.Input;
using Avalonia.Threading;
using System.Xml.Schema;
using Avalonia.Interactivity;
using Power_EvalXpress;
using Avalonia.Layout;
using MsBox.Avalonia;
using Key = Avalonia.Input.Key;

namespace Power_EvalXpress;

public partial class JEITALTC4162 : UserControl
{

YAxisValues YAxis_Values;
YAxisValues Curr_Values;

private void TextBox_KeyDown(object? sender, KeyEventArgs e)
{
   // Other keys are ignored, so the axes refresh only on Enter, not while typing.
   if(e.Key == Key.Enter)
   {
   updateValues();
   }
}

private void updateValues()
{
    YAxis_Values = new YAxisValues(Vcharge_JEITA_0, Vcharge_JEITA_1, Vcharge_JEITA_2, Vcharge_JEITA_3, Vcharge_JEITA_4, Vcharge_JEITA_5, Vcharge_JEITA_6);
    Voltage_Axis.YAxis = YAxis_Values.getYaxis();
    Curr_Values = new YAxisValues(Icharge_JEITA_0, Icharge_JEITA_1, Icharge_JEITA_2, Icharge_JEITA_3, Icharge_JEITA_4, Icharge_JEITA_5, Icharge_JEITA_6);
    Current_Axis.YAxis = Curr_Values.getYaxis();
}
    
}
