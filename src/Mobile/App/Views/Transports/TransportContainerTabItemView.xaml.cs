/*
 * Defines a tab item view for Sharpnado tabs, built on UnderlinedTabItemBase, that adds bindable
 * icon settings: an image or geometry icon, size, fill, stroke thickness, layout option, spacing
 * and selected and unselected colors. Each CLR property reads and writes its static
 * BindableProperty, and its setter returns early when the new value equals the current one. The
 * constructor builds the XAML tree, and the four Impl overrides hand its named elements to the
 * base class.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Sharpnado.Tabs;

namespace GalroVex.Mobile.App.Views.Transports;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TransportContainerTabItemView : UnderlinedTabItemBase
{
    /// <summary>
    /// IconImageSource, GeometryIcon and both icon colors have no default value, so they stay null
    /// until something assigns them.
    /// </summary>
    public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(MaterialUnderlinedTabItem));
    public static readonly BindableProperty GeometryIconProperty = BindableProperty.Create(nameof(GeometryIcon), typeof(Geometry), typeof(MaterialUnderlinedTabItem));
    /// <summary>
    /// Defaults when nothing is set: IconSize 30.0, Fill true, StrokeThickness 0.1, IconOptions
    /// TextOnly and IconTextSpacing 2.0.
    /// </summary>
    public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(nameof(IconSize), typeof(double), typeof(MaterialUnderlinedTabItem), 30.0);
    public static readonly BindableProperty FillProperty = BindableProperty.Create(nameof(Fill), typeof(bool), typeof(MaterialUnderlinedTabItem), true);
    public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(MaterialUnderlinedTabItem), 0.1);
    public static readonly BindableProperty IconOptionsProperty = BindableProperty.Create(nameof(IconOptions), typeof(IconOptions), typeof(MaterialUnderlinedTabItem), IconOptions.TextOnly);
    public static readonly BindableProperty IconTextSpacingProperty = BindableProperty.Create(nameof(IconTextSpacing), typeof(double), typeof(MaterialUnderlinedTabItem), 2.0);
    public static readonly BindableProperty UnselectedIconColorProperty = BindableProperty.Create(nameof(UnselectedIconColor), typeof(Color), typeof(MaterialUnderlinedTabItem));
    public static readonly BindableProperty SelectedIconColorProperty = BindableProperty.Create(nameof(SelectedIconColor), typeof(Color), typeof(MaterialUnderlinedTabItem));

    //
    // Icon block
    //
    [TypeConverter(typeof(ImageSourceConverter))]
    public ImageSource IconImageSource
    {
        get { return (ImageSource)GetValue(IconImageSourceProperty); }
        set
        {
            // Object.Equals also handles null on either side, so assigning null twice takes the
            // early return. Bindings and styles call SetValue directly, so this check only covers
            // assignments made through the property in code.
            if (System.Object.Equals(IconImageSource, value))
            {
                return;
            }

            SetValue(IconImageSourceProperty, value);
            // With no argument, CallerMemberName fills in "IconImageSource" as the property name.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// PathGeometryConverter lets XAML give the icon as a path markup string, which is turned into
    /// a Geometry.
    /// </summary>
    [TypeConverter(typeof(PathGeometryConverter))]
    public Geometry GeometryIcon
    {
        get { return (Geometry)GetValue(GeometryIconProperty); }
        set
        {
            if (System.Object.Equals(GeometryIcon, value))
            {
                return;
            }

            SetValue(GeometryIconProperty, value);
            OnPropertyChanged();
        }
    }

    public double IconSize
    {
        get
        {
            return (double)GetValue(IconSizeProperty);
        }

        set
        {
            // The comparison is exact: setting 30.0 when the size is already 30.0 returns early,
            // while 30.0000001 goes on to SetValue.
            if (IconSize == value)
            {
                return;
            }

            SetValue(IconSizeProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// IconOptions is compared with ==, so assigning the value it already holds changes nothing and
    /// raises no notification.
    /// </summary>
    public IconOptions IconOptions
    {
        get
        {
            return (IconOptions)GetValue(IconOptionsProperty);
        }

        set
        {
            if (IconOptions == value)
            {
                return;
            }

            SetValue(IconOptionsProperty, value);
            OnPropertyChanged();
        }
    }

    public bool Fill
    {
        get
        {
            return (bool)GetValue(FillProperty);
        }

        set
        {
            if (Fill == value)
            {
                return;
            }

            SetValue(FillProperty, value);
            OnPropertyChanged();
        }
    }

    public double StrokeThickness
    {
        get
        {
            return (double)GetValue(StrokeThicknessProperty);
        }

        set
        {
            if (StrokeThickness == value)
            {
                return;
            }

            SetValue(StrokeThicknessProperty, value);
            OnPropertyChanged();
        }
    }

    public double IconTextSpacing
    {
        get
        {
            return (double)GetValue(IconTextSpacingProperty);
        }

        set
        {
            if (IconTextSpacing == value)
            {
                return;
            }

            SetValue(IconTextSpacingProperty, value);
            OnPropertyChanged();
        }
    }

    public Color UnselectedIconColor
    {
        get
        {
            return (Color)GetValue(UnselectedIconColorProperty);
        }

        set
        {
            // Colors are compared with Object.Equals, so a null color and a second null color
            // count as equal.
            if (System.Object.Equals(UnselectedIconColor, value))
            {
                return;
            }

            SetValue(UnselectedIconColorProperty, value);
            OnPropertyChanged();
        }
    }

    public Color SelectedIconColor
    {
        get
        {
            return (Color)GetValue(SelectedIconColorProperty);
        }

        set
        {
            if (System.Object.Equals(SelectedIconColor, value))
            {
                return;
            }

            SetValue(SelectedIconColorProperty, value);
            OnPropertyChanged();
        }
    }

    public TransportContainerTabItemView()
    {
        // InitializeComponent creates the named elements Grid, Underline, InnerLabel and
        // MainLayout. Until it has run, the Impl overrides below return null.
        InitializeComponent();
    }

    /// <summary>
    /// These overrides are how the base class reaches this view's grid, underline box, label and
    /// content, so the XAML must keep those element names.
    /// </summary>
    protected override Grid GridImpl => Grid;
    protected override BoxView UnderlineImpl => Underline;
    protected override Label InnerLabelImpl => InnerLabel;
    protected override View ContentImpl => MainLayout;

    /// <summary>
    /// The override only forwards to the base. The CallerMemberName default lets each setter's bare
    /// call report that setter's property name.
    /// </summary>
    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
    }
}
