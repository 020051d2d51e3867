namespace GalroVex.Mobile.App.Views.Transports;

/// <summary>
/// One milestone row of the transport timeline; bound to a MilestoneDetail, its commands come from
/// the TransportDetailViewModel above it.
/// </summary>
public partial class MilestoneDetailView : ContentView
{
    public static readonly BindableProperty IsVisibleEditMilestoneImagesProperty = BindableProperty.Create(
        nameof(IsVisibleEditMilestoneImages), typeof(bool), typeof(MilestoneDetailView), false);

    public bool IsVisibleEditMilestoneImages
    {
        get => (bool)GetValue(IsVisibleEditMilestoneImagesProperty);
        set => SetValue(IsVisibleEditMilestoneImagesProperty, value);
    }

    public MilestoneDetailView()
    {
        InitializeComponent();
    }
}
