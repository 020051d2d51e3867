/*
 * Map pin that adds ID, Title and Image string properties to the MAUI Pin. Each setter compares
 * the new value ordinally and returns early when it is equal, including null over null, so a
 * property change is raised only on a real change.
 */
using Microsoft.Maui.Controls.Maps;

namespace GalroVex.Mobile.App.Models
{
    public class CustomPin : Pin
    {
        private string _id;
        private string _title;
        private string _image;

        public string ID
        {
            get => _id;
            set
            {
                // Ordinal means case counts: changing "a" to "A" still raises a notification.
                if (string.Equals(_id, value, StringComparison.Ordinal))
                {
                    return;
                }
                _id = value;
                OnPropertyChanged(nameof(ID));
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }
        public string Image
        {
            get => _image;
            set
            {
                if (string.Equals(_image, value, StringComparison.Ordinal))
                {
                    return;
                }
                _image = value;
                OnPropertyChanged(nameof(Image));
            }
        }
    }
}
