using Avalonia.Interactivity;

namespace QuaneniaSoftware.UI.Avalonia.Controls
{
	/// <summary>Event data stored in response to a user prompt.</summary>
	public class UserPromptResponseEventArgs : CancelRoutedEventArgs
	{
		/// <summary>
		/// Gets or sets the response item associated with the event. This property is read/write.
		/// </summary>
		public object? Response { get; set; }
	}
}
