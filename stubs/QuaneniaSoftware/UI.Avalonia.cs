// Stand-in for the maker's QuaneniaSoftware.UI.Avalonia assembly (root, .Themes, .Input, .Media
// namespaces): only the members the controls library calls.
using System;
using System.Windows.Input;
using Avalonia;
using Avalonia.Media;

namespace QuaneniaSoftware.UI.Avalonia
{
	public static class AvaloniaObjectExtensions
	{
		/// <summary>Binds the target property one way to the source property.</summary>
		public static IDisposable BindToProperty(this AvaloniaObject target, AvaloniaProperty targetProperty, AvaloniaObject source, AvaloniaProperty sourceProperty)
			=> target.Bind(targetProperty, source.GetObservable(sourceProperty));
	}
}

namespace QuaneniaSoftware.UI.Avalonia.Themes
{
	public static class ThemeProperties
	{
		public static readonly AttachedProperty<bool> IsAnimationEnabledProperty =
			AvaloniaProperty.RegisterAttached<AvaloniaObject, bool>("IsAnimationEnabled", typeof(ThemeProperties), true, inherits: true);
	}
}

namespace QuaneniaSoftware.UI.Avalonia.Input
{
	public class DelegateCommand<T> : ICommand
	{
		private readonly Action<T> execute;
		private readonly Func<T, bool>? canExecute;

		public DelegateCommand(Action<T> execute) : this(execute, null) { }

		public DelegateCommand(Action<T> execute, Func<T, bool>? canExecute)
		{
			this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
			this.canExecute = canExecute;
		}

		// Whether it can execute depends only on the parameter, so it never changes by itself.
		public event EventHandler? CanExecuteChanged { add { } remove { } }

		public bool CanExecute(object? parameter) => this.canExecute?.Invoke((T)parameter!) ?? true;

		public void Execute(object? parameter) => this.execute((T)parameter!);
	}
}

namespace QuaneniaSoftware.UI.Avalonia.Media
{
	/// <summary>Supplies named images; none is registered here, so Default stays null.</summary>
	public abstract class ImageProvider
	{
		public static ImageProvider? Default { get; set; }

		public abstract IImage? GetImageSource(string key);
	}
}
