/*
 * Holds the pan, pinch and rotate state for an image being cropped. MR.Gestures commands update
 * TranslationX/Y, Scale and Rotation as the user drags, zooms and turns the image. Apply hands
 * that state, the view size and the source path to IImageCropService, which writes a new file in
 * the cache directory. It then pops the page with both the original and the cropped path. While
 * the page is shown, the flyout's swipe gesture is turned off, and it is turned back on when the
 * page disappears. The help command opens CropHelpPageModel.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using MR.Gestures;

namespace GalroVex.Mobile.App.PageModels.Loads
{
    public class CropPageModel : BasePageModel
    {
        /// <summary>
        /// Injected through the constructor. Apply is its only user.
        /// </summary>
        private readonly IImageCropService _imageCropService;
        /// <summary>
        /// Output path of the latest crop, rebuilt on every Apply call.
        /// </summary>
        private string _imageSourceCrop;
        #region Properties

        /// <summary>
        /// Path of the source image, taken from Init's initData. It is also the base for the
        /// cropped file's name.
        /// </summary>
        private string _imageSource;
        public string ImageSource
        {
            get => _imageSource;
            set
            {
                if (string.Equals(_imageSource, value, StringComparison.Ordinal))
                    return;

                _imageSource = value;

                RaisePropertyChanged(nameof(ImageSource));
            }
        }

        /// <summary>
        /// Starts true, and nothing in this class changes it.
        /// </summary>
        private bool _imageIsVisible = true;
        public bool ImageIsVisible
        {
            get => _imageIsVisible;
            set
            {
                if (_imageIsVisible == value)
                    return;

                _imageIsVisible = value;

                RaisePropertyChanged(nameof(ImageIsVisible));
            }
        }

        /// <summary>
        /// AnchorX and AnchorY start at 0.5, the middle of the view on each axis, and no code in
        /// this class changes them.
        /// </summary>
        private double _anchorX = 0.5;
        public double AnchorX
        {
            get => _anchorX;
            set
            {
                if (_anchorX == value)
                    return;

                _anchorX = value;

                RaisePropertyChanged(nameof(AnchorX));
            }
        }

        private double _anchorY = 0.5;
        public double AnchorY
        {
            get => _anchorY;
            set
            {
                if (_anchorY == value)
                    return;

                _anchorY = value;

                RaisePropertyChanged(nameof(AnchorY));
            }
        }

        /// <summary>
        /// Running sum of pan deltas. Together with TranslationY it is passed to the crop service
        /// as the image offset.
        /// </summary>
        private double _translationX;
        public double TranslationX
        {
            get => _translationX;
            set
            {
                if (_translationX == value)
                    return;

                _translationX = value;

                RaisePropertyChanged(nameof(TranslationX));
            }
        }

        private double _translationY;
        public double TranslationY
        {
            get => _translationY;
            set
            {
                if (_translationY == value)
                    return;

                _translationY = value;

                RaisePropertyChanged(nameof(TranslationY));
            }
        }

        /// <summary>
        /// Starts at 1, and OnPinching keeps it between 0.1 and 5.
        /// </summary>
        private double _scale = 1;
        public double Scale
        {
            get => _scale;
            set
            {
                if (_scale == value)
                    return;

                _scale = value;

                RaisePropertyChanged(nameof(Scale));
            }
        }

        /// <summary>
        /// Running sum of rotate deltas. It is never wrapped into a fixed range.
        /// </summary>
        private double _rotation;
        public double Rotation
        {
            get => _rotation;
            set
            {
                if (_rotation == value)
                    return;

                _rotation = value;

                RaisePropertyChanged(nameof(Rotation));
            }
        }

        /// <summary>
        /// Neither ViewWidth nor ViewHeight is assigned in this class. Apply sends whatever they
        /// hold, which is 0 until something else sets them.
        /// </summary>
        private double _viewWidth;
        public double ViewWidth
        {
            get => _viewWidth;
            set
            {
                if (_viewWidth == value)
                    return;

                _viewWidth = value;

                RaisePropertyChanged(nameof(ViewWidth));
            }
        }

        private double _viewHeight;
        public double ViewHeight
        {
            get => _viewHeight;
            set
            {
                if (_viewHeight == value)
                    return;

                _viewHeight = value;

                RaisePropertyChanged(nameof(ViewHeight));
            }
        }

        private string _applyTitle;
        public string ApplyTitle
        {
            get => _applyTitle;
            set
            {
                if (string.Equals(_applyTitle, value, StringComparison.Ordinal))
                    return;

                _applyTitle = value;

                RaisePropertyChanged(nameof(ApplyTitle));
            }
        }

        private string _toolbarItemText;
        public string ToolbarItemText
        {
            get => _toolbarItemText;
            set
            {
                if (string.Equals(_toolbarItemText, value, StringComparison.Ordinal))
                    return;

                _toolbarItemText = value;

                RaisePropertyChanged(nameof(ToolbarItemText));
            }
        }

        /// <summary>
        /// The three gesture commands are created once in the constructor and bound to the view's
        /// gesture events.
        /// </summary>
        private ICommand _pinchingCommand;
        public ICommand PinchingCommand
        {
            get => _pinchingCommand;
            set
            {
                if (Equals(_pinchingCommand, value))
                    return;

                _pinchingCommand = value;

                RaisePropertyChanged(nameof(PinchingCommand));
            }
        }

        private ICommand _panningCommand;
        public ICommand PanningCommand
        {
            get => _panningCommand;
            set
            {
                if (Equals(_panningCommand, value))
                    return;

                _panningCommand = value;

                RaisePropertyChanged(nameof(PanningCommand));
            }
        }

        private ICommand _rotatingCommand;
        public ICommand RotatingCommand
        {
            get => _rotatingCommand;
            set
            {
                if (Equals(_rotatingCommand, value))
                    return;

                _rotatingCommand = value;

                RaisePropertyChanged(nameof(RotatingCommand));
            }
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            // Only applies when the app's main page is a FlyoutPage; otherwise nothing happens. It
            // restores the swipe gesture that OnViewAppeared turned off.
            if (Microsoft.Maui.Controls.Application.Current.MainPage is Microsoft.Maui.Controls.FlyoutPage mainPage)
            {
                mainPage.IsGestureEnabled = true;
            }
            base.ViewIsDisappearing(sender, e);
        }

        protected override Task OnViewAppeared()
        {
            // Turning off the flyout swipe while the page is visible keeps drags on the image from
            // also being read as a flyout swipe.
            if (Microsoft.Maui.Controls.Application.Current.MainPage is Microsoft.Maui.Controls.FlyoutPage mainPage)
            {
                mainPage.IsGestureEnabled = false;
            }
            return base.OnViewAppeared();
        }
        #endregion

        #region Services
        public CropPageModel(IImageCropService imageCropService)
        {
            PinchingCommand = new Command<PinchEventArgs>(OnPinching);
            PanningCommand = new Command<PanEventArgs>(OnPanning);
            RotatingCommand = new Command<RotateEventArgs>(OnRotating);
            _imageCropService = imageCropService;
        }

        /// <summary>
        /// Any initData that is not a string leaves ImageSource null.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            ImageSource = initData as string;
        }

        protected void OnPanning(PanEventArgs e)
        {
            // Deltas are added, not assigned. For example, TranslationX 10 plus a DeltaDistance.X
            // of 5 gives 15.
            TranslationX += e.DeltaDistance.X;
            TranslationY += e.DeltaDistance.Y;
        }

        protected void OnPinching(PinchEventArgs e)
        {
            // The zoom is multiplied by the pinch step, then clamped. For example, Scale 4 ×
            // DeltaScale 1.5 = 6 becomes 5, and 0.2 × 0.4 = 0.08 becomes 0.1.
            var newScale = Scale * e.DeltaScale;
            Scale = Math.Min(5, Math.Max(0.1, newScale));
        }

        protected void OnRotating(RotateEventArgs e)
        {
            Rotation += e.DeltaAngle;
        }

        protected override void PostInitializeTranslations()
        {
            // Fills the texts for the apply button, page title, toolbar item and crop label. The
            // base method is not called here.
            ApplyTitle = TranslationsService.Translate(TranslationKeys.Apply);
            Title = TranslationsService.Translate(TranslationKeys.Processing);
            ToolbarItemText = TranslationsService.Translate(TranslationKeys.Search);
            CropText = TranslationsService.Translate(TranslationKeys.Crop);
        }

        private string _cropText;
        public string CropText
        {
            get => _cropText;
            set
            {
                if (string.Equals(_cropText, value, StringComparison.Ordinal)) { return; }
                _cropText = value;
                RaisePropertyChanged(nameof(CropText));
            }
        }

        private Command _applyCommand;
        public Command ApplyCommand
        {
            get
            {
                // Created lazily on first read, and the same instance is returned after that.
                return _applyCommand ?? (_applyCommand = new Command(Apply));
            }
        }

        private async void Apply()
        {
            // The loading indicator is hidden in the finally block, so it closes whether the crop
            // succeeds or throws.
            UserDialogs.Instance.ShowLoading(Constants.LoadingIndicatorText);
            try
            {
                // Builds the output name from the source name plus the current Microsecond
                // (0–999). For example, "/x/photo.jpg" at microsecond 123 becomes
                // "{cache}/photo_123.jpg".
                _imageSourceCrop = $"{FileSystem.CacheDirectory}/{Path.GetFileNameWithoutExtension(ImageSource)}_{DateTime.Now.Microsecond}{Path.GetExtension(ImageSource)}";
                await _imageCropService.Crop(ViewWidth, ViewHeight, Rotation, TranslationX, TranslationY, Scale, ImageSource, _imageSourceCrop);
                // The page is popped only after the crop finishes. It returns a two-element array:
                // the original path first, then the cropped path.
                await CoreMethods.PopPageModel(new[] { ImageSource, _imageSourceCrop }, false, true);
            }
            catch (Exception ex)
            {
                // Any failure in building the path, cropping or popping is shown in an alert with
                // the full exception text, and the page stays open.
                UserDialogs.Instance.Alert("Error occured: " + ex, "Cropping", "OK");
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        private Command _showHelpCommand;
        public Command ShowHelpCommand
        {
            get
            {
                return _showHelpCommand ?? (_showHelpCommand = new Command(ShowHelp));
            }
        }

        private async void ShowHelp()
        {
            // The help popup gets null init data.
            await CoreMethods.PushPageModel<CropHelpPageModel>(null, true, true);
        }
        #endregion
    }
}
