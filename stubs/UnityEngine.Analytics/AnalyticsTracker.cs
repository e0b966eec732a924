// Stand-in for Unity Analytics' AnalyticsTracker: sends a named event (kept in a list and logged here).
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public class AnalyticsTracker : MonoBehaviour
    {
        public static readonly List<string> SentEvents = new List<string>();

        public string eventName;

        public void TriggerEvent()
        {
            SentEvents.Add(eventName);
            Debug.Log("Analytics event: " + eventName);
        }
    }
}
