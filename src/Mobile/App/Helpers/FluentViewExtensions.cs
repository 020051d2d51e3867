/*
 * Extension methods that let a view built in code be configured in one chained expression: each
 * sets a binding, gesture, grid row or out variable on the object and returns that same object for
 * the next call.
 */
namespace GalroVex.Mobile.App.Helpers
{
    /// <summary>
    /// Fluent helpers for views built in code; each returns the object it was called on.
    /// </summary>
    public static class FluentViewExtensions
    {
        public static T Bind<T>(this T bindable, BindableProperty property, string path) where T : BindableObject
        {
            bindable.SetBinding(property, path);
            return bindable;
        }

        public static T AddGestureRecognizer<T>(this T view, IGestureRecognizer gestureRecognizer) where T : View
        {
            view.GestureRecognizers.Add(gestureRecognizer);
            return view;
        }

        public static T Rows<T>(this T view, int row) where T : BindableObject
        {
            Grid.SetRow(view, row);
            return view;
        }

        /// <summary>
        /// Assign hands out the instance in the middle of a chain, so code can keep a reference
        /// while the chain goes on.
        /// </summary>
        public static T Assign<T>(this T bindable, out T variable) where T : BindableObject
        {
            variable = bindable;
            return bindable;
        }
    }
}
