/*
 * Holds the bindable state of one trailer check category: its name, a photo count, a category
 * type, a general photo list and six separate tyre photo lists. Every property setter compares the
 * new value with the stored one and raises a property-changed notification only when it differs,
 * so re-assigning an equal value leaves bound views untouched.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;

namespace GalroVex.Mobile.App.PageModels.TransportDetail
{
	public class TrailerCheckCategory : ObservableObject
	{
		private string name;
		private int numberOfPhotos;
		private TrailerCheckCategoryType type;
		/// <summary>
		/// Each list starts out empty rather than null, so callers can add photos straight away
		/// without assigning a collection first.
		/// </summary>
		private ObservableRangeCollection<PhotoViewModel> photos = new ObservableRangeCollection<PhotoViewModel>();
		private ObservableRangeCollection<PhotoViewModel> tyres1 = new ObservableRangeCollection<PhotoViewModel>();
		private ObservableRangeCollection<PhotoViewModel> tyres2 = new ObservableRangeCollection<PhotoViewModel>();
		private ObservableRangeCollection<PhotoViewModel> tyres3 = new ObservableRangeCollection<PhotoViewModel>();
		private ObservableRangeCollection<PhotoViewModel> tyres4 = new ObservableRangeCollection<PhotoViewModel>();
		private ObservableRangeCollection<PhotoViewModel> tyres5 = new ObservableRangeCollection<PhotoViewModel>();
		private ObservableRangeCollection<PhotoViewModel> tyres6 = new ObservableRangeCollection<PhotoViewModel>();

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// The ordinal comparison is case-sensitive, so renaming "Axle" to "axle" still
				// stores the value and notifies.
				if (string.Equals(name, value, System.StringComparison.Ordinal))
				{
					return;
				}

				name = value;

				OnPropertyChanged(nameof(Name));
			}
		}

		/// <summary>
		/// Stored independently of Photos, so setting it never adds or removes items from any list.
		/// </summary>
		public int NumberOfPhotos
		{
			get
			{
				return numberOfPhotos;
			}
			set
			{
				if (numberOfPhotos == value)
				{
					return;
				}

				numberOfPhotos = value;

				OnPropertyChanged(nameof(NumberOfPhotos));
			}
		}

		public TrailerCheckCategoryType Type
		{
			get
			{
				return type;
			}
			set
			{
				if (type == value)
				{
					return;
				}

				type = value;

				OnPropertyChanged(nameof(Type));
			}
		}

		public ObservableRangeCollection<PhotoViewModel> Photos
		{
			get
			{
				return photos;
			}
			set
			{
				// Because object.Equals is true when both sides are null or are the same instance,
				// assigning the current list again raises no notification. Adding or removing
				// items in the list doesn't pass through this setter.
				if (object.Equals(photos, value))
				{
					return;
				}

				photos = value;

				OnPropertyChanged(nameof(Photos));
			}
		}

		/// <summary>
		/// Tyres1 to Tyres6 follow the same replace-and-notify pattern as Photos, and each one
		/// notifies under its own property name.
		/// </summary>
		public ObservableRangeCollection<PhotoViewModel> Tyres1
		{
			get
			{
				return tyres1;
			}
			set
			{
				if (object.Equals(tyres1, value))
				{
					return;
				}

				tyres1 = value;

				OnPropertyChanged(nameof(Tyres1));
			}
		}

		public ObservableRangeCollection<PhotoViewModel> Tyres2
		{
			get
			{
				return tyres2;
			}
			set
			{
				if (object.Equals(tyres2, value))
				{
					return;
				}

				tyres2 = value;

				OnPropertyChanged(nameof(Tyres2));
			}
		}

		public ObservableRangeCollection<PhotoViewModel> Tyres3
		{
			get
			{
				return tyres3;
			}
			set
			{
				if (object.Equals(tyres3, value))
				{
					return;
				}

				tyres3 = value;

				OnPropertyChanged(nameof(Tyres3));
			}
		}

		public ObservableRangeCollection<PhotoViewModel> Tyres4
		{
			get
			{
				return tyres4;
			}
			set
			{
				if (object.Equals(tyres4, value))
				{
					return;
				}

				tyres4 = value;

				OnPropertyChanged(nameof(Tyres4));
			}
		}

		public ObservableRangeCollection<PhotoViewModel> Tyres5
		{
			get
			{
				return tyres5;
			}
			set
			{
				if (object.Equals(tyres5, value))
				{
					return;
				}

				tyres5 = value;

				OnPropertyChanged(nameof(Tyres5));
			}
		}

		public ObservableRangeCollection<PhotoViewModel> Tyres6
		{
			get
			{
				return tyres6;
			}
			set
			{
				if (object.Equals(tyres6, value))
				{
					return;
				}

				tyres6 = value;

				// The notification fires only after the field is updated, so a handler that reads
				// Tyres6 gets the new list.
				OnPropertyChanged(nameof(Tyres6));
			}
		}
	}
}
