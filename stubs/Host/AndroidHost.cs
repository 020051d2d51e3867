// Stand-in for the Android host: what Android and MAUI's Android platform do for the app, and no
// more. It sets up the main thread and the Essentials platform parts, builds the app through
// MauiProgram.CreateMauiApp with the host's platform services, creates the window and sends the
// lifecycle Android sends (window created → app started, activity resumed → window activated,
// page appearing/disappearing as the visible page changes). It is also the phone's screen and
// finger: Show, Tap, Type and Back act on the visible page; Wait lets queued work run; Leave and
// Return send the app to the background and back; SetOnline switches the network.
using System.Globalization;
using Acr.UserDialogs;
using Akavache;
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Helpers.Messages;

namespace GalroVex.Host;

/// <summary>
/// --api URL: Constants.BaseUrl (null keeps the app's); --data DIR: preferences, secure storage,
/// files and caches, kept across starts; --location lat,lon: the phone's position (none: no fix);
/// --gps on|off: location services; --permissions granted|denied: the user's answer to permission
/// requests the host sees; --link URL: the app is opened from that link (as Android hands it to
/// Droid/LoadActivity). Output: where the screen, dialogs and reports are written.
/// </summary>
public sealed class HostOptions
{
    public string ApiUrl { get; set; }
    public string DataFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".galrovex-host");
    public Location Location { get; set; }
    public bool GpsEnabled { get; set; } = true;
    public bool PermissionsGranted { get; set; } = true;
    public string Link { get; set; }
    public TextWriter Output { get; set; } = Console.Out;

    public static HostOptions Parse(string[] args)
    {
        var options = new HostOptions();
        for (var i = 0; i < args.Length; i += 2)
        {
            var value = i + 1 < args.Length ? args[i + 1] : throw new ArgumentException($"{args[i]} needs a value");
            switch (args[i])
            {
                case "--api": options.ApiUrl = value; break;
                case "--data": options.DataFolder = Path.GetFullPath(value); break;
                case "--location":
                    var parts = value.Split(',');
                    options.Location = new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
                    break;
                case "--gps": options.GpsEnabled = value != "off"; break;
                case "--permissions": options.PermissionsGranted = value != "denied"; break;
                case "--link": options.Link = value; break;
                default: throw new ArgumentException($"unknown option {args[i]}");
            }
        }
        return options;
    }
}

/// <summary>A wrong use of the host (no such element, a disabled one); not an error of the app.</summary>
public sealed class HostException(string message) : Exception(message);

public sealed class AndroidHost : IPlatformApplication, IDisposable
{
    private static readonly HostDispatcherProvider Provider = new();
    private readonly List<string> _reports = new();
    private readonly List<Exception> _errors = new();
    private Page[] _visible = [];
    private bool _activated;
    private Screen _screen;

    private AndroidHost(HostOptions options) => (Options, Dispatcher) = (options, new HostDispatcher(Unhandled, UpdateAppearing));

    /// <summary>The running host: one at a time, as the platform parts are process-wide.</summary>
    public static AndroidHost Current { get; private set; }
    public HostOptions Options { get; }
    public HostDispatcher Dispatcher { get; }
    /// <summary>The keyboard: lines for dialogs and pickers, and commands.</summary>
    public LineQueue Input { get; } = new();
    public HostConnectivity Network { get; } = new();
    public MauiApp MauiApp { get; private set; }
    public IServiceProvider Services => MauiApp.Services;
    public IApplication Application { get; private set; }
    public Window Window { get; private set; }
    /// <summary>What the phone's other parts were asked to do (browser, maps, contacts, ...), in order.</summary>
    public IReadOnlyList<string> Reports { get { lock (_reports) return _reports.ToList(); } }
    /// <summary>Exceptions nothing caught: on a phone each would end the app.</summary>
    public IReadOnlyList<Exception> Errors { get { lock (_errors) return _errors.ToList(); } }
    /// <summary>The page on top: of the modal stack, else the window's page and its containers' current page.</summary>
    public Page CurrentPage => Dispatcher.IsDispatchRequired ? Invoke(() => CurrentPage).Result : Chain(false).LastOrDefault();
    public object CurrentPageModel => CurrentPage?.BindingContext;

    /// <summary>Starts the app as Android does; returns once the first page is up.</summary>
    public static AndroidHost Start(HostOptions options)
    {
        _ = HttpWatch.InFlight; // counts requests from now on
        Current?.Dispose();
        var host = Current = new AndroidHost(options);
        Directory.CreateDirectory(options.DataFolder);
        BlobCache.StorageFolder = Path.Combine(options.DataFolder, "akavache");
        NativeMedia.MediaGallery.GalleryFolder = Path.Combine(options.DataFolder, "gallery");
        if (options.ApiUrl != null) Constants.BaseUrl = options.ApiUrl;
        UserDialogs.ReadAnswer = host.Input.ReadAnswer;
        UserDialogs.WriteLine = host.Print;
        DispatcherProvider.SetCurrent(Provider);
        Essentials.Install(host);
        AndroidPermissions.Install(host);
        host.Invoke(host.Launch).GetAwaiter().GetResult();
        return host;
    }

    private void Launch()
    {
        // A new process: no listener of an earlier app; LoadActivity sets the link state first.
        WeakReferenceMessenger.Default.Reset();
        // A new process: App's static state (who is signed in, support user, trucker id, ...) starts afresh.
        foreach (var field in typeof(App).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        RunTypeInitializer(typeof(App));
        // The map's platform part (MapWithClustersHandler on Android): a tap sent for a POI selects its pin.
        WeakReferenceMessenger.Default.Register<Mobile.App.Helpers.Messages.TapOnPinItem>(this, (_, m) =>
        {
            if (App.PoisLocations?.Any(p => p.Title == m.Value) == true) WeakReferenceMessenger.Default.Send(new Mobile.App.Helpers.Messages.SelectPinOnMapItem(m.Value));
        });
        OpenLink(Options.Link);
        // MauiApplication.OnCreate: the app and its services.
        MauiApp = MauiProgram.CreateMauiApp(services => PlatformServices.Register(services, this));
        IPlatformApplication.Current = this;
        Application = Services.GetRequiredService<IApplication>();
        // A new process also runs Upload's static constructor afresh (its repository, its documents refresh
        // listener).
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Upload).TypeHandle);
        if (!WeakReferenceMessenger.Default.IsRegistered<Mobile.App.Helpers.Messages.OnUploadSuccededGpmDocumentsRefreshItem>(typeof(Upload)))
            RunTypeInitializer(typeof(Upload));
        ((Element)Application).Handler = new HostAppHandler(new MauiContext(Services));
        // MauiAppCompatActivity.OnCreate: the window; OnPostCreate: Created (the app's OnStart);
        // OnResume: Activated. Resumed is only sent on a restart after the activity was stopped.
        Window = (Window)Application.CreateWindow(new ActivationState(new MauiContext(Services)));
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();
        _activated = true;
        UpdateAppearing();
    }

    /// <summary>Runs a type's static initializer again; reflection runs one only once, so it is called from IL.</summary>
    private static void RunTypeInitializer(Type type)
    {
        var rerun = new System.Reflection.Emit.DynamicMethod(type.Name + "Statics", null, System.Type.EmptyTypes, type.Module, true);
        var il = rerun.GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer!);
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        rerun.Invoke(null, null);
    }

    public void Print(string line)
    {
        lock (Options.Output) Options.Output.WriteLine(line);
    }

    /// <summary>Records and prints what a platform part did.</summary>
    public void Report(string line)
    {
        lock (_reports) _reports.Add(line);
        Print(line);
    }

    /// <summary>Switches the phone's network on or off; Connectivity reports the change.</summary>
    public Task SetOnline(bool online) => Invoke(() => Network.Set(online));

    /// <summary>
    /// What Droid/LoadActivity does with a link Android hands it (its verified filters), or with a
    /// plain launch (null, or a link without a hash): sets the app's guest-link state and tells the
    /// running app. Links outside the filters open in the browser.
    /// </summary>
    public void OpenLink(string url)
    {
        var uri = url == null ? null : new Uri(url);
        if (uri != null && (uri.Host != "secure.freight-portal.example" || uri.AbsolutePath is not ("/guest/loads" or "/en/public/HashLandingpage")))
        {
            Report($"[browser] {url}");
            return;
        }
        var hash = uri == null ? null : System.Web.HttpUtility.ParseQueryString(uri.Query)["hash"];
        App.IsGuestLoginSession = hash != null;
        App.Hash = hash;
        if (hash == null) return;
        App.HashLinkLandingPageUrl = url[..^hash.Length];
        App.HashLinkType = uri.AbsolutePath == "/guest/loads" ? DeepLinkType.Transport : DeepLinkType.RegistrationEmail;
        WeakReferenceMessenger.Default.Send(new GuestLoginMessageItem("GuestLogin"));
    }

    public Task<string> Show() => Invoke(() =>
    {
        Print(Snapshot().Text);
        return _screen.Text;
    });

    public Task Tap(int number) => Invoke(() => Act(() => Target(number, t => t.Tap).Tap()));

    /// <summary>Taps a link inside web view N: the web view opens that address.</summary>
    public Task Tap(int number, string url) => Invoke(() => Act(() => Target(number, t => t.Link).Link(url)));

    public Task Type(int number, string text) => Invoke(() => Act(() => Target(number, t => t.Type).Type(text)));

    /// <summary>The Android back button: the modal page or the window's page handles it, else pops.</summary>
    public Task Back() => RunOnDispatcher(async () =>
    {
        var modal = Window.Navigation.ModalStack.LastOrDefault();
        if (modal != null && !modal.SendBackButtonPressed()) await Window.Navigation.PopModalAsync();
        else if (modal == null && !((IWindow)Window).BackButtonClicked()) Report("[back] nothing to go back to: Android would leave the app");
    });

    /// <summary>
    /// Lets queued work run: returns once the main thread and HTTP have been idle for the quiet time
    /// (default 0.5 s; a Task.Delay in the app is not seen), when a dialog waits for an answer, or
    /// when the time is up (default 10 s).
    /// </summary>
    public async Task Wait(TimeSpan? max = null, TimeSpan? quiet = null)
    {
        if (!Dispatcher.IsDispatchRequired) throw new HostException("Wait cannot run on the main thread");
        var end = DateTime.UtcNow + (max ?? TimeSpan.FromSeconds(10));
        var quietSince = DateTime.UtcNow;
        while (DateTime.UtcNow < end && !Input.AnswerWaiting)
        {
            await Task.Delay(20);
            if (Dispatcher.IsBusy(TimeSpan.FromSeconds(2)) || HttpWatch.InFlight > 0) quietSince = DateTime.UtcNow;
            else if (DateTime.UtcNow - quietSince > (quiet ?? TimeSpan.FromMilliseconds(500))) return;
        }
    }

    /// <summary>Waits until the condition (checked on the main thread) holds; false at the timeout.</summary>
    public async Task<bool> WaitFor(Func<bool> condition, TimeSpan? timeout = null)
    {
        var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
        while (!await Invoke(condition))
        {
            if (DateTime.UtcNow > end) return false;
            await Task.Delay(50);
        }
        return true;
    }

    /// <summary>Runs work on the main thread; the task ends when the work's task ends.</summary>
    public Task RunOnDispatcher(Func<Task> work) => RunOnDispatcher(async () => { await work(); return true; });

    public Task<T> RunOnDispatcher<T>(Func<Task<T>> work)
    {
        var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        async void Run()
        {
            try { result.SetResult(await work()); }
            catch (Exception e) { result.SetException(e); }
        }
        if (!Dispatcher.Dispatch(Run)) result.SetException(new ObjectDisposedException(nameof(AndroidHost)));
        return result.Task;
    }

    public Task<T> Invoke<T>(Func<T> work) => RunOnDispatcher(() => Task.FromResult(work()));

    public Task Invoke(Action work) => Invoke(() => { work(); return true; });

    /// <summary>The home button: the activity is paused and stopped (the app's OnSleep); the app stays alive.</summary>
    public Task Leave() => Invoke(() => { ((IWindow)Window).Deactivated(); ((IWindow)Window).Stopped(); });

    /// <summary>Back to the app: the stopped activity is restarted and resumed (the app's OnResume).</summary>
    public Task Return() => Invoke(() => { ((IWindow)Window).Resumed(); ((IWindow)Window).Activated(); });

    public const string Commands = "commands: show | tap N | tap N URL (a link in web view N) | type N text | back | wait | link URL"
        + " | network on|off | leave | return | quit";

    /// <summary>Runs one command line (see Commands); false for quit or the end of input.</summary>
    public async Task<bool> Execute(string line)
    {
        var words = (line ?? "quit").Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        int Number() => words.Length > 1 && int.TryParse(words[1], out var n) ? n : throw new HostException("a number is needed");
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "quit": return false;
            case "show": await Show(); break;
            case "tap": await (words.Length > 2 ? Tap(Number(), words[2]) : Tap(Number())); break;
            case "type": await Type(Number(), words.Length > 2 ? words[2] : ""); break;
            case "back": await Back(); break;
            case "link": await Invoke(() => OpenLink(words.Length > 1 ? words[1] : null)); break;
            case "wait": await Wait(TimeSpan.FromSeconds(30)); break;
            case "network" when words.Length > 1 && words[1] is "on" or "off": await SetOnline(words[1] == "on"); break;
            case "leave": await Leave(); break;
            case "return": await Return(); break;
            default: Print(Commands); break;
        }
        return true;
    }

    /// <summary>The user leaves the app: the activity is paused and stopped (the app's OnSleep).</summary>
    public void Dispose()
    {
        if (Current == this) Current = null;
        try { if (Window != null) Invoke(() => { ((IWindow)Window).Deactivated(); ((IWindow)Window).Stopped(); }).Wait(TimeSpan.FromSeconds(5)); }
        catch (AggregateException e) { Unhandled(e.InnerException); }
        if (IPlatformApplication.Current == this) IPlatformApplication.Current = null;
        Input.Close();
        Dispatcher.Dispose();
    }

    private Screen.Target Target(int number, Func<Screen.Target, Delegate> needs)
    {
        if (_screen == null) Snapshot();
        else if (!_screen.Pages.SequenceEqual(Chain(true))) throw new HostException($"the screen has changed; it is now:\n{Snapshot().Text}");
        var target = number >= 1 && number <= _screen.Targets.Count ? _screen.Targets[number - 1] : throw new HostException($"no element {number}");
        if (needs(target) == null) throw new HostException($"element {number} cannot do that");
        return target.Element is VisualElement { IsEnabled: false } ? throw new HostException($"element {number} is disabled") : target;
    }

    private Screen Snapshot()
    {
        var pages = Chain(true).ToList();
        return _screen = new Screen(pages, Window.Navigation.ModalStack.Contains(pages.FirstOrDefault()), _screen);
    }

    /// <summary>What the finger sets off runs as on the phone: an exception in it is the app's.</summary>
    private void Act(Action action)
    {
        try { action(); }
        catch (Exception e) when (e is not HostException) { Unhandled(e is System.Reflection.TargetInvocationException { InnerException: { } inner } ? inner : e); }
    }

    private void Unhandled(Exception e)
    {
        lock (_errors) _errors.Add(e);
        Print($"[unhandled exception: the app would end] {e}");
    }

    /// <summary>
    /// The pages shown, outermost first: the top modal page or the window's page, then the current
    /// page of each container. On screen, an open flyout shows instead of the detail.
    /// </summary>
    internal IEnumerable<Page> Chain(bool onScreen)
    {
        for (var page = Window?.Navigation.ModalStack.LastOrDefault() ?? Window?.Page; page != null;)
        {
            yield return page;
            page = page switch
            {
                FlyoutPage flyout => onScreen && flyout.IsPresented ? flyout.Flyout : flyout.Detail,
                IPageContainer<Page> container => container.CurrentPage,
                _ => null,
            };
        }
    }

    /// <summary>After each piece of main-thread work: pages that left the screen disappear, new ones appear.</summary>
    private void UpdateAppearing()
    {
        for (var round = 0; _activated && round < 10 && !Chain(false).SequenceEqual(_visible); round++)
        {
            var (before, now) = (_visible, _visible = Chain(false).ToArray());
            foreach (var page in before.Reverse().Where(p => !now.Contains(p))) page.SendDisappearing();
            foreach (var page in now.Where(p => !before.Contains(p)))
            {
                page.SendAppearing();
                WebViews.Watch(page, Dispatcher);
            }
        }
    }
}

/// <summary>
/// Lines typed by the user. A dialog or picker waiting for an answer gets the next line before
/// anything else; otherwise lines are commands. After Close every reader gets null.
/// </summary>
public sealed class LineQueue
{
    private readonly Queue<string> _lines = new();
    private readonly List<(bool Answer, TaskCompletionSource<string> Reader)> _readers = new();
    private bool _closed;

    public bool AnswerWaiting { get { lock (_lines) return _readers.Any(r => r.Answer); } }
    public Task<string> ReadAnswer() => Read(true);
    public Task<string> ReadCommand() => Read(false);
    public void Add(string line) => Hand(line, false);
    public void Close() => Hand(null, true);

    private void Hand(string line, bool close)
    {
        List<TaskCompletionSource<string>> readers;
        lock (_lines)
        {
            _closed |= close;
            var index = close ? -1 : _readers.FindIndex(r => r.Answer) is var a and >= 0 ? a : _readers.Count - 1;
            readers = close ? _readers.Select(r => r.Reader).ToList() : index >= 0 ? [_readers[index].Reader] : [];
            if (close) _readers.Clear();
            else if (index >= 0) _readers.RemoveAt(index);
            else _lines.Enqueue(line);
        }
        readers.ForEach(r => r.SetResult(line));
    }

    private Task<string> Read(bool answer)
    {
        lock (_lines)
        {
            if (_lines.Count > 0 || _closed) return Task.FromResult(_lines.Count > 0 ? _lines.Dequeue() : null);
            var reader = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            _readers.Add((answer, reader));
            return reader.Task;
        }
    }
}
