using Acr.UserDialogs;
using GalroVex.Enums;
using GalroVex.Mobile.App.ApplicationSettings.Models;
using GalroVex.Mobile.App.Components.TrackUtils;
using GalroVex.Mobile.App.Controls;
using GalroVex.Mobile.App.Controls.Helpers;
using GalroVex.Mobile.App.Controls.TransportGallery;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.Services.TrailerCheckService;
using GalroVex.Mobile.App.ViewModels.Transports.TransportDetail;
using GalroVex.Models;
using GalroVex.Models.Document;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using SkiaSharp;
using SkiaSharp.Views.Maui.Controls;
using GalroVex.Tools;
using GalroVex.Mobile.App.Resources;
using Microsoft.Maui.Controls.Maps;
using File = GalroVex.Models.Document.File;

namespace GalroVex.Mobile.App.Pages.TransportDetail
{
	public partial class TrailercheckDamageCategoryPage : TemplatedBasePage
	{
	}
}
