// Stand-in for the Android host: the main (UI) thread with its looper. One dedicated thread runs
// every dispatched action, delayed action and timer tick in order, with a SynchronizationContext so
// that awaits in the app come back to it, as on Android's main thread.
using System.Diagnostics;

namespace GalroVex.Host;

public sealed class HostDispatcher : IDispatcher, IDisposable
{
    private sealed record Delayed(DateTime Due, Action Action, bool IsTimer);

    [ThreadStatic] private static HostDispatcher t_current;
    private readonly object _gate = new();
    private readonly Queue<Action> _queue = new();
    private readonly List<Delayed> _delayed = new();
    private readonly Action<Exception> _unhandled;
    private readonly Action _afterEach;
    private bool _running, _stopped;

    public HostDispatcher(Action<Exception> unhandled, Action afterEach)
    {
        (_unhandled, _afterEach) = (unhandled, afterEach);
        Thread = new Thread(Loop) { IsBackground = true, Name = "main" };
        Thread.Start();
    }

    /// <summary>The dispatcher whose thread this is, else null (like a thread without a looper).</summary>
    public static HostDispatcher ForCurrentThread => t_current;

    public Thread Thread { get; }
    public bool IsDispatchRequired => Thread.CurrentThread != Thread;
    public bool Dispatch(Action action) => Add(() => _queue.Enqueue(action));
    public bool DispatchDelayed(TimeSpan delay, Action action) => Add(() => _delayed.Add(new(DateTime.UtcNow + delay, action, false)));
    public IDispatcherTimer CreateTimer() => new Timer(this);
    public void Dispose() => Add(() => _stopped = true);

    /// <summary>Work queued or running, or a delayed action (not a timer tick) due within the horizon.</summary>
    public bool IsBusy(TimeSpan horizon)
    {
        lock (_gate) return _running || _queue.Count > 0 || _delayed.Any(d => !d.IsTimer && d.Due <= DateTime.UtcNow + horizon);
    }

    private bool Add(Action change)
    {
        lock (_gate)
        {
            if (_stopped) return false;
            change();
            Monitor.Pulse(_gate);
            return true;
        }
    }

    private void Loop()
    {
        t_current = this;
        SynchronizationContext.SetSynchronizationContext(new Context(this));
        while (true)
        {
            Action action;
            lock (_gate)
            {
                _running = false;
                while (true)
                {
                    if (_stopped) return;
                    var now = DateTime.UtcNow;
                    foreach (var due in _delayed.Where(d => d.Due <= now).OrderBy(d => d.Due).ToList())
                    {
                        _delayed.Remove(due);
                        _queue.Enqueue(due.Action);
                    }
                    if (_queue.Count > 0) break;
                    Monitor.Wait(_gate, _delayed.Count == 0 ? Timeout.InfiniteTimeSpan : _delayed.Min(d => d.Due) - now);
                }
                action = _queue.Dequeue();
                _running = true;
            }
            // An exception from the action or from the after-each callback goes to the unhandled
            // callback, and, unless that callback throws, the loop goes on to the next action. On
            // Android, an uncaught exception on the main thread ends the app instead.
            try
            {
                action();
                _afterEach();
            }
            catch (Exception e)
            {
                _unhandled(e);
            }
        }
    }

    private sealed class Context(HostDispatcher dispatcher) : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => dispatcher.Dispatch(() => d(state));
        public override SynchronizationContext CreateCopy() => this;

        public override void Send(SendOrPostCallback d, object state)
        {
            if (!dispatcher.IsDispatchRequired)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            dispatcher.Dispatch(() => { try { d(state); } finally { done.Set(); } });
            done.Wait();
        }
    }

    private sealed class Timer(HostDispatcher dispatcher) : IDispatcherTimer
    {
        private int _generation;
        public event EventHandler Tick;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning { get; private set; }

        public void Start()
        {
            if (IsRunning) return;
            IsRunning = true;
            Next(++_generation);
        }

        public void Stop() => (IsRunning, _generation) = (false, _generation + 1);

        private void Next(int generation) => dispatcher.Add(() => dispatcher._delayed.Add(new(DateTime.UtcNow + Interval, () =>
        {
            if (generation != _generation || !IsRunning) return;
            if (!IsRepeating) IsRunning = false;
            Tick?.Invoke(this, EventArgs.Empty);
            if (IsRunning && generation == _generation) Next(generation);
        }, true)));
    }
}

/// <summary>Gives each thread its host dispatcher: the main thread has one, other threads none.</summary>
public sealed class HostDispatcherProvider : IDispatcherProvider
{
    public IDispatcher GetForCurrentThread() => HostDispatcher.ForCurrentThread;
}

/// <summary>Counts the HTTP requests in flight in this process (through HttpClient's diagnostics).</summary>
public static class HttpWatch
{
    private static int s_inFlight;

    static HttpWatch() => DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
    {
        if (listener.Name == "HttpHandlerDiagnosticListener")
            listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
            {
                if (e.Key == "System.Net.Http.Request") Interlocked.Increment(ref s_inFlight);
                else if (e.Key == "System.Net.Http.Response") Interlocked.Decrement(ref s_inFlight);
            }), name => name is "System.Net.Http.Request" or "System.Net.Http.Response");
    }));

    public static int InFlight => Volatile.Read(ref s_inFlight);

    private sealed class Observer<T>(Action<T> next) : IObserver<T>
    {
        public void OnCompleted() { }
        public void OnError(Exception error) { }
        public void OnNext(T value) => next(value);
    }
}
