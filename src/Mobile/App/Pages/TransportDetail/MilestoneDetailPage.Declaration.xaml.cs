namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class MilestoneDetailPage : TemplatedBasePage
{
}
