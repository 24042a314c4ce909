// Stand-in for the Unity engine (UnityEngine): Debug, the console log (written to stdout, one entry per message).
using System;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Writes log messages to stdout: plain, "Warning: " or "Error: " first.
	/// </summary>
	public static class Debug
	{
		/// <summary>Logs a message.</summary>
		public static void Log(object message)
		{
			Console.WriteLine(Text(message));
		}

		/// <summary>Logs a warning.</summary>
		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + Text(message));
		}

		/// <summary>Logs an error.</summary>
		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + Text(message));
		}

		/// <summary>Logs an exception as an error, with its stack trace (without the reflection frames of the loop's calls).</summary>
		public static void LogException(Exception exception)
		{
			StringBuilder text = new StringBuilder("Error: " + exception.GetType().FullName + ": " + exception.Message);
			foreach (string frame in (exception.StackTrace ?? "").Split('\n'))
			{
				if (frame.Trim().Length > 0 && !frame.Contains("System.Reflection."))
				{
					text.Append('\n').Append(frame.TrimEnd());
				}
			}
			Console.WriteLine(text.ToString());
		}

		/// <summary>Draws a line in the editor's scene view: nothing here.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

		private static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
