/*
 * Holds one log entry, made of a severity (Info, Warning or Error) and its text.
 */
namespace InControl
{
	public enum LogMessageType
	{
		Info,
		Warning,
		Error
	}

	public struct LogMessage
	{
		public LogMessageType type;
		public string text;
	}
}
