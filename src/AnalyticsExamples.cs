/*
 * Logs one screen view when Start runs, then logs an event through the assigned analytics
 * component on each On_Click call.
 */
using UnityEngine;

public class AnalyticsExamples : MonoBehaviour {

    public GoogleAnalyticsV4 googleAnalytics;

    void Start()
    {
        googleAnalytics.LogScreen("<name of the screen>");
    }

    public void On_Click() {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("<category of your event>")
            .SetEventAction("<name of your event>"));
    }
}
