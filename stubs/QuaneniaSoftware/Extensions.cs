// Stand-in for QuaneniaSoftware.Extensions (the maker's extension methods): only the members the
// controls library calls.
using System;
using System.Reflection;

namespace QuaneniaSoftware.Extensions
{
	public static class DoubleExtensions
	{
		public static double Round(this double value) => Math.Round(value);
	}

	public static class AssemblyExtensions
	{
		public static string? GetTitleMetadata(this Assembly assembly)
			=> assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;
	}
}
