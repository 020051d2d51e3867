// Stand-in for the MR.Gestures library: a ContentView whose gesture commands (pinching, panning,
// rotating, double tap) run with the gesture's event data. The host (the phone's finger) reports
// gestures through the Send... methods.
using System.Windows.Input;

namespace MR.Gestures;

/// <summary>
/// Only four gesture commands exist here. The library's view also has gesture events, and it
/// handles taps, swipes and long presses.
/// </summary>
public class ContentView : Microsoft.Maui.Controls.ContentView
{
    public static readonly BindableProperty PinchingCommandProperty = BindableProperty.Create(
        nameof(PinchingCommand), typeof(ICommand), typeof(ContentView));

    public static readonly BindableProperty PanningCommandProperty = BindableProperty.Create(
        nameof(PanningCommand), typeof(ICommand), typeof(ContentView));

    public static readonly BindableProperty RotatingCommandProperty = BindableProperty.Create(
        nameof(RotatingCommand), typeof(ICommand), typeof(ContentView));

    public static readonly BindableProperty DoubleTappedCommandProperty = BindableProperty.Create(
        nameof(DoubleTappedCommand), typeof(ICommand), typeof(ContentView));

    public ICommand PinchingCommand
    {
        get => (ICommand)GetValue(PinchingCommandProperty);
        set => SetValue(PinchingCommandProperty, value);
    }

    public ICommand PanningCommand
    {
        get => (ICommand)GetValue(PanningCommandProperty);
        set => SetValue(PanningCommandProperty, value);
    }

    public ICommand RotatingCommand
    {
        get => (ICommand)GetValue(RotatingCommandProperty);
        set => SetValue(RotatingCommandProperty, value);
    }

    public ICommand DoubleTappedCommand
    {
        get => (ICommand)GetValue(DoubleTappedCommandProperty);
        set => SetValue(DoubleTappedCommandProperty, value);
    }

    public void SendPinching(double deltaScale)
    {
        GestureCommand.Execute(this, PinchingCommand, new PinchEventArgs(deltaScale));
    }

    public void SendPanning(Point deltaDistance)
    {
        GestureCommand.Execute(this, PanningCommand, new PanEventArgs(deltaDistance));
    }

    public void SendRotating(double deltaAngle)
    {
        GestureCommand.Execute(this, RotatingCommand, new RotateEventArgs(deltaAngle));
    }

    public void SendDoubleTapped()
    {
        GestureCommand.Execute(this, DoubleTappedCommand, new TapEventArgs());
    }
}
