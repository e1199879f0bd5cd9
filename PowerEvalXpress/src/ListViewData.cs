using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress;

/// <summary>
/// Defines a type object for listviewer controls, holding a code and a name.
/// </summary>
public partial class ListViewData : BaseViewModel

{

    [ObservableProperty]
    public string _code;
    [ObservableProperty]

    public string _name;

    /// <summary>
    /// Assigning the generated properties rather than the fields raises change notifications for
    /// bound list views.
    /// </summary>
    public ListViewData(string cd, string nm)

    {
        Code = cd;
        Name = nm;

    }
}
