using System.Collections.Generic;

namespace Power_EvalXpress;

/// <summary>
/// Registry of the open windows' view models; entry 0 is the MainWindowViewModel, put there by App
/// before any page is built.
/// </summary>
public static class DataContextLocator
{
    public static List<object> windows = new List<object>();
}
