// Stand-in for the Android host: the system's permission answers. Essentials' permission checks
// have no hook on plain .NET, so they are routed to the --permissions setting at run time; a
// request is reported as the system dialog would be shown.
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
        __result = Task.FromResult(Status);
        return false;
    }

    private static bool Rationale(ref bool __result)
    {
        __result = false;
        return false;
    }
}
