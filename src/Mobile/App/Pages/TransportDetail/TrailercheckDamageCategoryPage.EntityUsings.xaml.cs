using GalroVex.Mobile.App.Models.Dtos.Transports;
using GalroVex.Mobile.App.Pages.Base;
using GalroVex.Mobile.App.Pages.Transports.TransportDetail;
using GalroVex.Mobile.App.Services.Connectivity;
using GalroVex.Mobile.App.Services.Externals;
using GalroVex.Mobile.Data.Transports.Entities;
using GalroVex.Mobile.Data.Transports.Entities.From_Enum;
namespace GalroVex.Mobile.App.Pages.TransportDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TrailercheckDamageCategoryPage : TemplatedBasePage
{
}
