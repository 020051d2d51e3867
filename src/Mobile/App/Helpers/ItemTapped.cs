/*
 * An attached property lets a ListView run a bound command when an item is tapped. Setting the
 * property on a ListView subscribes a static handler to its ItemTapped event.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.ViewModels.LoadDetails;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Helpers
{
    public class ItemTapped
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(ListView),
                                            defaultValue: null, propertyChanged: OnItemTappedChanged
            );
        public static ICommand GetItemTapped(BindableObject bindable) => (ICommand) bindable.GetValue(CommandProperty);
        public static void SetItemTapped(BindableObject bindable, ICommand value) => bindable.SetValue(CommandProperty, value);

        /// <summary>
        /// Targets that are not ListViews are ignored. The handler reads the command at tap time,
        /// so a later binding change takes effect without subscribing again.
        /// </summary>
        public static void OnItemTappedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ListView view)
            {
                view.ItemTapped += OnItemTapped;
            }
        }

        private static void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The sender is the ListView itself. A null command, or CanExecute returning false for
            // the item, makes the tap do nothing.
            var itemView = GetItemTapped(sender as ListView);
            if (itemView != null && itemView.CanExecute(e.Item))
            {
                itemView.Execute(e.Item);
            }
        }

    }
}
