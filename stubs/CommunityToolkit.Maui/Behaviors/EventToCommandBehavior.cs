// Stand-in for the CommunityToolkit.Maui library: EventToCommandBehavior subscribes (by reflection)
// to the event named EventName on the attached element and executes Command with CommandParameter,
// or with the event arguments when no parameter is set.
using System.Reflection;
using System.Windows.Input;

namespace CommunityToolkit.Maui.Behaviors;

public class EventToCommandBehavior : Behavior<VisualElement>
{
    public static readonly BindableProperty EventNameProperty = BindableProperty.Create(
        nameof(EventName), typeof(string), typeof(EventToCommandBehavior),
        propertyChanged: (b, o, n) => ((EventToCommandBehavior)b).Resubscribe());

    public static readonly BindableProperty CommandProperty = BindableProperty.Create(
        nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
        nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

    private static readonly MethodInfo HandlerMethod = typeof(EventToCommandBehavior).GetMethod(
        nameof(OnEventRaised), BindingFlags.Instance | BindingFlags.NonPublic);

    private readonly BindingContextFollower _follower;
    private VisualElement _element;
    private EventInfo _event;
    private Delegate _handler;

    public EventToCommandBehavior()
    {
        _follower = new BindingContextFollower(this);
    }

    public string EventName
    {
        get => (string)GetValue(EventNameProperty);
        set => SetValue(EventNameProperty, value);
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

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        _element = bindable;
        _follower.Attach(bindable);
        Resubscribe();
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        Unsubscribe();
        _follower.Detach(bindable);
        _element = null;
        base.OnDetachingFrom(bindable);
    }

    private void Resubscribe()
    {
        Unsubscribe();
        if (_element == null || string.IsNullOrEmpty(EventName))
        {
            return;
        }

        _event = _element.GetType().GetRuntimeEvent(EventName)
            ?? throw new ArgumentException($"{nameof(EventToCommandBehavior)}: no event named '{EventName}' on {_element.GetType().Name}.");
        _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, HandlerMethod);
        _event.AddEventHandler(_element, _handler);
    }

    private void Unsubscribe()
    {
        if (_event != null && _element != null)
        {
            _event.RemoveEventHandler(_element, _handler);
        }

        _event = null;
        _handler = null;
    }

    private void OnEventRaised(object sender, object eventArgs)
    {
        var command = Command;
        // The toolkit's behavior first passes the event arguments through its EventArgsConverter
        // when one is set; this stub has no converter, so a null CommandParameter hands the raw
        // event arguments to Command.
        var parameter = CommandParameter ?? eventArgs;
        if (command != null && command.CanExecute(parameter))
        {
            command.Execute(parameter);
        }
    }
}
