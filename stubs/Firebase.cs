// Stand-in for Firebase Analytics: an event is printed.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, string parameterName, long parameterValue) =>
			Engine.Print("analytics: " + name + " " + parameterName + "=" + parameterValue);
	}
}
