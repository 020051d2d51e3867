// Stand-in for the MR.Gestures library: a Label whose LongPressingCommand runs on a long press.
// The host (the phone's finger) reports the long press through SendLongPressing.
using System.Windows.Input;

namespace MR.Gestures;

public class Label : Microsoft.Maui.Controls.Label
{
    public static readonly BindableProperty LongPressingCommandProperty = BindableProperty.Create(
        nameof(LongPressingCommand), typeof(ICommand), typeof(Label));

    public ICommand LongPressingCommand
    {
        get => (ICommand)GetValue(LongPressingCommandProperty);
        set => SetValue(LongPressingCommandProperty, value);
    }

    public void SendLongPressing()
    {
        GestureCommand.Execute(this, LongPressingCommand, new LongPressEventArgs());
    }
}

internal static class GestureCommand
{
    // Gestures on a hidden or disabled view do nothing, as on a device.
    public static void Execute(VisualElement view, ICommand command, EventArgs args)
    {
        if (view.IsVisible && view.IsEnabled && command != null && command.CanExecute(args))
        {
            command.Execute(args);
        }
    }
}
