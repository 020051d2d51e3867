using System.Windows.Input;
using GalroVex.Backend;
using GalroVex.Host;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.PageModels.PrivacyPolicy;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalroVex.Tests
{
    /// <summary>
    /// One run of the app as a user sees it: the backend stand-in on a free loopback port, and the
    /// app started through MauiProgram by the Android host stand-in, with a fresh data folder.
    /// </summary>
    public sealed class AppSession : IAsyncDisposable
    {
        public const string Driver = "anna.berger@driver.example";
        public const string DriverPassword = "Truck-2024";

        private readonly StringWriter _output = new StringWriter();

        public WebApplication Backend { get; private set; }
        public BackendStore Store { get; private set; }
        public AndroidHost Host { get; private set; }
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "galrovex-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>Everything the phone printed: dialogs, toasts, reports.</summary>
        public string Output { get { lock (_output) return _output.ToString(); } }

        public static async Task<AppSession> Start(Action<HostOptions> configure = null)
        {
            var session = new AppSession();
            session.Backend = Program.Start();
            session.Store = Program.Store(session.Backend);
            await session.Launch(configure);
            return session;
        }

        /// <summary>
        /// Starts (or restarts) the app on the same data folder. As on a phone, a running app is ended
        /// first: its queued work and requests finish, then it stops and its main thread ends.
        /// </summary>
        public async Task Launch(Action<HostOptions> configure = null)
        {
            if (Host != null)
            {
                await Host.Wait();
                Host.Dispose();
                Host.Dispatcher.Thread.Join(TimeSpan.FromSeconds(10));
            }
            var options = new HostOptions
            {
                ApiUrl = Program.Url(Backend) + "/api/",
                DataFolder = DataFolder,
                Output = _output,
            };
            configure?.Invoke(options);
            Host = AndroidHost.Start(options);
        }

        /// <summary>Waits until a page model of type T is on top and returns it.</summary>
        public async Task<T> WaitFor<T>(int seconds = 20) where T : class
        {
            Assert.True(await Host.WaitFor(() => Host.CurrentPageModel is T, TimeSpan.FromSeconds(seconds)),
                $"expected {typeof(T).Name} on top, found {Host.CurrentPageModel?.GetType().Name}\n{Output}");
            return (T)Host.CurrentPageModel;
        }

        /// <summary>Sets a value on the main thread, as typing into an entry does.</summary>
        public Task Set(Action action) => Host.Invoke(action);

        /// <summary>Runs a command on the main thread, as a tap does, and lets it finish.</summary>
        public async Task Run(ICommand command, object parameter = null)
        {
            await Host.Invoke(() => command.Execute(parameter));
            await Host.Wait();
        }

        /// <summary>The text the app shows for a translation key.</summary>
        public string Text(string key) => Host.Services.GetRequiredService<ITranslationService>().Translate(key);

        /// <summary>Answers the next dialog (a button number or text, or a date).</summary>
        public void Answer(string line) => Host.Input.Add(line);

        public async Task AcceptPrivacyPolicy()
        {
            var privacy = await WaitFor<PrivacyPolicyPageModel>();
            await Run(privacy.PrivacyPolicyCheckedCommand);
            await Run(privacy.AcceptCommand);
        }

        /// <summary>From a fresh start: privacy policy accepted, then signed in.</summary>
        public async Task Login(string email = Driver, string password = DriverPassword)
        {
            await AcceptPrivacyPolicy();
            var login = await WaitFor<LoginPageModel>();
            await Set(() =>
            {
                login.Email = email;
                login.Password = password;
            });
            await Run(login.LoginCommand);
        }

        public async ValueTask DisposeAsync()
        {
            Host?.Dispose();
            if (Backend != null)
            {
                await Backend.StopAsync();
                await Backend.DisposeAsync();
            }
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
