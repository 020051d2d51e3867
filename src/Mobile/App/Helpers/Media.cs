/*
 * Gets a photo from the camera or the gallery after checking and requesting the matching
 * permission, then stores it through SaveAsync under the app cache directory. GetPhoto is the
 * entry point: it runs the permission check for the chosen source, then TakePhoto or SelectPhoto,
 * and yields null when permission is refused or no photo comes back. Refused permissions go
 * through CheckOpenAppSettingsCamera or CheckOpenAppSettingsPhotos. These read first-request flags
 * kept in the settings repository, so the first refusal only clears the flag and later refusals
 * offer to open the app settings.
 */
using Acr.UserDialogs;
using static GalroVex.Mobile.App.Helpers.Constants;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using NativeMedia;

namespace GalroVex.Mobile.App.Helpers;

public static class Media
{
    #region Fields

    /// <summary>
    /// Resolved once from App.ServiceProvider when the class is first used, so the provider must
    /// already be built before any member of Media runs.
    /// </summary>
    private static readonly ISettingsRepository _settingsRepository = (App.ServiceProvider.GetService(typeof(ISettingsRepository)) as SettingsRepository)!;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Returns null rather than throwing: permission failures lead to the settings prompt, other
    /// failures go to the page model's handler, and the outer catch covers failures inside those
    /// handlers.
    /// </summary>
    public static async Task<FileResult?> CapturePhotoAsync()
    {
        try
        {
            FileResult fileResult = null;
            try
            {
                fileResult = await MediaPicker.CapturePhotoAsync(null);
            }
            catch (Microsoft.Maui.ApplicationModel.PermissionException ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
                await CheckOpenAppSettingsCamera();
            }
            catch (Exception ex)
            {
                await App.BasePageModel.HandleException(ex, true);
            }

            return fileResult;	
        }
        catch (Exception ex)
        {
            return null;
        }
       
    }

    /// <summary>
    /// Checks SaveMediaPermission and asks for it only when it is not already granted, returning
    /// true once granted; on a refused request it runs the settings flow before returning false.
    /// </summary>
    public static async Task<bool> GrantedPermissionsCamera()
    {
        var status = await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<SaveMediaPermission>();

        if (status != PermissionStatus.Granted)
        {
            var status2 = await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<SaveMediaPermission>();
            if (status2 != PermissionStatus.Granted)
            {
                await Helpers.Media.CheckOpenAppSettingsCamera();
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }

        
    }

    /// <summary>
    /// Same flow as GrantedPermissionsCamera, applied to the platform Photos permission, and ending
    /// in CheckOpenAppSettingsPhotos on refusal.
    /// </summary>
    public static async Task<bool> GrantedPermissionsPhotos()
    {
        var status = await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.Photos>();

        if (status != PermissionStatus.Granted)
        {
            var status2 = await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.Photos>();
            if (status2 != PermissionStatus.Granted)
            {
                await Helpers.Media.CheckOpenAppSettingsPhotos();
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Any action other than Camera or Gallery leaves photo null, so the result is null as well.
    /// </summary>
    public static async Task<string> GetPhoto(PhotoAction action)
    {
        FileResult photo = null;

        switch (action)
        {
            case PhotoAction.Camera:

                if (await GrantedPermissionsCamera())
                {
                    photo = await TakePhoto();
                }
                break;
            case PhotoAction.Gallery:

                if (await GrantedPermissionsPhotos())
                {
                    photo = await SelectPhoto();
                }
                break;
        }

        // Only a non-null photo is saved, and the value SaveAsync returns for the cache directory
        // becomes the result.
        return photo == null ? null : await photo.SaveAsync(FileSystem.CacheDirectory);
    }

    /// <summary>
    /// Also writes the captured image into the device gallery as GALROVEX.jpg; if capture returned
    /// null, OpenReadAsync throws on the null reference, the catch logs it, and null is returned.
    /// </summary>
    private static async Task<FileResult?> TakePhoto()
    {

        var photoFileResult = await CapturePhotoAsync();

        try
        {
            var stream = await photoFileResult.OpenReadAsync();
            await MediaGallery.SaveAsync(NativeMedia.MediaFileType.Image, stream, "GALROVEX.jpg");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error: {ex.Message}");
        }

        return photoFileResult;
    }

    /// <summary>
    /// The picker returns null when the user cancels, which GetPhoto passes on as a null result.
    /// </summary>
    private static async Task<FileResult> SelectPhoto()
    {
        return await MediaPicker.PickPhotoAsync(null);
    }

    public static async Task CheckOpenAppSettingsCamera()
    {
        // A false flag means the user was asked before, so the dialog offering the settings is
        // shown; a true flag marks the first refusal, which only sets the flag to false.
        if (!await _settingsRepository.GetIsCameraFirstPermissionRequest())
        {
            await OpenAppSettingsCamera();
        }
        else
        {
            await _settingsRepository.SetIsCameraFirstPermissionRequest(false);
        }
    }

    /// <summary>
    /// Mirrors CheckOpenAppSettingsCamera but uses the separate gallery flag, so the two prompts
    /// are counted independently.
    /// </summary>
    public static async Task CheckOpenAppSettingsPhotos()
    {
        if (!await _settingsRepository.GetIsGaleryFirstPermissionRequest())
        {
            await OpenAppSettingsGalery();
        }
        else
        {
            await _settingsRepository.SetIsGaleryFirstPermissionRequest(false);
        }
    }

    /// <summary>
    /// Shows an alert and then a yes/no confirm; only Yes opens the app's system settings through
    /// IAppPermissionsService.
    /// </summary>
    private static async Task OpenAppSettingsCamera()
    {
        await UserDialogs.Instance.AlertAsync("Permission Denied", "Unable to take photos.", "Ok");
        if (await UserDialogs.Instance.ConfirmAsync("Would you like to manually set permissions?", "Permissions", "Yes", "No"))
        {
            App.ServiceProvider.GetService<IAppPermissionsService>().OpenAppSettings();
        }
    }

    /// <summary>
    /// Shows the same two dialogs as OpenAppSettingsCamera, but is used on the gallery path.
    /// </summary>
    private static async Task OpenAppSettingsGalery()
    {
        await UserDialogs.Instance.AlertAsync("Permission Denied", "Unable to take photos.", "Ok");
        if (await UserDialogs.Instance.ConfirmAsync("Would you like to manually set permissions?", "Permissions", "Yes", "No"))
        {
            App.ServiceProvider.GetService<IAppPermissionsService>().OpenAppSettings();
        }
    }

	#endregion Methods
}
