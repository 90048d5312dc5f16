/*
 * Prefixes each message with "AlvoMex >>> " and sends it to Unity's Debug log at the chosen level;
 * ToString is called on the message, so a null message throws.
 */
using UnityEngine;

namespace AlvoMex{
	public class BraneTroCommon {
		private const string Log_State = "AlvoMex >>> ";

		public static void LogError(object message)
		{
			Debug.LogError(Log_State + message.ToString());
		}

		public static void LogWarning(object message)
		{
			Debug.LogWarning(Log_State + message.ToString());
		}

		public static void Log(object message)
		{
			Debug.Log(Log_State + message.ToString());
		}
	}
}
