namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	public static partial class UserPromptExtensions
	{
		/// <summary>Returns the <see cref="MessageBoxResult"/> of a single <see cref="MessageBoxButtons"/> flag.</summary>
		/// <returns>The result of the same name, or <see cref="MessageBoxResult.None"/> for anything but one known flag.</returns>
		internal static MessageBoxResult ToResult(this MessageBoxButtons button)
			=> button switch
			{
				MessageBoxButtons.OK => MessageBoxResult.OK,
				MessageBoxButtons.Yes => MessageBoxResult.Yes,
				MessageBoxButtons.No => MessageBoxResult.No,
				MessageBoxButtons.Abort => MessageBoxResult.Abort,
				MessageBoxButtons.Retry => MessageBoxResult.Retry,
				MessageBoxButtons.Ignore => MessageBoxResult.Ignore,
				MessageBoxButtons.Close => MessageBoxResult.Close,
				MessageBoxButtons.Cancel => MessageBoxResult.Cancel,
				MessageBoxButtons.Help => MessageBoxResult.Help,
				_ => MessageBoxResult.None,
			};
	}
}
