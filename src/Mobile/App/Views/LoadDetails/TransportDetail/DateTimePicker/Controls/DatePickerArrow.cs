/*
 * Holds the shared state for the date picker header's month arrows: whether the left and right
 * arrows are visible, and which transport-detail endpoint the picker serves. Each setter raises a
 * change notification only when the value actually differs, so bound views refresh without
 * repeated events. DatePickerHeader looks up an instance under the application resource key
 * "DatePickerArrow" and updates its flags after each arrow tap.
 */
namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail.DateTimePicker.Controls
{
    public class DatePickerArrow : ViewModels.BaseViewModel
    {    
        private bool isVisibleLeftArrow;
        public bool IsVisibleLeftArrow { get => isVisibleLeftArrow;
            set
            {
                if(isVisibleLeftArrow != value)
                {
                    isVisibleLeftArrow = value;
                    OnPropertyChanged(nameof(IsVisibleLeftArrow));
                }            
            }   
        }

        private bool isVisibleRightArrow;
        public bool IsVisibleRightArrow { get => isVisibleRightArrow;
            set
            {
                if (isVisibleRightArrow != value)
                {
                    isVisibleRightArrow = value;
                    OnPropertyChanged(nameof(IsVisibleRightArrow));
                }
            }
        }

        /// <summary>
        /// The header uses this value to choose which visibility rule applies when an arrow is
        /// tapped.
        /// </summary>
        private Helpers.TransportDetailEndpoint transportDetailEndpoint;
        public Helpers.TransportDetailEndpoint TransportDetailEndpoint
        {
            get => transportDetailEndpoint;
            set
            {
                if(transportDetailEndpoint != value)
                {
                    transportDetailEndpoint = value;
                    OnPropertyChanged(nameof(TransportDetailEndpoint));
                }
            }
        }
    }
}
