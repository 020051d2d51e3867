/*
 * Implements the photo actions behind the page's commands: cropping, cancelling, and adding or
 * deleting photos in the general list or in one of six tyre lists. Each add first enforces the
 * per-list limit, then asks the user to choose camera or gallery. Only a non-null file result is
 * parsed into a photo view model and appended. Every add and delete here also moves
 * Category.NumberOfPhotos by one, and the resulting collection change reaches the empty-flag
 * handlers.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Acr.UserDialogs;
using NativeMedia;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public partial class TrailercheckDamageCategoryPageModel
{
    #region Action Methods

    /// <summary>
    /// Passes only the photo's path, not the view model. A string array returned to this page later
    /// is handled by ReverseInit.
    /// </summary>
    private async Task CropPhoto(PhotoViewModel photo) {
        await CoreMethods.PushPageModel<PageModels.Loads.CropPageModel>(photo.Path, false, true);
    }

    /// <summary>
    /// Leaves the page without returning any data, so ReverseInit on the previous page model
    /// receives nothing from here.
    /// </summary>
    private async Task Cancel() {
        await CoreMethods.PopPageModel(false, true);
    }

    /// <summary>
    /// The limit counts Items only: with _maxFiles at 2 and two photos already in Items, a third
    /// attempt shows the alert and returns before any source dialog opens.
    /// </summary>
    private async Task AddPhoto() {
        if (Items.Count >= _maxFiles) {
            await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            return;
        }

        FileResult tempImage = null;

        string cameraStr = TranslationsService.Translate("kamera");
        string galleryStr = TranslationsService.Translate("gallerie");
        // Returns the text of the tapped button, and the choice is matched against the same
        // translated strings. Cancelling or dismissing matches neither branch, so tempImage stays
        // null.
        string selected = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, new[] { cameraStr, galleryStr });

        if (selected == cameraStr) {
            // Asks for the save-media permission when it is not granted, but capture goes ahead
            // whatever the request returns.
            if (await Permissions.CheckStatusAsync<SaveMediaPermission>() != PermissionStatus.Granted) {
                await Permissions.RequestAsync<SaveMediaPermission>();
            }
            // If capture yields null, OpenReadAsync below throws inside the try; the exception is
            // logged and the null check further down ends the method.
            tempImage = await Media.CapturePhotoAsync();

            // Saving a copy to the device gallery is best-effort: any failure is written to the
            // console and the photo is still added.
            try {
                var stream = await tempImage.OpenReadAsync();
                // Every capture is saved under the same fixed name passed here.
                await MediaGallery.SaveAsync(MediaFileType.Image, stream, "GALROVEX.jpg");
            } catch (Exception ex) {
                Console.WriteLine("Error: " + ex.Message);
            }
        }
        else if (selected == galleryStr) {
            // The picker opens only when the Media helper reports photo permission; otherwise
            // tempImage stays null and nothing is added.
            if (await Media.GrantedPermissionsPhotos()) {
                tempImage = await MediaPicker.PickPhotoAsync();
            }
        }

        // Null here covers a cancelled dialog, a refused gallery permission and a capture or
        // picker that returned nothing.
        if (tempImage == null) { return; }
        var photo      = await tempImage.ParseAsync();
        // The counter and the list grow together: one added photo raises NumberOfPhotos by 1 and
        // Items.Count by 1.
        Category.NumberOfPhotos++;
        Items.Add(photo);
    }

    /// <summary>
    /// The counter drops by one even when photo is not in Items, in which case Remove changes
    /// nothing.
    /// </summary>
    private void DeletePhoto(PhotoViewModel photo) {
        Category.NumberOfPhotos--;
        Items.Remove(photo);
    }
    
    /// <summary>
    /// Same flow as AddPhoto, but the limit is checked against Tyres1 and the photo goes to Tyres1.
    /// The gallery branch here opens the picker without the Media permission check.
    /// </summary>
    private async Task AddPhotoTyre1() {
        if (Tyres1.Count >= _maxFiles) {
            await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            return;
        }

        FileResult tempImage = null;

        string cameraStr = TranslationsService.Translate("kamera");
        string galleryStr = TranslationsService.Translate("gallerie");
        string selected = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, new[] { cameraStr, galleryStr });

        if (selected == cameraStr) {
            if (await Permissions.CheckStatusAsync<SaveMediaPermission>() != PermissionStatus.Granted) {
                await Permissions.RequestAsync<SaveMediaPermission>();
            }
            tempImage = await Media.CapturePhotoAsync();

            try {
                var stream = await tempImage.OpenReadAsync();
                await MediaGallery.SaveAsync(MediaFileType.Image, stream, "GALROVEX.jpg");
            } catch (Exception ex) {
                Console.WriteLine("Error: " + ex.Message);
            }
        }
        else if (selected == galleryStr) {
            tempImage = await MediaPicker.PickPhotoAsync();
        }

        if (tempImage == null) { return; }
        var photo      = await tempImage.ParseAsync();
        Category.NumberOfPhotos++;
        Tyres1.Add(photo);
    }

    /// <summary>
    /// Removes from Tyres1 and lowers the category counter that all lists share.
    /// </summary>
    private void DeleteTyre1(PhotoViewModel photo) {
        Category.NumberOfPhotos--;
        Tyres1.Remove(photo);
    }
    
    /// <summary>
    /// Tyre 2 variant. Its limit counts Tyres2 only, so each tyre can hold two photos on its own,
    /// which allows up to twelve across the six tyres.
    /// </summary>
    private async Task AddPhotoTyre2() {
        if (Tyres2.Count >= _maxFiles) {
            await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            return;
        }

        FileResult tempImage = null;

        string cameraStr = TranslationsService.Translate("kamera");
        string galleryStr = TranslationsService.Translate("gallerie");
        string selected = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, new[] { cameraStr, galleryStr });

        if (selected == cameraStr) {
            if (await Permissions.CheckStatusAsync<SaveMediaPermission>() != PermissionStatus.Granted) {
                await Permissions.RequestAsync<SaveMediaPermission>();
            }
            tempImage = await Media.CapturePhotoAsync();

            try {
                var stream = await tempImage.OpenReadAsync();
                await MediaGallery.SaveAsync(MediaFileType.Image, stream, "GALROVEX.jpg");
            } catch (Exception ex) {
                Console.WriteLine("Error: " + ex.Message);
            }
        }
        else if (selected == galleryStr) {
            tempImage = await MediaPicker.PickPhotoAsync();
        }

        if (tempImage == null) { return; }
        var photo      = await tempImage.ParseAsync();
        Category.NumberOfPhotos++;
        Tyres2.Add(photo);
    }

    /// <summary>
    /// Removes from Tyres2 and lowers the shared category counter by one.
    /// </summary>
    private void DeleteTyre2(PhotoViewModel photo) {
        Category.NumberOfPhotos--;
        Tyres2.Remove(photo);
    }
    
    /// <summary>
    /// Tyre 3 variant, limited by Tyres3.Count and appending to Tyres3.
    /// </summary>
    private async Task AddPhotoTyre3() {
        if (Tyres3.Count >= _maxFiles) {
            await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            return;
        }

        FileResult tempImage = null;

        string cameraStr = TranslationsService.Translate("kamera");
        string galleryStr = TranslationsService.Translate("gallerie");
        string selected = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, new[] { cameraStr, galleryStr });

        if (selected == cameraStr) {
            if (await Permissions.CheckStatusAsync<SaveMediaPermission>() != PermissionStatus.Granted) {
                await Permissions.RequestAsync<SaveMediaPermission>();
            }
            tempImage = await Media.CapturePhotoAsync();

            try {
                var stream = await tempImage.OpenReadAsync();
                await MediaGallery.SaveAsync(MediaFileType.Image, stream, "GALROVEX.jpg");
            } catch (Exception ex) {
                Console.WriteLine("Error: " + ex.Message);
            }
        }
        else if (selected == galleryStr) {
            tempImage = await MediaPicker.PickPhotoAsync();
        }

        if (tempImage == null) { return; }
        var photo      = await tempImage.ParseAsync();
        Category.NumberOfPhotos++;
        Tyres3.Add(photo);
    }

    /// <summary>
    /// Removes from Tyres3 and lowers the shared counter.
    /// </summary>
    private void DeleteTyre3(PhotoViewModel photo) {
        Category.NumberOfPhotos--;
        Tyres3.Remove(photo);
    }
    
    /// <summary>
    /// Tyre 4 variant, limited by Tyres4.Count and appending to Tyres4.
    /// </summary>
    private async Task AddPhotoTyre4() {
        if (Tyres4.Count >= _maxFiles) {
            await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            return;
        }

        FileResult tempImage = null;

        string cameraStr = TranslationsService.Translate("kamera");
        string galleryStr = TranslationsService.Translate("gallerie");
        string selected = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, new[] { cameraStr, galleryStr });

        if (selected == cameraStr) {
            if (await Permissions.CheckStatusAsync<SaveMediaPermission>() != PermissionStatus.Granted) {
                await Permissions.RequestAsync<SaveMediaPermission>();
            }
            tempImage = await Media.CapturePhotoAsync();

            try {
                var stream = await tempImage.OpenReadAsync();
                await MediaGallery.SaveAsync(MediaFileType.Image, stream, "GALROVEX.jpg");
            } catch (Exception ex) {
                Console.WriteLine("Error: " + ex.Message);
            }
        }
        else if (selected == galleryStr) {
            tempImage = await MediaPicker.PickPhotoAsync();
        }

        if (tempImage == null) { return; }
        var photo      = await tempImage.ParseAsync();
        Category.NumberOfPhotos++;
        Tyres4.Add(photo);
    }

    /// <summary>
    /// Removes from Tyres4 and lowers the shared counter.
    /// </summary>
    private void DeleteTyre4(PhotoViewModel photo) {
        Category.NumberOfPhotos--;
        Tyres4.Remove(photo);
    }
    
    /// <summary>
    /// Tyre 5 variant, limited by Tyres5.Count and appending to Tyres5.
    /// </summary>
    private async Task AddPhotoTyre5() {
        if (Tyres5.Count >= _maxFiles) {
            await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            return;
        }

        FileResult tempImage = null;

        string cameraStr = TranslationsService.Translate("kamera");
        string galleryStr = TranslationsService.Translate("gallerie");
        string selected = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, new[] { cameraStr, galleryStr });

        if (selected == cameraStr) {
            if (await Permissions.CheckStatusAsync<SaveMediaPermission>() != PermissionStatus.Granted) {
                await Permissions.RequestAsync<SaveMediaPermission>();
            }
            tempImage = await Media.CapturePhotoAsync();

            try {
                var stream = await tempImage.OpenReadAsync();
                await MediaGallery.SaveAsync(MediaFileType.Image, stream, "GALROVEX.jpg");
            } catch (Exception ex) {
                Console.WriteLine("Error: " + ex.Message);
            }
        }
        else if (selected == galleryStr) {
            tempImage = await MediaPicker.PickPhotoAsync();
        }

        if (tempImage == null) { return; }
        var photo      = await tempImage.ParseAsync();
        Category.NumberOfPhotos++;
        Tyres5.Add(photo);
    }

    /// <summary>
    /// Removes from Tyres5 and lowers the shared counter.
    /// </summary>
    private void DeleteTyre5(PhotoViewModel photo) {
        Category.NumberOfPhotos--;
        Tyres5.Remove(photo);
    }
    
    /// <summary>
    /// Tyre 6 variant, limited by Tyres6.Count and appending to Tyres6.
    /// </summary>
    private async Task AddPhotoTyre6() {
        if (Tyres6.Count >= _maxFiles) {
            await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            return;
        }

        FileResult tempImage = null;

        string cameraStr = TranslationsService.Translate("kamera");
        string galleryStr = TranslationsService.Translate("gallerie");
        string selected = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, new[] { cameraStr, galleryStr });

        if (selected == cameraStr) {
            if (await Permissions.CheckStatusAsync<SaveMediaPermission>() != PermissionStatus.Granted) {
                await Permissions.RequestAsync<SaveMediaPermission>();
            }
            tempImage = await Media.CapturePhotoAsync();

            try {
                var stream = await tempImage.OpenReadAsync();
                await MediaGallery.SaveAsync(MediaFileType.Image, stream, "GALROVEX.jpg");
            } catch (Exception ex) {
                Console.WriteLine("Error: " + ex.Message);
            }
        }
        else if (selected == galleryStr) {
            tempImage = await MediaPicker.PickPhotoAsync();
        }

        if (tempImage == null) { return; }
        var photo      = await tempImage.ParseAsync();
        Category.NumberOfPhotos++;
        Tyres6.Add(photo);
    }

    /// <summary>
    /// Removes from Tyres6 and lowers the shared counter.
    /// </summary>
    private void DeleteTyre6(PhotoViewModel photo) {
        Category.NumberOfPhotos--;
        Tyres6.Remove(photo);
    }
    #endregion
}
