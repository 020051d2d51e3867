/*
 * Shows a document image decoded from base64 text, with pinch zoom, panning, a double tap to reset
 * the view, and a share action. Init reads an object array holding the base64 text, the document
 * type used as the title, and the document URI. The gesture commands are created in the
 * constructor. They change Scale, TranslationX and TranslationY, which the view binds to.
 */
using System;
using System.IO;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using MR.Gestures;
using Command = Microsoft.Maui.Controls.Command;

namespace GalroVex.Mobile.App.PageModels.Documents
{
    public class ImageDocumentPageModel : BasePageModel
    {
        #region Properties

        Microsoft.Maui.Controls.ImageSource imageSource;

        public Microsoft.Maui.Controls.ImageSource ImageSource
        {
            get => imageSource;
            set
            {
                if (object.Equals(imageSource, value))
                {
                    return;
                }

                imageSource = value;
                RaisePropertyChanged();
            }
        }

        ICommand pinchingCommand;

        public ICommand PinchingCommand
        {
            get => pinchingCommand;
            set
            {
                if (object.Equals(pinchingCommand, value))
                {
                    return;
                }

                pinchingCommand = value;
                RaisePropertyChanged();
            }
        }

        ICommand panningCommand;

        public ICommand PanningCommand
        {
            get => panningCommand;
            set
            {
                if (object.Equals(panningCommand, value))
                {
                    return;
                }

                panningCommand = value;
                RaisePropertyChanged();
            }
        }

        ICommand doubleTappedCommand;

        public ICommand DoubleTappedCommand
        {
            get => doubleTappedCommand;
            set
            {
                if (object.Equals(doubleTappedCommand, value))
                {
                    return;
                }

                doubleTappedCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 1 means unzoomed; OnDoubleTapped sets it back to this value.
        /// </summary>
        double scale = 1;

        public double Scale
        {
            get => scale;
            set
            {
                if (scale == value)
                {
                    return;
                }

                scale = value;
                RaisePropertyChanged();
            }
        }

        double translationX;

        public double TranslationX
        {
            get => translationX;
            set
            {
                if (translationX == value)
                {
                    return;
                }

                translationX = value;
                RaisePropertyChanged();
            }
        }

        double translationY;

        public double TranslationY
        {
            get => translationY;
            set
            {
                if (translationY == value)
                {
                    return;
                }

                translationY = value;
                RaisePropertyChanged();
            }
        }

        ICommand shareCommand;

        public ICommand ShareCommand
        {
            get => shareCommand;
            set
            {
                if (object.Equals(shareCommand, value))
                {
                    return;
                }

                shareCommand = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Constructor & Init

        public ImageDocumentPageModel()
        {
            PinchingCommand = new Microsoft.Maui.Controls.Command<PinchEventArgs>(OnPinching);
            PanningCommand = new Microsoft.Maui.Controls.Command<PanEventArgs>(OnPanning);
            DoubleTappedCommand = new Microsoft.Maui.Controls.Command<TapEventArgs>(OnDoubleTapped);
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            var initDataArr = initData as object[];
            // Items 0 to 2 must be present and non-null, because ToString is called on each of
            // them.
            var imageBase64 = initDataArr[0].ToString();
            var documentType = initDataArr[1].ToString();
            var documentUri = initDataArr[2].ToString();

            Title = documentType;

            // The factory decodes the base64 text again each time the image requests a stream, so
            // each request gets a fresh MemoryStream.
            ImageSource = Microsoft.Maui.Controls.ImageSource.FromStream(() =>
            {
                return new MemoryStream(Convert.FromBase64String(imageBase64));
            });

            // Shares the document at its URI, not the decoded image, with the title as its label.
            ShareCommand = new Command(async () => await Constants.ShareDocument(Title, documentUri));
        }

        #endregion

        #region Gesture Recognitions

        protected void OnPinching(PinchEventArgs e)
        {
            // Pinch deltas multiply, so two pinches of 1.5 take Scale from 1 to 2.25.
            var newScale = Scale * e.DeltaScale;

            // Keeps Scale between 0.1 and 15. For example, Scale 12 with DeltaScale 1.5 gives 18,
            // which is stored as 15.
            Scale = Math.Min(15, Math.Max(0.1, newScale));
        }

        protected void OnPanning(PanEventArgs e)
        {
            // Pan deltas add up with no limit; a double tap resets them.
            TranslationX += e.DeltaDistance.X;
            TranslationY += e.DeltaDistance.Y;
        }

        protected void OnDoubleTapped(TapEventArgs e)
        {
            // Restores the starting position and zoom.
            TranslationX = 0;
            TranslationY = 0;
            Scale = 1;
        }

        #endregion
    }
}
