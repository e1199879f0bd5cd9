using System;
using Avalonia.Controls;

namespace Power_EvalXpress
{
    /// <summary>
    /// Header bar of the ADP1055 root (its DataContext): shown only while that root is the product.
    /// </summary>
    public partial class ADP1055Bar : UserControl
    {
        public ADP1055Bar()
        {
            InitializeComponent();
        }

        protected override void OnDataContextChanged(EventArgs e)
        {
            base.OnDataContextChanged(e);
            IsVisible = DataContext is RootViewModelADP1055;
        }
    }
}
