namespace GalroVex.Mobile.App.PageModels.Gpm;

/// <summary>
/// Init data for GpmDocumentsInfoPopUpPageModel: the popup texts plus the names of the accepted
/// document types.
/// </summary>
public class GpmDocumentsConfigurePopup : ConfigurePopup
{
    public string Passport { get; set; }
    public string IdentityCard { get; set; }
    public string DrivingLicense { get; set; }
    public string SamsungDidKarte { get; set; }
}
