/*
 * Chooses the cell view for each list item by the item's CellType, so one list can mix headers,
 * navigation rows, entries, documents and other cell kinds. The constructor builds one
 * DataTemplate per cell view up front. OnSelectTemplate hands back the cached template that
 * matches the item, so every item of one kind shares the same template instance. Items that are
 * not ICellViewModel, that yield no CellType, or whose CellType has no case end in an exception
 * rather than a fallback template.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Views.Cells;

namespace GalroVex.Mobile.App.Helpers;

/// <summary>
/// MAUI calls OnSelectTemplate whenever a list that uses this selector as its item template needs a
/// view for an item.
/// </summary>
public class ListDataTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// Templates are held in readonly fields so each call returns an existing instance instead of
    /// building a new DataTemplate for every item.
    /// </summary>
    readonly DataTemplate _headerCellView;
    readonly DataTemplate _languageHeaderCellView;
    readonly DataTemplate _navigationCellView;
    readonly DataTemplate _navigationGpmDocsCellView;
    readonly DataTemplate _selectableCellView;
    readonly DataTemplate _contactPersonCellView;
    readonly DataTemplate _partnerNumberCellView;
    readonly DataTemplate _navigationEntryCellView;
    readonly DataTemplate _sectionTitleCellView;
    readonly DataTemplate _relationCellView;
    readonly DataTemplate _navigationDateCellView;
    readonly DataTemplate _entryCellView;
    readonly DataTemplate _relationHeaderCellView;
    readonly DataTemplate _supportCellView;
    readonly DataTemplate _spacingCellView;
    readonly DataTemplate _navigationButtonCellView;
    readonly DataTemplate _gpmDocumentsCellView;
    readonly DataTemplate _nationalityHeaderCellView;
    readonly DataTemplate _poisCellView;
    readonly DataTemplate _poisCategoryCellView;
    readonly DataTemplate _navigationFleetDocumentCellView;
    readonly DataTemplate _trainingDocumentsCellView;

    /// <summary>
    /// Each template wraps a cell view type, so MAUI can create a fresh view from that type
    /// whenever it needs one while the template object itself stays shared.
    /// </summary>
    public ListDataTemplateSelector()
    {
        _headerCellView = new DataTemplate(typeof(HeaderCellView));
        _languageHeaderCellView = new DataTemplate(typeof(LanguageHeaderCellView));
        _navigationCellView = new DataTemplate(typeof(NavigationCellView));
        _navigationGpmDocsCellView = new DataTemplate(typeof(NavigationGpmDocsCellView));
        _selectableCellView = new DataTemplate(typeof(SelectableCellView));
        _contactPersonCellView = new DataTemplate(typeof(ContactPersonCellView));
        _navigationButtonCellView = new DataTemplate(typeof(NavigationButtonCellView));
        _partnerNumberCellView = new DataTemplate(typeof(PartnerNumberCellView));
        _navigationEntryCellView = new DataTemplate(typeof(NavigationEntryCellView));
        _sectionTitleCellView = new DataTemplate(typeof(SectionTitleCellView));
        _relationCellView = new DataTemplate(typeof(RelationCellView));
        _navigationDateCellView = new DataTemplate(typeof(NavigationDateCellView));
        _entryCellView = new DataTemplate(typeof(EntryCellView));
        _relationHeaderCellView = new DataTemplate(typeof(RelationHeaderCellView));
        _supportCellView = new DataTemplate(typeof(SupportCellView));
        _spacingCellView = new DataTemplate(typeof(SpacingCellView));
        _gpmDocumentsCellView = new DataTemplate(typeof(GpmDocumentsCellView));
        _nationalityHeaderCellView = new DataTemplate(typeof(NationalityHeaderCellView));
        _poisCellView = new DataTemplate(typeof(PoisCellView));
        _poisCategoryCellView = new DataTemplate(typeof(PoisCategoryCellView));
        _navigationFleetDocumentCellView = new DataTemplate(typeof(NavigationFleetDocumentCellView));
        // This cell view type comes from the ViewModels.Cells namespace and is written out in full
        // because that namespace is not imported above.
        _trainingDocumentsCellView = new DataTemplate(typeof(GalroVex.Mobile.App.ViewModels.Cells.TrainingDocumentsCellView));
    }

    /// <summary>
    /// Reads the item's CellType and returns the template cached for it; for example, an item whose
    /// CellType is CellType.Relation gets _relationCellView, while CellType.RelationHeader gets
    /// _relationHeaderCellView.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // The as-cast gives null for a null item or for one that is not ICellViewModel, and the
        // is-pattern fails on null, so both cases skip the switch and reach the throw.
        if ((item as ICellViewModel)?.CellType is CellType cellType)
        {
            // Each listed CellType maps to exactly one template, and a CellType value with no case
            // here falls out of the switch; a new cell kind needs a field, a constructor line and
            // a case.
            switch (cellType)
            {
            case CellType.Header:
                return _headerCellView;
            case CellType.LanguageHeader:
                return _languageHeaderCellView;
            case CellType.Navigation:
                return _navigationCellView;
            case CellType.GpmDocsNavigationCellViewModel:
                return _navigationGpmDocsCellView;
            case CellType.Selectable:
                return _selectableCellView;
            case CellType.ContactPerson:
                return _contactPersonCellView;
            case CellType.PartnerNumber:
                return _partnerNumberCellView;
            case CellType.NavigationEntry:
                return _navigationEntryCellView;
            case CellType.SectionTitle:
                return _sectionTitleCellView;
            case CellType.Relation:
                return _relationCellView;
            case CellType.NavigationDateCellViewModel:
                return _navigationDateCellView;
            case CellType.EntryCellViewModel:
                return _entryCellView;
            case CellType.RelationHeader:
                return _relationHeaderCellView;
            case CellType.SupportCellViewModel:
                return _supportCellView;
            case CellType.SpacingCellViewModel:
                return _spacingCellView;
            case CellType.NavigationButton:
                return _navigationButtonCellView;
            case CellType.GpmDocumentCellViewModel:
                return _gpmDocumentsCellView;
            case CellType.NationalityHeaderCellViewModel:
                return _nationalityHeaderCellView;
            case CellType.PoisCellViewModel:
                return _poisCellView;
            case CellType.PoisCategoryCellViewModel:
                return _poisCategoryCellView;
            case CellType.NavigationFleetDocumentCellViewModel:
                return _navigationFleetDocumentCellView;
            case CellType.TrainingDocumentsCellViewModel:
                return _trainingDocumentsCellView;
            }
        }
        // Reached for every unmapped or untyped item, so a missing mapping fails while the list
        // renders instead of showing a blank cell.
        throw new Exception($"Look in {nameof(ListDataTemplateSelector)}");
    }
}
