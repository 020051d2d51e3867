// Stand-in for the NativeMedia library: the permission to save into the device gallery. This host
// has no permission prompt, so the permission is always granted.
namespace NativeMedia;

public sealed class SaveMediaPermission : Permissions.BasePermission
{
    public override Task<PermissionStatus> CheckStatusAsync()
    {
        return Task.FromResult(PermissionStatus.Granted);
    }

    public override Task<PermissionStatus> RequestAsync()
    {
        return Task.FromResult(PermissionStatus.Granted);
    }

    public override void EnsureDeclared()
    {
    }

    public override bool ShouldShowRationale()
    {
        return false;
    }
}
