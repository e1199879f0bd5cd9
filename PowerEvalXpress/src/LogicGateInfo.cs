/*
 * Holds one gate's path and index, and when the generated select command runs, hands both to the
 * callback that its creator supplied.
 */
using Avalonia.Media;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;

namespace Power_EvalXpress
{
    public partial class LogicGateInfo : BaseViewModel
    {
        [ObservableProperty]
        public string _gatePath;

        int index;
        Action<string, int> action;
        [RelayCommand]
        public void GateSelectCLick()
        {
            // GatePath is read at click time, so the callback gets the property's current value,
            // not the constructor's.
            action.Invoke(GatePath, index);
        }
        public LogicGateInfo(string path, Action<string, int> _action,int i)
        {
            action = _action;
            GatePath = path;
            index = i;
        }
    }
    
}
