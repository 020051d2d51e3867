/*
 * Sort keys for search results; underscore names pair a main station with a field, e.g.
 * MainLoadingStation_ZipCode.
 */
namespace GalroVex.Shared.Models.Search;

public enum SearchSort
{
    LoadDate,
    MainLoadingStation_CountryCode,
    MainLoadingStation_ZipCode,
    MainLoadingStation_City,
    MainUnloadingStation_CountryCode,
    MainUnloadingStation_ZipCode,
    MainUnloadingStation_City,
    ChargeType,
    VehicleType,
    VehicleBody
}
