// Stand-in for the Plugin.Firebase library (analytics): CrossFirebaseAnalytics.Current records the
// logged events and user properties in memory instead of sending them to Firebase.
// No type here is named IFirebaseAnalytics, FirebaseAnalytics or Parameter: the app has its own
// types of those names and imports this namespace beside them.
namespace Plugin.Firebase.Analytics;

public static class CrossFirebaseAnalytics
{
    public static FirebaseAnalyticsImplementation Current { get; } = new FirebaseAnalyticsImplementation();
}

public sealed record LoggedAnalyticsEvent(string Name, IReadOnlyDictionary<string, object> Parameters);

public sealed class FirebaseAnalyticsImplementation
{
    private readonly object _gate = new object();
    private readonly List<LoggedAnalyticsEvent> _events = new List<LoggedAnalyticsEvent>();
    private readonly Dictionary<string, string> _userProperties = new Dictionary<string, string>();
    private readonly string _appInstanceId = Guid.NewGuid().ToString("N");

    // The Android start-up hook; nothing to initialise here.
    public static void Initialize(object activity)
    {
    }

    public IReadOnlyList<LoggedAnalyticsEvent> Events
    {
        get
        {
            lock (_gate)
            {
                return _events.ToList();
            }
        }
    }

    public IReadOnlyDictionary<string, string> UserProperties
    {
        get
        {
            lock (_gate)
            {
                return new Dictionary<string, string>(_userProperties);
            }
        }
    }

    public Task<string> GetAppInstanceIdAsync()
    {
        return Task.FromResult(_appInstanceId);
    }

    public void LogEvent(string eventName, params (string Key, object Value)[] parameters)
    {
        LogEvent(eventName, parameters.ToDictionary(p => p.Key, p => p.Value));
    }

    public void LogEvent(string eventName, IDictionary<string, object> parameters)
    {
        ArgumentException.ThrowIfNullOrEmpty(eventName);
        var copy = new Dictionary<string, object>(parameters ?? new Dictionary<string, object>());
        lock (_gate)
        {
            _events.Add(new LoggedAnalyticsEvent(eventName, copy));
        }
    }

    public void SetUserProperty(string name, string value)
    {
        ArgumentException.ThrowIfNullOrEmpty(name);
        lock (_gate)
        {
            if (value == null)
            {
                _userProperties.Remove(name);
            }
            else
            {
                _userProperties[name] = value;
            }
        }
    }
}
