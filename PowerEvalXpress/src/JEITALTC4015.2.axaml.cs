using Avalonia.Controls;

namespace Power_EvalXpress;

public partial class JEITALTC4015 : UserControl
{
}
