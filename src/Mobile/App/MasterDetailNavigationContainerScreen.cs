/*
 * Ten navigation container screens, numbered explicitly from 0 to 9, so reordering the members
 * keeps their values.
 */
namespace GalroVex.Mobile.App
{
    public enum MasterDetailNavigationContainerScreen
    {
        Dashboard = 0,
        Transports = 1,
        TrailerCheck = 2,
        ContactPerson = 3,
        Pois = 4,
        Settings = 5,
        Support = 6,
        TruckerBonusShop = 7,
        VideoTutorials = 8,
        TrainingDocuments = 9
    }
}
