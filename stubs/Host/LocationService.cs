// Stand-in for Droid.LocationService (Android-only, missing from the source), which MainActivity
// starts with the app and ServiceHelper after boot: while tracking is allowed (at its start, or once
// the app sends EnableGpsOnAndroidMessageItem) it hands each position of the phone to
// ILocationUpdateService.UpdateLocation. The positions are the --location fix while location
// services are on: one at once, then one a minute, as Android's location manager reports them.
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App.Helpers.Messages;
using GalroVex.Mobile.App.Interfaces.Services;

namespace GalroVex.Host;

public sealed class HostLocationService
{
    private readonly AndroidHost _host;
    private IDispatcherTimer _timer;

    public HostLocationService(AndroidHost host)
    {
        _host = host;
        WeakReferenceMessenger.Default.Register<HostLocationService, EnableGpsOnAndroidMessageItem>(this, (s, _) => s._host.Dispatcher.Dispatch(s.Start));
        host.Dispatcher.Dispatch(Start);
    }

    private ILocationUpdateService Updates => _host.Services.GetRequiredService<ILocationUpdateService>();

    private async void Start()
    {
        if (AndroidHost.Current != _host || !await Updates.CheckShouldUpdate()) return;
        if (_timer == null)
        {
            _host.Report("[location] updates started");
            _timer = _host.Dispatcher.CreateTimer();
            _timer.Interval = TimeSpan.FromMinutes(1);
            _timer.Tick += async (_, _) => await Push();
            _timer.Start();
        }
        await Push();
    }

    /// <summary>Reports the phone's position now (the location manager's next update).</summary>
    public async Task Push()
    {
        if (_host.Options is { GpsEnabled: true, Location: { } fix } && await Updates.CheckShouldUpdate())
            await Updates.UpdateLocation(fix.Latitude, fix.Longitude, fix.Speed ?? 0);
    }
}
