// Stand-in for the Google Analytics plug-in: records the hits it is given; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	// Every hit logged, as "screen: NAME" or "event: category/action/label/value".
	public readonly List<string> Hits = new List<string>();

	public void LogScreen(string title)
	{
		Hits.Add("screen: " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Hits.Add("event: " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	}

	public void LogEvent(EventHitBuilder builder)
	{
		LogEvent(builder.Category, builder.Action, builder.Label, builder.Value);
	}
}

public class EventHitBuilder
{
	internal string Category, Action, Label;
	internal long Value;

	public EventHitBuilder SetEventCategory(string category) { Category = category; return this; }
	public EventHitBuilder SetEventAction(string action) { Action = action; return this; }
	public EventHitBuilder SetEventLabel(string label) { Label = label; return this; }
	public EventHitBuilder SetEventValue(long value) { Value = value; return this; }
	/// <summary>
	/// Both custom setters ignore their arguments here, while the Google Analytics plug-in attaches
	/// them to the hit.
	/// </summary>
	public EventHitBuilder SetCustomDimension(int index, string value) { return this; }
	public EventHitBuilder SetCustomMetric(int index, string value) { return this; }
}
