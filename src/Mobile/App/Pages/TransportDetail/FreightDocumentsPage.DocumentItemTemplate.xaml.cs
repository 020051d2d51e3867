/*
 * Builds in code the item template for a list of photo documents: each item stacks an image bound
 * to Path over a label bound to Name, with a tap recognizer. Two handlers forward an item to the
 * view model, removing it from PhotoDocuments or passing it to CameraDocument.
 */
using CommunityToolkit.Mvvm.Input;
using GalroVex.Mobile.App.Infrastructure.Templated;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Mobile.App.ViewModels.Transports.TransportDetail;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Newtonsoft.Json;
using NodaTime;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Acr.UserDialogs;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FreightDocumentsPage : TemplatedBasePage
{
    private CompositeDisposable _disposable;

    /// <summary>
    /// Each read of this property returns a new template whose factory runs once per displayed
    /// item.
    /// </summary>
    public DataTemplate DocumentItemTemplate => new DataTemplate(() =>
    {
        var image = new Image();
        image.SetBinding(Image.SourceProperty, nameof(PhotoViewModel.Path));

        var name = new Label();
        name.SetBinding(Label.TextProperty, nameof(PhotoViewModel.Name));

        var tap = new TapGestureRecognizer();
        // Binding to "." passes the item itself as the tap parameter.
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

        var layout = new VerticalStackLayout { Children = { image, name } };
        layout.GestureRecognizers.Add(tap);
        return layout;
    });

    private async void RemoveDoc(object obj) => this.ViewModel.PhotoDocuments.Remove(obj as PhotoViewModel);
    private async void OnDocumentClicked(object obj) => this.ViewModel.CameraDocument.Execute(obj as PhotoViewModel);
}
