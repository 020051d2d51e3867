/*
 * XAML-loaded page that adds the inherited feedback button to its contentGrid.
 */
namespace GalroVex.Mobile.App.Pages.Videos;

public partial class VideoTutorialsContainerPage : TemplatedBasePage
{
    public VideoTutorialsContainerPage()
    {
        InitializeComponent();
        GetAppSurvey(contentGrid);
    }
}
