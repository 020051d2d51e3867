/*
 * Seven reward activity kinds; Load is the zero default.
 */
namespace GalroVex.Shared.Models.Rewards;

public enum RewardActivity
{
    Load,
    Unload,
    GeoData,
    DocumentUpload,
    RewardClaim,
    Correction,
    Profile
}
