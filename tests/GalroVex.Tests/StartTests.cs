using GalroVex.Mobile.App.PageModels.Login;
using Xunit;

namespace GalroVex.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task FirstStart_SynchronisesThenAsksForPrivacyConsentThenShowsLogin()
        {
            await using var app = await AppSession.Start();

            await app.AcceptPrivacyPolicy();
            await app.WaitFor<LoginPageModel>();

            var screen = await app.Host.Show();
            Assert.Contains("entry \"E-mail address\"", screen);
            Assert.Contains("entry \"Password\"", screen);
            Assert.Contains("tap: Login", screen);
        }
    }
}
