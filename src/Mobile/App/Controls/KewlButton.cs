/*
 * Builds a composite button out of MAUI views: an outer KewlBorder wraps a ContentView, which
 * holds a horizontal row of a left image, a label and a right image. The button's bindable
 * properties hold all of its state. The constructor binds the inner views to those properties by
 * name, and each child's BindingContext is the button itself. Some properties also have change
 * callbacks that push values directly into the views: FontSize resizes both icons, Icon and
 * IconRight show and load images, and IsEnabled swaps the inner background color. These callbacks
 * run only when a value differs from the current one, so default values never trigger them.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Controls
{
    /// <summary>
    /// Declares its own BackgroundColor, HeightRequest and IsEnabled, which hide the VisualElement
    /// members of the same names; its whole look is the Content assigned at the end of the
    /// constructor.
    /// </summary>
    public class KewlButton : ContentView
    {
        #region VARIABLES

        /// <summary>
        /// Inner view that shows either the normal or the disabled background, with its margin
        /// taken from BorderSize.
        /// </summary>
        readonly ContentView _background;
        readonly Label _label;
        /// <summary>
        /// Left icon; it stays hidden until Icon receives a non-blank value.
        /// </summary>
        readonly Image _image;
        /// <summary>
        /// Right icon; it stays hidden until IconRight receives a non-blank value.
        /// </summary>
        readonly Image _image2;
        /// <summary>
        /// Row holding the left icon, the label and the right icon, in that order.
        /// </summary>
        readonly StackLayout _content;
        /// <summary>
        /// A null default leaves the bound label at its own default font family.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(KewlButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(KewlButton), FontAttributes.None, BindingMode.TwoWay);

        public string FontFamily
        {
            get
            {
                return (string)GetValue(FontFamilyProperty);
            }
            set
            {
                // An unchanged value returns early, so neither SetValue nor the explicit
                // OnPropertyChanged runs; every setter below follows the same pattern.
                if (FontFamily == value) return;
                SetValue(FontFamilyProperty, value);
                OnPropertyChanged(nameof(FontFamily));
            }
        }

        public FontAttributes FontAttributes
        {
            get
            {
                return (FontAttributes)GetValue(FontAttributesProperty);
            }
            set
            {
                if (FontAttributes == value) return;
                SetValue(FontAttributesProperty, value);
                OnPropertyChanged(nameof(FontAttributes));
            }
        }

        /// <summary>
        /// Bound by name to the inner view's background in the constructor, and reapplied by
        /// EnabledDisabled when IsEnabled turns true.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(KewlButton), Colors.Transparent, BindingMode.TwoWay);
        public Color BackgroundColor
        {
            get
            {
                return (Color)GetValue(BackgroundColorProperty);
            }
            set
            {
                if (Equals(BackgroundColor, value)) return;
                SetValue(BackgroundColorProperty, value);
                OnPropertyChanged(nameof(BackgroundColor));
            }
        }

        public static readonly BindableProperty HighlightBackgroundColorProperty = BindableProperty.Create(nameof(HighlightBackgroundColor), typeof(Color), typeof(KewlButton), Colors.Transparent, BindingMode.TwoWay);
        public Color HighlightBackgroundColor
        {
            get
            {
                return (Color)GetValue(HighlightBackgroundColorProperty);
            }
            set
            {
                if (Equals(HighlightBackgroundColor, value)) return;
                SetValue(HighlightBackgroundColorProperty, value);
                OnPropertyChanged(nameof(HighlightBackgroundColor));
            }
        }

        /// <summary>
        /// Read only by EnabledDisabled, so it reaches the inner view only when IsEnabled changes
        /// to false.
        /// </summary>
        public static readonly BindableProperty DisabledBackgroundColorProperty = BindableProperty.Create(nameof(DisabledBackgroundColor), typeof(Color), typeof(KewlButton), Colors.Transparent, BindingMode.TwoWay);
        public Color DisabledBackgroundColor
        {
            get
            {
                return (Color)GetValue(DisabledBackgroundColorProperty);
            }
            set
            {
                if (Equals(DisabledBackgroundColor, value)) return;
                SetValue(DisabledBackgroundColorProperty, value);
                OnPropertyChanged(nameof(DisabledBackgroundColor));
            }
        }

        /// <summary>
        /// Feeds two bindings: the label's text color and the outer border's background color.
        /// </summary>
        public static readonly BindableProperty ForegroundColorProperty = BindableProperty.Create(nameof(ForegroundColor), typeof(Color), typeof(KewlButton), Colors.White, BindingMode.TwoWay, null, ColorChanged);

        static void ColorChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var tempTopWaitingCardPanel = (KewlButton)bindable;
            tempTopWaitingCardPanel.ColorChange((Color)newvalue);
        }

        void ColorChange(Color newvalue)
        {
        }

        public Color ForegroundColor
        {
            get
            {
                return (Color)GetValue(ForegroundColorProperty);
            }
            set
            {
                if (Equals(ForegroundColor, value)) return;
                SetValue(ForegroundColorProperty, value);
                OnPropertyChanged(nameof(ForegroundColor));
            }
        }

        /// <summary>
        /// Default 40; the constructor binds it to the outer border's HeightRequest.
        /// </summary>
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(KewlButton), 40d, BindingMode.TwoWay);
        public double HeightRequest
        {
            get
            {
                return (double)GetValue(HeightRequestProperty);
            }
            set
            {
                if (HeightRequest == value) return;
                SetValue(HeightRequestProperty, value);
                OnPropertyChanged(nameof(HeightRequest));
            }
        }

        /// <summary>
        /// Sizes the label text through a binding, and the icons through the callback below.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(KewlButton), 14d, BindingMode.TwoWay, null, FontSizeChanged);

        static void FontSizeChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var tempEntryIcon = (KewlButton)bindable;

            // The new value arrives as object and is turned into text and parsed back; if parsing
            // fails, the icons keep their current size.
            if (double.TryParse(newvalue.ToString(), out var result))
            {
                tempEntryIcon.FontSizeChange(result);
            }
        }

        /// <summary>
        /// Icons are square at twice the font size, so FontSize 16 makes them 32 by 32. The default
        /// 14 never reaches this method, so the icons start at the constructor's 14 by 14.
        /// </summary>
        void FontSizeChange(double result)
        {
            _image.HeightRequest = result * 2;
            _image.WidthRequest = result * 2;
            _image2.HeightRequest = result * 2;
            _image2.WidthRequest = result * 2;
        }

        public double FontSize
        {
            get
            {
                return (double)GetValue(FontSizeProperty);
            }
            set
            {
                if (FontSize == value) return;
                SetValue(FontSizeProperty, value);
                OnPropertyChanged(nameof(FontSize));
            }
        }

        /// <summary>
        /// Bound to the label's Text in the constructor.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(KewlButton), string.Empty, BindingMode.TwoWay);
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                if (Text == value) return;
                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// Source string for the left image; the change callback below is what makes the image
        /// appear.
        /// </summary>
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(KewlButton), string.Empty, BindingMode.TwoWay, null, IconChanged);
        public string Icon
        {
            get
            {
                return (string)GetValue(IconProperty);
            }
            set
            {
                if (Icon == value) return;
                SetValue(IconProperty, value);
                OnPropertyChanged(nameof(Icon));
            }
        }

        static void IconChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var tempEntryIcon = (KewlButton)bindable;

            // Null, empty and whitespace values are ignored, so clearing Icon leaves the left
            // image visible with its previous source.
            if (!string.IsNullOrWhiteSpace(newvalue?.ToString()))
            {
                tempEntryIcon.IconChange(newvalue.ToString());
            }
        }

        /// <summary>
        /// A string assigned to Image.Source goes through ImageSource's implicit conversion from
        /// string.
        /// </summary>
        void IconChange(string icon)
        {
            _image.IsVisible = true;
            _image.Source = icon;
        }

        public static readonly BindableProperty IconRightProperty = BindableProperty.Create(nameof(IconRight), typeof(string), typeof(KewlButton), string.Empty, BindingMode.TwoWay, null, IconRightChanged);
        public string IconRight
        {
            get
            {
                return (string)GetValue(IconRightProperty);
            }
            set
            {
                if (IconRight == value) return;
                SetValue(IconRightProperty, value);
                OnPropertyChanged(nameof(IconRight));
            }
        }

        static void IconRightChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var tempEntryIcon = (KewlButton)bindable;

            // Same rule as for Icon: blank values are ignored and the right image keeps its
            // current state.
            if (!string.IsNullOrWhiteSpace(newvalue?.ToString()))
            {
                tempEntryIcon.IconRightChange(newvalue.ToString());
            }
        }

        void IconRightChange(string icon)
        {
            _image2.IsVisible = true;
            _image2.Source = icon;
        }

        /// <summary>
        /// Default Thickness(-1) is -1 on all four sides. The constructor binds the value both to
        /// the outer border's Padding and to the inner view's Margin, so one setting changes both.
        /// </summary>
        public static readonly BindableProperty BorderSizeProperty = BindableProperty.Create(nameof(BorderSize), typeof(Thickness), typeof(KewlButton), new Thickness(-1), BindingMode.TwoWay);
        public Thickness BorderSize
        {
            get
            {
                return (Thickness)GetValue(BorderSizeProperty);
            }
            set
            {
                if (BorderSize == value) return;
                SetValue(BorderSizeProperty, value);
                OnPropertyChanged(nameof(BorderSize));
            }
        }

        public static BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(KewlButton), true, BindingMode.TwoWay, null, IsEnabledChanged);

        static void IsEnabledChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var tempEntryIcon = (KewlButton)bindable;
            tempEntryIcon.EnabledDisabled((bool)newvalue);
        }

        /// <summary>
        /// Uses the colors that are current when IsEnabled changes. For example, setting IsEnabled
        /// to false paints the inner view DisabledBackgroundColor, and setting it back to true
        /// restores BackgroundColor. The default true never runs this method.
        /// </summary>
        void EnabledDisabled(bool isEnabled)
        {
            _background.BackgroundColor = isEnabled ? BackgroundColor : DisabledBackgroundColor;
        }

        public bool IsEnabled
        {
            get
            {
                return (bool)GetValue(IsEnabledProperty);
            }
            set
            {
                if (IsEnabled == value) return;
                SetValue(IsEnabledProperty, value);
                OnPropertyChanged(nameof(IsEnabled));
            }
        }
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(KewlButton), null, BindingMode.TwoWay);
        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                if (Equals(Command, value)) return;
                SetValue(CommandProperty, value);
                OnPropertyChanged(nameof(Command));
            }
        }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Builds the tree from the inside out, so each container receives finished children: label
        /// and icons, then the row, then the inner view, then the outer border that becomes
        /// Content.
        /// </summary>
        public KewlButton()
        {
            // BindingContext is set explicitly to the button, so the string paths resolve against
            // the button's properties rather than following a context inherited from the page.
            _label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                BindingContext = this
            };
            // The paths are plain strings, so renaming a property without updating its path here
            // breaks that binding with no compile error.
            _label.SetBinding(Label.TextColorProperty, "ForegroundColor");
            _label.SetBinding(Label.TextProperty, "Text");
            _label.SetBinding(Label.FontSizeProperty, "FontSize");
            _label.SetBinding(Label.FontAttributesProperty, "FontAttributes");
            _label.SetBinding(Label.FontFamilyProperty, "FontFamily");

            // Starts hidden at 14 by 14; IconChange shows it and FontSizeChange resizes it.
            _image = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                IsVisible = false,
                HeightRequest = 14,
                WidthRequest = 14
            };

            _image2 = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                IsVisible = false,
                HeightRequest = 14,
                WidthRequest = 14
            };
            // Thickness(20, 5) gives 20 left and right and 5 top and bottom; Spacing puts 5
            // between the three children.
            _content = new StackLayout
            {
                Margin = new Thickness(20, 5),
                Spacing = 5,
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    _image,
                    _label,
                    _image2
                }
            };
            _background = new ContentView
            {
                BindingContext = this,
                Content = _content
            };
            _background.SetBinding(VisualElement.BackgroundColorProperty, "BackgroundColor");
            // BorderSize becomes the inner view's margin, and the outer border uses the same value
            // as padding.
            _background.SetBinding(MarginProperty, "BorderSize");

            var tempBorder = new KewlBorder
            {
                VerticalOptions = LayoutOptions.Center,
                BindingContext = this,
                Content = _background
            };
            // The border's background follows ForegroundColor, so the text and the area around the
            // inner view share one color.
            tempBorder.SetBinding(Border.PaddingProperty, "BorderSize");
            tempBorder.SetBinding(VisualElement.BackgroundColorProperty, "ForegroundColor");
            // The button's HeightRequest sets the height of the outer border, not of the inner
            // row.
            tempBorder.SetBinding(VisualElement.HeightRequestProperty, "HeightRequest");

            Content = tempBorder;
        }

        #endregion
    }
}
