using System.Windows;
using GalroVex.Mobile.App.Navigation;
using FreshMvvm;
using GalroVex.Mobile.App.PageModels;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Shared.Constants;
using GalroVex.Shared.Extensions;
using GalroVex.Shared.Models.TransportPlan;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Pages.TransportDetail
{
	public partial class MilestoneDetailPage : TemplatedBasePage
	{
	}
}
