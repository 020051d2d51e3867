// Stand-in for the Android host: its implementations of the app's platform services
// (Interfaces/PlatformsServices). Images are really compressed and cropped with SkiaSharp; the Genius
// Scan SDK has no licence here, so every licence key is refused as the unlicensed SDK refuses it;
// the rest records what the phone would do (settings screens, location updates, maps, contacts,
// YouTube) through the host's report.
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using SkiaSharp;

namespace GalroVex.Host;

internal static class PlatformServices
{
    public static void Register(IServiceCollection services, AndroidHost host)
    {
        services.AddSingleton<IScanFlowService>(new UnlicensedScanFlow());
        services.AddSingleton(new HostLocationService(host)); // MainActivity.OnCreate starts Droid.LocationService
        services.AddSingleton<Microsoft.Maui.Animations.ITicker>(new HostTicker(host.Dispatcher));
        var phone = new HostPlatformServices(host);
        foreach (var service in typeof(HostPlatformServices).GetInterfaces()) services.AddSingleton(service, phone);
    }
}

/// <summary>Android's Choreographer: animation frames (60 a second) on the main thread.</summary>
internal sealed class HostTicker(HostDispatcher dispatcher) : Microsoft.Maui.Animations.Ticker
{
    private IDispatcherTimer _timer;
    public override bool IsRunning => _timer != null;

    public override void Start()
    {
        if (_timer != null) return;
        _timer = dispatcher.CreateTimer();
        _timer.Interval = TimeSpan.FromMilliseconds(16);
        _timer.Tick += (_, _) => Fire?.Invoke();
        _timer.Start();
    }

    public override void Stop()
    {
        _timer?.Stop();
        _timer = null;
    }
}

/// <summary>The platform side of the app: gives its pages the MAUI context (e.g. the animation manager).</summary>
internal sealed class HostAppHandler : Microsoft.Maui.Handlers.ElementHandler<IElement, object>
{
    public HostAppHandler(IMauiContext context) : base(new PropertyMapper<IElement>()) => SetMauiContext(context);
    protected override object CreatePlatformElement() => new();
}

/// <summary>Thrown by the document scanner when it is used without a valid licence.</summary>
public sealed class LicenseException(string message) : Exception(message);

/// <summary>The Genius Scan SDK without a licence: no key is accepted, so nothing is scanned.</summary>
internal sealed class UnlicensedScanFlow : IScanFlowService
{
    public void SetLicenseKey(string licenseKey) =>
        throw new LicenseException($"Genius Scan SDK: the licence key \"{licenseKey}\" is not valid for this application.");
    public Task<string> ScanDocument(string sourceImagePath = null) => throw new LicenseException("Genius Scan SDK: no valid licence key is set.");
    public Task<string> ProcessImage(string sourceImagePath) => throw new LicenseException("Genius Scan SDK: no valid licence key is set.");
}

internal sealed class HostPlatformServices(AndroidHost host) : ICompressImagesService, IImageCropService, IAppPermissionsService,
    IGpsProviderService, ILocationManagerService, ILocationSettingsService, IMapLocationHandlerService, INavigationBarService,
    IOpenAppService, ISaveContactService, IYouTubeVideoService
{
    private const int MaxSide = 1600;

    /// <summary>Each photo upright, at most 1600 px on its long side, as JPEG (quality 60) in base64.</summary>
    public Task<List<string>> Compress(string[] paths) => Task.Run(() => paths.Select(path =>
    {
        using var image = Load(path);
        var factor = Math.Min(1.0, (double)MaxSide / Math.Max(image.Width, image.Height));
        using var scaled = factor < 1 ? image.Resize(new SKImageInfo((int)(image.Width * factor), (int)(image.Height * factor)), new SKSamplingOptions(SKCubicResampler.Mitchell)) : null;
        using var data = (scaled ?? image).Encode(SKEncodedImageFormat.Jpeg, 60);
        return Convert.ToBase64String(data.ToArray());
    }).ToList());

    public Task<List<bool>> Portrait(string[] paths) => Task.FromResult(paths.Select(path =>
    {
        using var codec = SKCodec.Create(path) ?? throw new InvalidDataException($"Not an image: {path}");
        var turned = codec.EncodedOrigin is SKEncodedOrigin.LeftTop or SKEncodedOrigin.RightTop or SKEncodedOrigin.RightBottom or SKEncodedOrigin.LeftBottom;
        return turned ? codec.Info.Width > codec.Info.Height : codec.Info.Height > codec.Info.Width;
    }).ToList());

    /// <summary>
    /// Writes what the crop view shows: the image fitted into the view, scaled and rotated about
    /// its centre and moved by the translation. Without a laid-out view the whole image is the view.
    /// </summary>
    public Task Crop(double viewWidth, double viewHeight, double rotation, double translationX, double translationY, double scale,
        string filePath, string filePathCrop = "") => Task.Run(() =>
    {
        using var image = Load(filePath);
        var hasView = viewWidth > 0 && viewHeight > 0;
        var fit = hasView ? Math.Min(viewWidth / image.Width, viewHeight / image.Height) : 1;
        var width = (int)Math.Round(hasView ? viewWidth / fit : image.Width);
        var height = (int)Math.Round(hasView ? viewHeight / fit : image.Height);
        using var result = new SKBitmap(width, height);
        using (var canvas = new SKCanvas(result))
        {
            canvas.Clear(SKColors.White);
            canvas.Translate((float)(width / 2.0 + translationX / fit), (float)(height / 2.0 + translationY / fit));
            canvas.RotateDegrees((float)rotation);
            canvas.Scale((float)scale);
            canvas.DrawBitmap(image, -image.Width / 2f, -image.Height / 2f);
        }
        var target = string.IsNullOrEmpty(filePathCrop) ? filePath : filePathCrop;
        var png = Path.GetExtension(target).Equals(".png", StringComparison.OrdinalIgnoreCase);
        using var data = result.Encode(png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, 90);
        File.WriteAllBytes(target, data.ToArray());
        host.Report($"[crop] {filePath} -> {target} ({width}x{height})");
    });

    public bool OpenAppSettings() => Report("[settings] app settings opened");

    public bool IsGeolocationAvailable() => true;
    public bool IsGeolocationEnabled() => host.Options.GpsEnabled;
    public void Enable() => Report("[location] updates started");
    public void Disable() => Report("[location] updates stopped");
    public void RequestAlwaysAuthorization() => Report("[permission] LocationAlways requested");
    public void OpenDeviceLocationSettings() => Report("[settings] location settings opened");
    public void ShowLocationInMap(double latitude, double longitude) => Report(FormattableString.Invariant($"[maps] show {latitude},{longitude}"));
    public void ShowDirectionsInMap(double latitude, double longitude) => Report(FormattableString.Invariant($"[maps] directions to {latitude},{longitude}"));
    public Task SetNavigationBarColor(Color color) => Task.FromResult(Report($"[navigation bar] colour {color?.ToArgbHex()}"));
    public void PlayFullScreenVideo(string videoId) => Report($"[youtube] https://www.youtube.com/watch?v={videoId}");

    /// <summary>Apps on this phone: a browser, a dialer, a mail, SMS and maps app.</summary>
    public Task<bool> CanOpenAsync(string stringUri) => Task.FromResult(Uri.TryCreate(stringUri, UriKind.Absolute, out var uri)
        && uri.Scheme is "http" or "https" or "tel" or "mailto" or "sms" or "geo");

    public Task<bool> SaveContact(string firstName, string lastName, string phone, string fax, string email)
    {
        var saved = host.Options.PermissionsGranted;
        Report(saved ? $"[contacts] saved {firstName} {lastName}, phone {phone}, fax {fax}, email {email}" : "[contacts] not saved: permission denied");
        return Task.FromResult(saved);
    }

    private bool Report(string line)
    {
        host.Report(line);
        return true;
    }

    /// <summary>Decodes an image and turns it upright as its EXIF orientation says.</summary>
    private static SKBitmap Load(string path)
    {
        using var codec = SKCodec.Create(path) ?? throw new InvalidDataException($"Not an image: {path}");
        var bitmap = SKBitmap.Decode(codec);
        var degrees = codec.EncodedOrigin switch { SKEncodedOrigin.BottomRight => 180, SKEncodedOrigin.RightTop => 90, SKEncodedOrigin.LeftBottom => 270, _ => 0 };
        if (degrees == 0) return bitmap;
        var upright = degrees == 180 ? new SKBitmap(bitmap.Width, bitmap.Height) : new SKBitmap(bitmap.Height, bitmap.Width);
        using (var canvas = new SKCanvas(upright))
        {
            canvas.Translate(upright.Width / 2f, upright.Height / 2f);
            canvas.RotateDegrees(degrees);
            canvas.DrawBitmap(bitmap, -bitmap.Width / 2f, -bitmap.Height / 2f);
        }
        bitmap.Dispose();
        return upright;
    }
}
