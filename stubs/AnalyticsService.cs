// Stand-in for the analytics service that FlurryClass sends to (no service here): keeps the sessions started and each
// event with its parameters, in the order received.
using System.Collections.Generic;

public static class AnalyticsService
{
	public class Event
	{
		public string Name;
		public Dictionary<string, string> Parameters;
	}

	public static int SessionsStarted;
	public static readonly List<Event> Events = new List<Event>();

	public static void StartSession()
	{
		SessionsStarted++;
	}

	public static void LogEvent(string name, Dictionary<string, string> parameters)
	{
		Events.Add(new Event { Name = name, Parameters = new Dictionary<string, string>(parameters) });
	}
}
