/*
 * Lists the kinds of list cells the app tells apart; ICellViewModel reports one of them through
 * its CellType property. No member has an explicit number, so each takes its position counting up
 * from zero: Navigation is 0, Header is 1 and TrainingDocumentsCellViewModel is 50. Inserting or
 * reordering members shifts the numbers of every member after them, which matters wherever the
 * value is stored or compared as an integer.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum CellType
    {
        Navigation,
        Header,
        Selectable,
        Switch,
        LoadOverview,
        ContactCellViewModel,
        LoadDetailsFooterCellViewModel,
        LoadingPointCellViewModel,
        ContactPerson,
        LanguageHeader,
        LoadsOverviewHeader,
        ExportDutiesCellViewModel,
        TrainFerryCellViewModel,
        PartnerNumber,
        NavigationEntry,
        NavigationButton,
        SectionTitle,
        LoadSearchResult,
        NavigationDateCellViewModel,
        Relation,
        EntryCellViewModel,
        RelationHeader,
        ContactResult,
        SupportCellViewModel,
        SpacingCellViewModel,
        EditorCellViewModel,
        TruckingOverview,
        TruckingContactCellViewModel,
        TruckingDetailsFooterCellViewModel,
        TruckingLoadingPointCellViewModel,
        TruckingTerminalCellViewModel,
        ImportantInfoCellViewModel,
        TruckingImportantInfoButtonCellViewModel,
        LoadImportantInfoButtonCellViewModel,
        TruckingDepootCellViewModel,
        TruckingDocumentUploadCellViewModel,
        FleetDamageCellViewModel,
        FleetDamageTiresCellViewModel,
        FleetDamageStrapsCellViewModel,
        FleetTrailerCheckCellViewModel,
        GpmDocsNavigationCellViewModel,
        GpmDocumentCellViewModel,
        NationalityHeaderCellViewModel,
        LoadContactCellViewModel,
        ZalviviaPointsHistoryCellViewModel,
        PoisCellViewModel,
        PoisCategoryCellViewModel,
        FleetTruckingOrdersListCellViewModel,
        NavigationFleetDocumentCellViewModel,
        DestinationAddressesCellViewModel,
        TrainingDocumentsCellViewModel
    }
}
