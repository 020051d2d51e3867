// Stand-in for the CommunityToolkit.Maui library: TouchBehavior executes Command with
// CommandParameter when the view is tapped (through a tap gesture added to the view) and shows
// PressedBackgroundColor while the command runs.
using System.Windows.Input;

namespace CommunityToolkit.Maui.Behaviors;

public class TouchBehavior : Behavior<View>
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(
        nameof(Command), typeof(ICommand), typeof(TouchBehavior));

    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
        nameof(CommandParameter), typeof(object), typeof(TouchBehavior));

    public static readonly BindableProperty PressedBackgroundColorProperty = BindableProperty.Create(
        nameof(PressedBackgroundColor), typeof(Color), typeof(TouchBehavior));

    private readonly BindingContextFollower _follower;
    private readonly TapGestureRecognizer _tap;
    private View _view;

    public TouchBehavior()
    {
        _follower = new BindingContextFollower(this);
        _tap = new TapGestureRecognizer { Command = new Command(OnTapped) };
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public Color PressedBackgroundColor
    {
        get => (Color)GetValue(PressedBackgroundColorProperty);
        set => SetValue(PressedBackgroundColorProperty, value);
    }

    protected override void OnAttachedTo(View bindable)
    {
        base.OnAttachedTo(bindable);
        _view = bindable;
        _follower.Attach(bindable);
        bindable.GestureRecognizers.Add(_tap);
    }

    protected override void OnDetachingFrom(View bindable)
    {
        bindable.GestureRecognizers.Remove(_tap);
        _follower.Detach(bindable);
        _view = null;
        base.OnDetachingFrom(bindable);
    }

    /// <summary>
    /// The toolkit shows the pressed colour while the finger is down and animates between touch
    /// states; this stub sets PressedBackgroundColor only for the synchronous run of
    /// Command.Execute, then restores the earlier colour, and it has no long-press support.
    /// </summary>
    private void OnTapped()
    {
        var view = _view;
        var pressedColor = PressedBackgroundColor;
        var normalColor = view?.BackgroundColor;
        if (view != null && pressedColor != null)
        {
            view.BackgroundColor = pressedColor;
        }

        try
        {
            var command = Command;
            var parameter = CommandParameter;
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
        finally
        {
            if (view != null && pressedColor != null)
            {
                view.BackgroundColor = normalColor;
            }
        }
    }
}
