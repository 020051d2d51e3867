// Stand-in for the Android host: the Essentials platform parts of an Android phone, installed
// through Essentials' own SetDefault/SetCurrent hooks (internal in Microsoft.Maui.Essentials 10, so
// reached by reflection). Storage lives in the host's data folder; what the phone would open in
// another app (browser, mail, dialer, share sheet, maps) is reported; the media picker hands over a
// file whose path is read from the input.
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Networking;

namespace GalroVex.Host;

internal static class Essentials
{
    public static void Install(AndroidHost host)
    {
        var data = host.Options.DataFolder;
        var opener = new Opener(host);
        foreach (var (type, part) in new (Type, object)[]
        {
            (typeof(Preferences), new JsonStore(Path.Combine(data, "preferences.json"))),
            (typeof(SecureStorage), new JsonStore(Path.Combine(data, "secure-storage.json"))),
            (typeof(FileSystem), new HostFileSystem(data)), (typeof(Connectivity), host.Network), (typeof(DeviceInfo), new HostDeviceInfo()),
            (typeof(DeviceDisplay), new HostDeviceDisplay()), (typeof(AppInfo), new HostAppInfo(host)), (typeof(Geolocation), new HostGeolocation(host)),
            (typeof(Clipboard), new HostClipboard(host)), (typeof(MediaPicker), new HostMediaPicker(host)), (typeof(Browser), opener),
            (typeof(Launcher), opener), (typeof(Email), opener), (typeof(PhoneDialer), opener), (typeof(Share), opener), (typeof(Map), opener),
        })
            type.GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Single(m => m.Name is "SetDefault" or "SetCurrent").Invoke(null, new[] { part });
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, new object[]
        {
            (Func<bool>)(() => HostDispatcher.ForCurrentThread == host.Dispatcher), (Action<Action>)(action => host.Dispatcher.Dispatch(action)),
        });
    }
}

/// <summary>Preferences or secure storage: strings kept in one JSON file (preference values as JSON).</summary>
internal sealed class JsonStore(string file) : IPreferences, ISecureStorage
{
    private readonly Dictionary<string, string> _values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new();

    public bool ContainsKey(string key, string sharedName = null) => Get($"{sharedName}/{key}") != null;
    public void Remove(string key, string sharedName = null) => Remove($"{sharedName}/{key}");
    public void Clear(string sharedName = null) => Change(v => v.Keys.Where(k => k.StartsWith($"{sharedName}/")).ToList().All(v.Remove));
    /// <summary>
    /// Any type JSON can serialize is kept here, unlike MAUI's Preferences, which accepts only a
    /// fixed set of types and throws NotSupportedException for the rest.
    /// </summary>
    public void Set<T>(string key, T value, string sharedName = null) => Change(v => (v[$"{sharedName}/{key}"] = JsonSerializer.Serialize(value)) != null);
    public T Get<T>(string key, T defaultValue, string sharedName = null) => Get($"{sharedName}/{key}") is { } json ? JsonSerializer.Deserialize<T>(json) : defaultValue;
    public Task<string> GetAsync(string key) => Task.FromResult(Get(key));
    /// <summary>
    /// A null value is stored as given, whereas MAUI's SecureStorage.SetAsync throws
    /// ArgumentNullException for it; values also sit as plain text in the JSON file, while
    /// Android's SecureStorage encrypts them.
    /// </summary>
    public Task SetAsync(string key, string value) => Task.FromResult(Change(v => (v[key] = value) != null));
    public bool Remove(string key) => Change(v => v.Remove(key));
    public void RemoveAll() => Change(v => { v.Clear(); return true; });

    private string Get(string key) { lock (_values) return _values.GetValueOrDefault(key); }

    private bool Change(Func<Dictionary<string, string>, bool> change)
    {
        lock (_values)
        {
            var result = change(_values);
            File.WriteAllText(file, JsonSerializer.Serialize(_values));
            return result;
        }
    }
}

internal sealed class HostFileSystem(string data) : IFileSystem
{
    public string CacheDirectory { get; } = Directory.CreateDirectory(Path.Combine(data, "cache")).FullName;
    public string AppDataDirectory { get; } = Directory.CreateDirectory(Path.Combine(data, "files")).FullName;
    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}

/// <summary>The phone's network: Wi-Fi with internet until the host switches it off.</summary>
public sealed class HostConnectivity : IConnectivity
{
    public NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;
    public IEnumerable<ConnectionProfile> ConnectionProfiles => NetworkAccess == NetworkAccess.Internet ? [ConnectionProfile.WiFi] : [];
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

    internal void Set(bool online)
    {
        NetworkAccess = online ? NetworkAccess.Internet : NetworkAccess.None;
        ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
    }
}

internal sealed class HostDeviceInfo : IDeviceInfo
{
    public string Model => "Pixel 7";
    public string Manufacturer => "Google";
    public string Name => "Pixel 7";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Physical;
}

internal sealed class HostDeviceDisplay : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }
    public DisplayInfo MainDisplayInfo => new(1080, 2400, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);
    /// <summary>
    /// Handlers are dropped, so this event never fires, unlike MAUI, which raises it when the
    /// display changes, for example on rotation.
    /// </summary>
    public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged { add { } remove { } }
}

internal sealed class HostAppInfo(AndroidHost host) : IAppInfo
{
    public string PackageName => "com.galrovex.app";
    public string Name => "GalroVex";
    public string VersionString => "1.0.0";
    public Version Version => new(1, 0, 0);
    public string BuildString => "1";
    public void ShowSettingsUI() => host.Report("[settings] app settings opened");
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

/// <summary>The position from --location, while location services are on; without it the phone has no fix.</summary>
internal sealed class HostGeolocation(AndroidHost host) : IGeolocation
{
    private Location Fix => IsEnabled && host.Options.Location is { } l ? new Location(l.Latitude, l.Longitude, DateTimeOffset.Now) { Accuracy = 10 } : null;
    public bool IsEnabled => host.Options.GpsEnabled;
    public bool IsListeningForeground { get; private set; }
    public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged;
    public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed { add { } remove { } }
    public Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Fix);
    /// <summary>
    /// The request and token are ignored, and with location services off this returns null, whereas
    /// MAUI on Android throws FeatureNotEnabledException.
    /// </summary>
    public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Fix);
    public void StopListeningForeground() => IsListeningForeground = false;

    public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request)
    {
        IsListeningForeground = true;
        if (Fix is { } fix) LocationChanged?.Invoke(this, new GeolocationLocationChangedEventArgs(fix));
        return Task.FromResult(true);
    }
}

internal sealed class HostClipboard(AndroidHost host) : IClipboard
{
    private string _text;
    public bool HasText => _text != null;
    public event EventHandler<EventArgs> ClipboardContentChanged;
    public Task<string> GetTextAsync() => Task.FromResult(_text);

    public Task SetTextAsync(string text)
    {
        host.Report($"[clipboard] {_text = text}");
        ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
        return Task.CompletedTask;
    }
}

/// <summary>The other apps of the phone: reports what they would be asked to open.</summary>
internal sealed class Opener(AndroidHost host) : IBrowser, ILauncher, IEmail, IPhoneDialer, IShare, IMap
{
    private Task<bool> Say(string what) { host.Report(what); return Task.FromResult(true); }
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => Say($"[browser] {uri}");
    /// <summary>
    /// Every address counts as openable here, whereas MAUI on Android asks the system whether any
    /// app can handle it.
    /// </summary>
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
    public Task<bool> OpenAsync(Uri uri) => Say($"[launcher] {uri}");
    public Task<bool> OpenAsync(OpenFileRequest request) => Say($"[launcher] file {request.File?.FullPath}");
    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
    public bool IsComposeSupported => true;
    public Task ComposeAsync(EmailMessage m) => Say($"[email] to {string.Join(", ", m?.To ?? [])} cc {string.Join(", ", m?.Cc ?? [])}"
        + $" subject \"{m?.Subject}\" body \"{m?.Body}\" attachments {string.Join(", ", m?.Attachments?.Select(a => a.FullPath) ?? [])}");
    public bool IsSupported => true;
    public void Open(string number) => host.Report($"[dialer] {number}");
    public Task RequestAsync(ShareTextRequest r) => Say($"[share] {r.Title} {r.Text} {r.Uri}");
    public Task RequestAsync(ShareFileRequest r) => Say($"[share] {r.Title} file {r.File?.FullPath}");
    public Task RequestAsync(ShareMultipleFilesRequest r) => Say($"[share] {r.Title} files {string.Join(", ", r.Files?.Select(f => f.FullPath) ?? [])}");
    public Task OpenAsync(double lat, double lon, MapLaunchOptions options) => Say(FormattableString.Invariant($"[maps] {lat},{lon} {options?.Name} {options?.NavigationMode}"));
    public Task OpenAsync(Placemark p, MapLaunchOptions options) => Say($"[maps] {p?.Thoroughfare} {p?.PostalCode} {p?.Locality} {p?.CountryName} {options?.NavigationMode}");
    public Task<bool> TryOpenAsync(double lat, double lon, MapLaunchOptions options) => OpenAsync(lat, lon, options).ContinueWith(_ => true);
    public Task<bool> TryOpenAsync(Placemark placemark, MapLaunchOptions options) => OpenAsync(placemark, options).ContinueWith(_ => true);
}

/// <summary>Gallery and camera: the user names the file on the input; an empty line cancels.</summary>
internal sealed class HostMediaPicker(AndroidHost host) : IMediaPicker
{
    public bool IsCaptureSupported => true;
    public Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) => Pick("gallery: photo");
    public Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null) => Pick("camera: photo");
    public Task<FileResult> PickVideoAsync(MediaPickerOptions options = null) => Pick("gallery: video");
    public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options = null) => Pick("camera: video");
    public async Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options = null) => await Pick("gallery: photos") is { } f ? [f] : [];
    public async Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options = null) => await Pick("gallery: videos") is { } f ? [f] : [];

    private async Task<FileResult> Pick(string what)
    {
        host.Report($"[{what}] enter the path of the file (empty line cancels)");
        var path = (await host.Input.ReadAnswer())?.Trim().Trim('"');
        if (string.IsNullOrEmpty(path)) return null;
        if (!File.Exists(path))
        {
            host.Report($"[{what}] no such file: {path}");
            return null;
        }
        // Android hands the app a copy in a folder of its own under the cache folder.
        var copy = Path.Combine(FileSystem.CacheDirectory, "essentials", $"{Guid.NewGuid():N}", Path.GetFileName(path));
        Directory.CreateDirectory(Path.GetDirectoryName(copy));
        File.Copy(path, copy);
        return new FileResult(copy);
    }
}
