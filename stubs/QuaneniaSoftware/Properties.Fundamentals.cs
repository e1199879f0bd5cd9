// Stand-in for QuaneniaSoftware.Properties.Fundamentals (the maker's licensing and string
// resources): only the members the controls library calls. There is no licence here, so
// ValidateLicense always refuses.
using System.ComponentModel;

namespace QuaneniaSoftware.Properties.Fundamentals
{
	public sealed class AssemblyInfo
	{
		public static AssemblyInfo Instance { get; } = new AssemblyInfo();

		private AssemblyInfo() { }

		public void ValidateLicense(object instance)
			=> throw new LicenseException(instance.GetType(), instance, $"No licence is available for {instance.GetType().Name}.");
	}

	public enum SRName
	{
		UIExceptionPromptToggleDetailsCollapsedText,
		UIExceptionPromptToggleDetailsExpandedText,
		UIExceptionPromptCopyButtonText,
		UIExceptionPromptDetailsLabelText,
	}

	public static class SR
	{
		public static string GetString(SRName name) => name switch
		{
			SRName.UIExceptionPromptToggleDetailsCollapsedText => "Show details",
			SRName.UIExceptionPromptToggleDetailsExpandedText => "Hide details",
			SRName.UIExceptionPromptCopyButtonText => "Copy",
			SRName.UIExceptionPromptDetailsLabelText => "Details",
			_ => name.ToString(),
		};
	}
}
