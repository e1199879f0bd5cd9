// Stand-in for QuaneniaSoftware.Logging (the maker's logging assembly): only the members the
// controls library calls. Errors go to standard error; scopes carry no state.
using System;

namespace QuaneniaSoftware.Logging
{
	public class Logger
	{
		private readonly string category;

		internal Logger(string category) => this.category = category;

		public void LogError(Exception exception, string message)
			=> Console.Error.WriteLine($"{this.category}: {message} {exception}");

		public IDisposable BeginScope() => new Scope();

		private sealed class Scope : IDisposable
		{
			public void Dispose() { }
		}
	}

	public class LoggerFactory
	{
		public static LoggerFactory DefaultInstance { get; } = new LoggerFactory();

		public Logger CreateLogger<T>() => new Logger(typeof(T).FullName!);
	}
}
