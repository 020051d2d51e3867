using CommunityToolkit.Maui.Layouts;
using GalroVex.Mobile.App.Enums;
using GalroVex.Mobile.App.Model.Users;
using GalroVex.Mobile.App.Pages.MapPage;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.Services.Views;
using GalroVex.Mobile.App.Validation;
using GalroVex.Mobile.App.ViewModels;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class TrailercheckDamageCategoryPage : TemplatedBasePage
{

}
