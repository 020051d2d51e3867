// Stand-in for the Acr.UserDialogs library: the options of an action sheet, each with its action.
namespace Acr.UserDialogs
{
    public class ActionSheetConfig
    {
        internal List<(string Text, Action Action)> Options { get; } = new List<(string Text, Action Action)>();

        internal (string Text, Action Action)? Cancel { get; private set; }

        public ActionSheetConfig Add(string text, Action action = null, string icon = null)
        {
            Options.Add((text, action));
            return this;
        }

        public ActionSheetConfig SetCancel(string text = null, Action action = null, string icon = null)
        {
            Cancel = (text ?? "Cancel", action);
            return this;
        }
    }
}
