// Stand-in for Unity's UnityEngine.Debug: log lines go to Console.Out.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(null, message); }
		public static void LogFormat(string format, params object[] args) { Write(null, string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }

		public static void LogException(Exception exception)
		{
			// Unlike Unity, the exception is also kept in Engine.Exceptions until Engine.Reset
			// clears it.
			Engine.Exceptions.Add(exception);
			Write("Exception: ", exception);
		}

		static void Write(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(prefix == null ? text : prefix + text);
		}
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
