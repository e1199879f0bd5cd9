using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress;

/// <summary>
/// Common base of every view model: change notification for the [ObservableProperty] fields.
/// </summary>
public partial class BaseViewModel : ObservableObject
{
}
