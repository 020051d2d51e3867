// Stand-in for the CommunityToolkit.Maui library: lets a behavior share the BindingContext of the
// view it is attached to, so bindings such as {Binding CloseCommand} resolve against the view's model.
namespace CommunityToolkit.Maui.Behaviors;

internal sealed class BindingContextFollower
{
    private readonly Behavior _behavior;
    private BindableObject _view;

    public BindingContextFollower(Behavior behavior)
    {
        _behavior = behavior;
    }

    public void Attach(BindableObject view)
    {
        _view = view;
        _behavior.BindingContext = view.BindingContext;
        view.BindingContextChanged += OnViewBindingContextChanged;
    }

    public void Detach(BindableObject view)
    {
        view.BindingContextChanged -= OnViewBindingContextChanged;
        _behavior.BindingContext = null;
        _view = null;
    }

    private void OnViewBindingContextChanged(object sender, EventArgs e)
    {
        _behavior.BindingContext = _view?.BindingContext;
    }
}
