// Stand-in for the app's backend server: start-up, JSON conventions, token checks and the route helper.
// Run: dotnet run --project stubs/Backend -- --urls http://127.0.0.1:5080
// From a test: var app = Program.Start("http://127.0.0.1:0"); var url = Program.Url(app); ... await app.StopAsync();
using System.Net;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Authentication;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace GalroVex.Backend;

/// <summary>An answer other than 200: the status and an optional JSON body.</summary>
public class Fail : Exception
{
    public int Status; public object Body;
    public Fail(int status, object body = null) : base("HTTP " + status) { Status = status; Body = body; }
    public static Fail Bad(string message, ErrorType type = ErrorType.Unknown) => new(400, new ErrorResponse { ErrorType = type, ErrorMessage = message });
}

/// <summary>Which token a route takes: none, a user's, a guest's, either.</summary>
public enum Tok { None, User, Guest, Any }

/// <summary>What a handler knows about the call.</summary>
public class Ctx
{
    public BackendStore S; public Session Session; public UserRec User; public string Lang; public HttpContext Http; public DateTime Now;
    public bool Guest => Session?.Guest == true;
    public string T(string key) => Program.Translate(S, Lang, key);
}

public static partial class Program
{
    /// <summary>Marks a handler result that is answered as an empty 200 (the app's Task methods).</summary>
    public static readonly object NoBody = new();

    public static readonly JsonSerializerSettings In = new() { MissingMemberHandling = MissingMemberHandling.Ignore, DateParseHandling = DateParseHandling.None };
    public static readonly JsonSerializerSettings Out = new()
    {
        ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy { ProcessDictionaryKeys = false, OverrideSpecifiedNames = true } },
        Converters = { new RightsConverter(), new NamesConverter() },
    };

    public static void Main(string[] args) => Create(args).Run();

    /// <summary>Builds the server (not started) with a fresh store from seed.json; it becomes BackendStore.Current.</summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        if (builder.Configuration["urls"] == null) builder.WebHost.UseUrls("http://127.0.0.1:5080");
        var app = builder.Build();
        var store = BackendStore.Load(builder.Configuration["seed"]);
        BackendStore.Current = store;
        ((IApplicationBuilder)app).Properties["store"] = store;
        MapAuth(app, store);
        MapTransports(app, store);
        MapProfile(app, store);
        return app;
    }

    /// <summary>Creates and starts the server on the URL (port 0 = a free port); see Url(app) for the address bound.</summary>
    public static WebApplication Start(string url = "http://127.0.0.1:0")
    {
        var app = Create(new[] { "--urls", url });
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    /// <summary>The address the started server listens on, e.g. "http://127.0.0.1:41234" (append "/api/" for the app).</summary>
    public static string Url(WebApplication app) => app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First().Replace("[::1]", "127.0.0.1");

    public static BackendStore Store(WebApplication app) => (BackendStore)((IApplicationBuilder)app).Properties["store"];

    /// <summary>
    /// One POST route: reads the body with Newtonsoft (any casing, any content type), checks the
    /// version, the maintenance window and the token, runs the handler under the store lock and
    /// writes its result as camelCase JSON.
    /// </summary>
    static void Post<TReq>(WebApplication app, BackendStore s, string path, Tok tok, Func<TReq, Ctx, object> handler, bool write = false, bool always = false) where TReq : class
    {
        app.MapPost("/api/" + path, async (HttpContext http) =>
        {
            int status = 200; object body;
            try
            {
                var text = await new StreamReader(http.Request.Body).ReadToEndAsync();
                TReq req;
                try { req = JsonConvert.DeserializeObject<TReq>(string.IsNullOrWhiteSpace(text) ? "{}" : text, In); }
                catch (JsonException e) { throw Fail.Bad("Invalid request: " + e.Message); }
                if (req == null) throw Fail.Bad("Empty request");
                lock (s) body = handler(req, Check(s, http, req as BaseRequest, tok, write, always));
            }
            catch (Fail f) { status = f.Status; body = f.Body ?? NoBody; }
            catch (Exception e) { status = 500; body = new ErrorResponse { ErrorMessage = e.Message, Exception = e.GetType().Name }; }
            http.Response.StatusCode = status;
            if (body == NoBody) return;
            http.Response.ContentType = "application/json; charset=utf-8";
            await http.Response.WriteAsync(JsonConvert.SerializeObject(body, Out));
        });
    }

    static Ctx Check(BackendStore s, HttpContext http, BaseRequest req, Tok tok, bool write, bool always)
    {
        var c = new Ctx { S = s, Http = http, Now = DateTime.Now, Lang = (req?.Language ?? "EN").Trim().ToUpperInvariant() };
        if (!string.IsNullOrEmpty(req?.Version) && req.Version != s.Maintenance.Version)
            throw new Fail(400, new ErrorResponse { ErrorType = ErrorType.VersionMismatch, ErrorMessage = "VersionMismatch" });
        if (!always && s.IsMaintenance(c.Now))
            throw new Fail(400, new ErrorResponse { ErrorType = ErrorType.UnderMaintenance, ErrorMessage = "UnderMaintenance" });
        var token = (req as AuthRequest)?.AuthToken;
        if (tok == Tok.None)
        {
            // Routes without a token still know the caller when one is sent (e.g. POI categories).
            if (token != null && s.Sessions.TryGetValue(token, out var opt) && opt.Expires > c.Now) { c.Session = opt; c.User = s.User(opt.EffectiveUserId); }
            return c;
        }
        if (string.IsNullOrEmpty(token) || !s.Sessions.TryGetValue(token, out var session) || session.Expires <= c.Now) throw new Fail(401);
        if ((tok == Tok.User && session.Guest) || (tok == Tok.Guest && !session.Guest)) throw new Fail(401);
        c.Session = session;
        c.User = session.Guest ? null : s.User(session.EffectiveUserId);
        if (!session.Guest && (c.User == null || c.User.Status != UserStatus.Active && !session.Support)) throw new Fail(401);
        if (write && session.Support && !s.User(session.UserId).SupportWrite) throw new Fail(403);
        return c;
    }

    public static string Translate(BackendStore s, string lang, string key)
    {
        foreach (var l in new[] { lang, "EN" })
            if (l != null && s.Translations.TryGetValue(l, out var d) && d.TryGetValue(key, out var v)) return v;
        return key;
    }

    public static T PerLang<T>(Dictionary<string, T> d, string lang) => d.TryGetValue(lang ?? "EN", out var v) ? v : d.TryGetValue("EN", out v) ? v : default;

    public static UserRights ParseRights(string text)
    {
        var r = UserRights.CONNECT;
        foreach (var p in (text ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            if (Enum.TryParse<UserRights>(p, true, out var x)) r |= x;
        return r;
    }

    public static string RightsText(UserRights r) =>
        r == UserRights.CONNECT ? "CONNECT" : string.Join(",", Enum.GetValues<UserRights>().Where(x => x != 0 && r.HasFlag(x)));

    /// <summary>Enums as names (as the app compares them), except ErrorType, which the app's error handling reads as a number.</summary>
    class NamesConverter : StringEnumConverter
    {
        public override bool CanConvert(Type t) => base.CanConvert(t) && (Nullable.GetUnderlyingType(t) ?? t) != typeof(ErrorType);
    }

    /// <summary>The app reads User.Rights as a comma-separated string of names (no spaces).</summary>
    class RightsConverter : JsonConverter<UserRights>
    {
        public override void WriteJson(JsonWriter w, UserRights v, JsonSerializer s) => w.WriteValue(RightsText(v));
        public override UserRights ReadJson(JsonReader r, Type t, UserRights e, bool h, JsonSerializer s) =>
            r.Value is string str ? ParseRights(str) : (UserRights)Convert.ToInt32(r.Value ?? 0);
    }
}
