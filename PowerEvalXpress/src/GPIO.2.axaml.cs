using Avalonia.Controls;
using Avalonia;
using Avalonia.Markup.Xaml;
using Microsoft.VisualBasic;
using Avalonia.Controls.Shapes;
using CalcBindingAva;
using Avalonia.Styling;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using System.Dynamic;
using ControlCatalog.ViewModels;
using AvaloniaExample.ViewModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Power_EvalXpress;

public partial class GPIO : UserControl
{
}
