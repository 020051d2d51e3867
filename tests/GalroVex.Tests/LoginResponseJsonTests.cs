/*
 * Checks how a login response's JSON turns into typed data when the serializer uses camel-case
 * property names and the `JsonUserRightsConverter`. The first test feeds rights as a
 * comma-separated string and expects the matching flags to be combined. It shows that names match
 * regardless of letter case and that an unknown name is dropped without failing. The second test
 * expects an empty rights string to read back as `CONNECT`, and `HasPermissions` to report
 * `CONNECT` as not held.
 */
using GalroVex.Mobile.App.Converters;
using GalroVex.Shared.Models.Authentication;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Xunit;

namespace GalroVex.Tests
{
    public class LoginResponseJsonTests
    {
        /// <summary>
        /// Shared by both tests. Without the converter, a rights string could not be read into the
        /// `UserRights` flags type.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters = { new JsonUserRightsConverter() }
        };

        [Fact]
        public void RightsAsCommaListReadBackAsFlags_UnknownNamesSkipped()
        {
            // The second right is lower-case and the third is not a defined name. The expected
            // value below holds only the two valid flags, so matching ignores case and unknown
            // names are skipped.
            var json = "{\"authToken\":\"t1\",\"user\":{\"id\":7,\"email\":\"a@b.example\"," +
                       "\"rights\":\"LT_APP_TRANSPORTS_OVERVIEW,lt_app_trailercheck,NO_SUCH_RIGHT\"}}";

            var response = JsonConvert.DeserializeObject<LoginResponse>(json, Settings);

            Assert.Equal("t1", response.AuthToken);
            Assert.Equal(UserRights.LT_APP_TRANSPORTS_OVERVIEW | UserRights.LT_APP_TRAILERCHECK, response.User.Rights);
            Assert.True(response.User.Rights.HasPermissions(UserRights.LT_APP_TRAILERCHECK));
            Assert.False(response.User.Rights.HasPermissions(UserRights.LT_APP_MEINE_AUFTRAEGE));
        }

        [Fact]
        public void EmptyRightsHoldNoPermission()
        {
            var json = "{\"user\":{\"rights\":\"\"}}";

            var response = JsonConvert.DeserializeObject<LoginResponse>(json, Settings);

            // An empty string yields `CONNECT` here, and the next assertion shows `HasPermissions`
            // does not treat that value as granting `CONNECT`.
            Assert.Equal(UserRights.CONNECT, response.User.Rights);
            Assert.False(response.User.Rights.HasPermissions(UserRights.CONNECT));
        }
    }
}
