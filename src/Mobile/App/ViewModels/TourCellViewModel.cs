namespace GalroVex.Mobile.App.ViewModels;

/// <summary>
/// Tour cell view model.
/// </summary>
public class TourCellViewModel
{
    /// <summary>
    /// Gets or sets the photo.
    /// </summary>
    /// <value>The photo.</value>
    public string Photo { get; set; }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    /// <value>The title.</value>
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    public string Description { get; set; }

    /// <summary>
    /// Gets or sets the title translation key.
    /// </summary>
    /// <value>The title translation key.</value>
    public string TitleTranslationKey { get; set; }
}
