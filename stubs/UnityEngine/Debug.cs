// Stand-in for UnityEngine.Debug (Unity engine API): prints to standard output; errors are kept for Engine.Errors.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); Engine.LogError(message + ""); }
		public static void LogException(Exception exception) { LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }
	}
}
