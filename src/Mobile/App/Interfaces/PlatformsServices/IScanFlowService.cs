/*
 * Scan flow wrapper: SetLicenseKey sets the key, ScanDocument takes an optional source image path,
 * and ProcessImage requires one.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface IScanFlowService
{
    public void SetLicenseKey(string licenseKey);
    public Task<string> ScanDocument(string? sourceImagePath= null);
    Task<string> ProcessImage(string sourceImagePath);
}
