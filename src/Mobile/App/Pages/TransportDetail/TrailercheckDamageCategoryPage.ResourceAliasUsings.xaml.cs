using GalroVex.Mobile.App.Contracts;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.DataManager.Services;
using MauiAppResources = GalroVex.Mobile.App.Resources;
using CheckinRes = GalroVex.Mobile.App.Resources.Localization.Checkinspection;
using Microsoft.Maui.Graphics.Platform;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class TrailercheckDamageCategoryPage : TemplatedBasePage
{
}
