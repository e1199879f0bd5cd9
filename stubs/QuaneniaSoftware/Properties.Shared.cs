// Stand-in for QuaneniaSoftware.Properties.Shared (the maker's shared string resources): only the
// names the controls library calls, as plain English texts. None has no title text.
namespace QuaneniaSoftware.Properties.Shared
{
	public enum SRName
	{
		Error,
		Information,
		None,
		Question,
		Warning,
		UIFeedbackPromptAbortButtonText,
		UIFeedbackPromptCancelButtonText,
		UIFeedbackPromptCloseButtonText,
		UIFeedbackPromptHelpButtonText,
		UIFeedbackPromptIgnoreButtonText,
		UIFeedbackPromptNoButtonText,
		UIFeedbackPromptOKButtonText,
		UIFeedbackPromptRetryButtonText,
		UIFeedbackPromptYesButtonText,
	}

	public static class SR
	{
		public static string GetString(SRName name) => name switch
		{
			SRName.None => string.Empty,
			SRName.UIFeedbackPromptAbortButtonText => "Abort",
			SRName.UIFeedbackPromptCancelButtonText => "Cancel",
			SRName.UIFeedbackPromptCloseButtonText => "Close",
			SRName.UIFeedbackPromptHelpButtonText => "Help",
			SRName.UIFeedbackPromptIgnoreButtonText => "Ignore",
			SRName.UIFeedbackPromptNoButtonText => "No",
			SRName.UIFeedbackPromptOKButtonText => "OK",
			SRName.UIFeedbackPromptRetryButtonText => "Retry",
			SRName.UIFeedbackPromptYesButtonText => "Yes",
			_ => name.ToString(),
		};
	}
}
