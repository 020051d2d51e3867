// Stand-in for the Android host: the system's permission answers. Essentials' permission checks
// have no hook on plain .NET, so they are routed to the --permissions setting at run time; a
// request is reported as the system dialog would be shown. Files handed to the app (FileResult) open
// and tell their type as on Android; Essentials' plain .NET build throws there.
using System.Reflection;
using HarmonyLib;

namespace GalroVex.Host;

internal static class AndroidPermissions
{
    private static AndroidHost _host;

    public static void Install(AndroidHost host)
    {
        if (_host != null)
        {
            _host = host;
            return;
        }
        _host = host;
        var harmony = new Harmony("GalroVex.Host.Permissions");
        var type = typeof(Permissions.BasePlatformPermission);
        harmony.Patch(type.GetMethod(nameof(Permissions.BasePermission.CheckStatusAsync)), prefix: new HarmonyMethod(typeof(AndroidPermissions), nameof(Check)));
        harmony.Patch(type.GetMethod(nameof(Permissions.BasePermission.RequestAsync)), prefix: new HarmonyMethod(typeof(AndroidPermissions), nameof(Request)));
        harmony.Patch(type.GetMethod(nameof(Permissions.BasePermission.ShouldShowRationale)), prefix: new HarmonyMethod(typeof(AndroidPermissions), nameof(Rationale)));
        var file = typeof(FileBase);
        harmony.Patch(file.GetMethod("PlatformOpenReadAsync", BindingFlags.Instance | BindingFlags.NonPublic), prefix: new HarmonyMethod(typeof(AndroidPermissions), nameof(OpenRead)));
        harmony.Patch(file.GetMethod("PlatformGetContentType", BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic), prefix: new HarmonyMethod(typeof(AndroidPermissions), nameof(ContentType)));
    }

    private static bool OpenRead(FileBase __instance, ref Task<Stream> __result)
    {
        __result = Task.FromResult<Stream>(File.OpenRead(__instance.FullPath));
        return false;
    }

    private static bool ContentType(string extension, ref string __result)
    {
        var ext = extension.TrimStart('.').ToLowerInvariant();
        __result = ext switch { "jpg" or "jpeg" => "image/jpeg", "png" or "gif" or "bmp" or "webp" or "tiff" => "image/" + ext, "pdf" => "application/pdf", _ => "application/octet-stream" };
        return false;
    }

    private static PermissionStatus Status => _host.Options.PermissionsGranted ? PermissionStatus.Granted : PermissionStatus.Denied;

    private static bool Check(object __instance, ref Task<PermissionStatus> __result)
    {
        __result = Task.FromResult(Status);
        return false;
    }

    private static bool Request(object __instance, ref Task<PermissionStatus> __result)
    {
        _host.Report($"[permission] {__instance.GetType().Name}: {(Status == PermissionStatus.Granted ? "granted" : "denied")}");
        __result = Answer();
        return false;
    }

    /// <summary>The system dialog answers later (OnRequestPermissionsResult), never within the request call.</summary>
    private static async Task<PermissionStatus> Answer()
    {
        await Task.Yield();
        return Status;
    }

    private static bool Rationale(ref bool __result)
    {
        __result = false;
        return false;
    }
}
