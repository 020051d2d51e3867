/*
 * Ten trailer check categories, numbered from Tyres at 0 to VentilationSystem at 9.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum TrailerCheckCategoryType
    {
        Tyres,
        Tarpaulin,
        Construction,
        Doors,
        SideUnderrideGuard,
        RearUnderrideGuard,
        SupportLegs,
        ElectricsLightingSystem,
        Brakes,
        VentilationSystem
    }
}
