/*
 * Starts App on the classic desktop lifetime with platform detection and the Inter font.
 */
using System;
using Avalonia;

namespace ControlsExample;

internal static class Program
{
	[STAThread]
	public static void Main(string[] args) => AppBuilder.Configure<App>()
		.UsePlatformDetect()
		.WithInterFont()
		.StartWithClassicDesktopLifetime(args);
}
