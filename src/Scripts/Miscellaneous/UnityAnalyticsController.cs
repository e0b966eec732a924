/*
 * Keeps one analytics object alive across scene loads and forwards named events to an
 * AnalyticsTracker on the same GameObject.
 */
using UnityEngine;
using UnityEngine.Analytics;

[DisallowMultipleComponent]
public class UnityAnalyticsController : MonoBehaviour
{
    public static UnityAnalyticsController Instance;

    private AnalyticsTracker _analyticsTracker;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        if (this != Instance)
        {
            // A duplicate destroys its own GameObject and returns before caching a tracker.
            Destroy(this.gameObject);
            return;
        }

        _analyticsTracker = GetComponent<AnalyticsTracker>();
    }

    private void Start()
    {

    }

    public void TriggerEvent(string eventName)
    {
        _analyticsTracker.eventName = eventName;
        _analyticsTracker.TriggerEvent();
    }
}
