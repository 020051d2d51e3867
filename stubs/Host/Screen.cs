// Stand-in for the Android host: the phone's screen as text. One snapshot of the visible page:
// numbered lines for what a finger can use (buttons, entries, switches, tap gestures, list items,
// toolbar items, the flyout menu, pull-to-refresh, web views that take a link) and plain lines for
// what is only read (labels, web view source and its links).
// List items are built from their item templates with the item as binding context, as the
// platform's list views do.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using CommunityToolkit.Mvvm.Messaging;

namespace GalroVex.Host;

internal sealed class Screen
{
    private static readonly MethodInfo SendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic);
    private readonly StringBuilder _text = new();
    private readonly List<Element> _made = new();

    /// <summary>What a number stands for; Tap, Type or Link (a web view opening an address) is null where the element can't do that.</summary>
    public sealed record Target(Element Element, Action Tap, Action<string> Type, Action<string> Link = null);

    public Screen(List<Page> pages, bool modal, Screen previous)
    {
        Pages = pages;
        previous?._made.ForEach(e => e.Parent = null);
        var page = pages.LastOrDefault();
        if (page == null)
        {
            Line(0, "(no page)");
            return;
        }
        var model = page.BindingContext is { } context && context != page ? $", {context.GetType().Name}" : "";
        Line(0, $"== {(modal ? "modal " : "")}{pages.Select(p => p.Title).LastOrDefault(t => t != null)} ({page.GetType().Name}{model})");
        foreach (var flyout in pages.OfType<FlyoutPage>().Where(f => f.Flyout != null))
            Add(0, flyout.IsPresented ? "menu (close)" : "menu", flyout, () => flyout.IsPresented = !flyout.IsPresented);
        foreach (var item in pages.SelectMany(p => p.ToolbarItems))
            Add(0, $"toolbar {(string.IsNullOrEmpty(item.Text) ? Source(item.IconImageSource) : $"\"{item.Text}\"")}", item, ((IMenuItemController)item).Activate);
        Children(page, 0);
    }

    public List<Page> Pages { get; }
    public List<Target> Targets { get; } = new();
    public string Text => _text.ToString().TrimEnd();

    private void Walk(Element element, int depth)
    {
        if (element is VisualElement { IsVisible: false }) return;
        var taps = Taps(element as View);
        switch (element)
        {
            case Label label:
                var text = label.FormattedText?.ToString() ?? label.Text;
                if (!string.IsNullOrEmpty(text) || taps != null) Add(depth, $"label \"{Flat(text)}\"", label, taps);
                foreach (var span in label.FormattedText?.Spans.Where(s => s.GestureRecognizers.Count > 0) ?? [])
                    Add(depth + 1, $"link \"{span.Text}\"", label, () => Tapped(span, label));
                return;
            case Button button:
                Add(depth, $"button \"{button.Text}\"", button, () => Click(button));
                return;
            case ImageButton button:
                Add(depth, $"image button {Source(button.Source)}", button, () => Click(button));
                return;
            case Entry entry:
                var shown = entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text;
                Add(depth, $"entry \"{entry.Placeholder}\": \"{shown}\"", entry, ((IEntryController)entry).SendCompleted, t => TypeInto(entry, t));
                return;
            case Editor editor:
                Add(depth, $"editor \"{editor.Placeholder}\": \"{Flat(editor.Text)}\"", editor, null, t => TypeInto(editor, t));
                return;
            case Switch toggle:
                Add(depth, $"switch: {(toggle.IsToggled ? "on" : "off")}", toggle, () => toggle.IsToggled = !toggle.IsToggled);
                return;
            case CheckBox check:
                Add(depth, $"checkbox: {(check.IsChecked ? "[x]" : "[ ]")}", check, () => check.IsChecked = !check.IsChecked);
                return;
            case WebView web:
                Add(depth, $"web: {Source(web.Source)}", web, taps, link: url => WebViews.Open(web, url));
                foreach (var href in System.Text.RegularExpressions.Regex.Matches((web.Source as HtmlWebViewSource)?.Html ?? "", "href=['\"]([^'\"]+)").Select(m => m.Groups[1].Value))
                    Line(depth + 1, $"link {href}");
                return;
            case RefreshView refresh:
                // A pull sets IsRefreshing, which runs the refresh view's command.
                Add(depth, refresh.IsRefreshing ? "refresh (refreshing)" : "refresh (pull)", refresh, () => refresh.IsRefreshing = true);
                Children(refresh, depth + 1);
                return;
            case ActivityIndicator { IsRunning: true }:
                Line(depth, "(busy)");
                return;
            case Image image:
                if (taps != null) Add(depth, $"image {Source(image.Source)}", image, taps);
                return;
            case ItemsView list:
                var selectable = list as SelectableItemsView;
                Items(depth, list, list.ItemsSource, (list as GroupableItemsView)?.IsGrouped == true, list.ItemTemplate,
                    (list as GroupableItemsView)?.GroupHeaderTemplate, (list as StructuredItemsView)?.Header, list.EmptyView,
                    (item, _, _, _) => selectable?.SelectionMode switch
                    {
                        SelectionMode.Single => () => selectable.SelectedItem = item,
                        SelectionMode.Multiple => () => { if (!selectable.SelectedItems.Remove(item)) selectable.SelectedItems.Add(item); },
                        _ => null,
                    });
                return;
            case Microsoft.Maui.Controls.Maps.Map map:
                // The pins the Android map handler draws from ItemsSource; tapping one selects it as a marker click does.
                Line(depth, "map");
                foreach (var pin in map.ItemsSource?.OfType<GalroVex.Mobile.App.Models.PoisLocation>() ?? [])
                    Add(depth + 1, FormattableString.Invariant($"pin {pin.Icon} {pin.Position.Latitude},{pin.Position.Longitude}"), map,
                        () => WeakReferenceMessenger.Default.Send(new GalroVex.Mobile.App.Helpers.Messages.SelectPinOnMapItem(pin.Title)));
                return;
            case ListView list:
                Items(depth, list, list.ItemsSource, list.IsGroupingEnabled, list.ItemTemplate, list.GroupHeaderTemplate, list.Header, null,
                    (_, group, index, cell) => list.IsGroupingEnabled ? () => list.NotifyRowTapped(group, index, cell as Cell) : () => list.NotifyRowTapped(index, cell as Cell));
                return;
        }
        if (taps != null) Add(depth++, $"tap: {Caption(element) ?? element.GetType().Name}", element, taps);
        Children(element, depth);
    }

    private void Children(Element element, int depth)
    {
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().ToList()) Walk(child, depth);
    }

    /// <summary>A list (a pull-to-refresh list can be tapped): header, groups, and each item's line (tapping selects it and runs its tap gestures), then its content.</summary>
    private void Items(int depth, Element list, IEnumerable source, bool grouped, DataTemplate template, DataTemplate groupTemplate,
        object header, object empty, Func<object, int, int, Element, Action> select)
    {
        var groups = source == null ? new()
            : grouped ? source.Cast<object>().Select(g => (Group: g, Items: (g as IEnumerable)?.Cast<object>().ToList() ?? new())).ToList()
            : new() { (Group: null, Items: source.Cast<object>().ToList()) };
        // A list with pull-to-refresh is pulled as Android's SwipeRefreshLayout does: it begins refreshing and runs its RefreshCommand.
        var pull = list is ListView { IsPullToRefreshEnabled: true } pulled ? (pulled.IsRefreshing ? ", refreshing" : ", pull") : "";
        Add(depth, $"list ({groups.Sum(g => g.Items.Count)} items{pull})", list, pull.Length == 0 ? null : ((IListViewController)list).SendRefreshing);
        if (header != null) Walk(header as Element ?? new Label { Text = header.ToString() }, depth + 1);
        for (var g = 0; g < groups.Count; g++)
        {
            if (grouped) Line(depth + 1, $"group: {Caption(Make(groupTemplate, groups[g].Group, list)) ?? groups[g].Group}");
            for (var i = 0; i < groups[g].Items.Count; i++)
            {
                var item = groups[g].Items[i];
                var made = Make(template, item, list);
                var view = made is ViewCell cell ? cell.View : made as View;
                if (view is { IsVisible: false }) continue;
                var (selected, taps) = (select(item, g, i, made), Taps(view));
                var caption = made is TextCell text ? $"{text.Text} {text.Detail}".Trim() : Caption(made) ?? item?.ToString();
                Add(depth + 1, $"item: {caption}", made, selected == null && taps == null ? null : () => { selected?.Invoke(); taps?.Invoke(); });
                if (view != null) Children(view, depth + 2);
            }
        }
        if (groups.All(g => g.Items.Count == 0) && empty != null) Walk(empty as Element ?? new Label { Text = empty.ToString() }, depth + 1);
    }

    /// <summary>The template's content for the item, in the list's tree so that relative bindings resolve.</summary>
    private Element Make(DataTemplate template, object item, Element list)
    {
        if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, list);
        if (template?.CreateContent() is not Element made) return null;
        made.BindingContext = item;
        made.Parent = list;
        _made.Add(made);
        return made;
    }

    /// <summary>The visible texts inside an element, joined; without texts, its images.</summary>
    private static string Caption(Element element)
    {
        var (texts, images) = (new List<string>(), new List<string>());
        void Collect(Element e)
        {
            if (e == null || e is VisualElement { IsVisible: false }) return;
            var text = e switch { Label l => l.FormattedText?.ToString() ?? l.Text, Button b => b.Text, InputView i => i.Text, _ => null };
            if (!string.IsNullOrWhiteSpace(text)) texts.Add(Flat(text.Trim()));
            if (e is Image image) images.Add($"image {Source(image.Source)}");
            if (e is ViewCell cell) Collect(cell.View);
            else foreach (var child in ((IVisualTreeElement)e).GetVisualChildren().OfType<Element>()) Collect(child);
        }
        Collect(element);
        var caption = string.Join(" | ", texts.Count > 0 ? texts : images);
        return caption.Length == 0 ? null : caption.Length > 120 ? caption[..117] + "..." : caption;
    }

    private static string Flat(string text) => text?.ReplaceLineEndings("\\n");

    private static Action Taps(View view) =>
        view != null && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? () => Tapped(view, view) : null;

    private static void Tapped(IGestureRecognizers element, View sender)
    {
        foreach (var tap in element.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) SendTapped.Invoke(tap, new object[] { sender, null });
    }

    private static void Click(IButtonController button)
    {
        button.SendPressed();
        button.SendReleased();
        button.SendClicked();
    }

    /// <summary>Typing: the field gets the focus, the text (cut to MaxLength), then loses the focus.</summary>
    private static void TypeInto(InputView input, string text)
    {
        ((IView)input).IsFocused = true;
        input.Text = input.MaxLength >= 0 && text.Length > input.MaxLength ? text[..input.MaxLength] : text;
        ((IView)input).IsFocused = false;
    }

    private static string Source(object source) => source switch
    {
        UrlWebViewSource url => url.Url,
        HtmlWebViewSource html => "html " + Flat(html.Html?.Length > 80 ? html.Html[..80] + "..." : html.Html),
        FileImageSource file => file.File,
        UriImageSource uri => uri.Uri?.ToString(),
        _ => source?.GetType().Name ?? "(none)",
    };

    private void Add(int depth, string text, Element element, Action tap, Action<string> type = null, Action<string> link = null)
    {
        if (tap == null && type == null && link == null)
        {
            Line(depth, text);
            return;
        }
        Targets.Add(new Target(element, tap, type, link));
        var disabled = element is VisualElement { IsEnabled: false } ? " (disabled)" : "";
        _text.Append($"[{Targets.Count}]".PadRight(5)).Append(' ', depth * 2).Append(text).Append(disabled).AppendLine();
    }

    private void Line(int depth, string text) => _text.Append(' ', 5 + depth * 2).AppendLine(text);
}

/// <summary>
/// The phone's web view: a link opened in it raises Navigating and, unless a handler cancels, shows the
/// address; each source it shows raises Navigated once it has loaded (after the work that set it).
/// </summary>
internal static class WebViews
{
    private static readonly ConditionalWeakTable<WebView, object> Watched = new();

    public static void Open(WebView web, string url)
    {
        var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, url);
        ((IWebViewController)web).SendNavigating(navigating);
        if (!navigating.Cancel) ((IElementController)web).SetValueFromRenderer(WebView.SourceProperty, new UrlWebViewSource { Url = url });
    }

    /// <summary>Loads what the web views of a page that appears show, and what they are given later.</summary>
    public static void Watch(Page page, IDispatcher dispatcher)
    {
        foreach (var web in page.GetVisualTreeDescendants().OfType<WebView>().Where(w => !Watched.TryGetValue(w, out _)))
        {
            Watched.Add(web, null);
            void Load() => dispatcher.Dispatch(() => ((IWebViewController)web).SendNavigated(
                new WebNavigatedEventArgs(WebNavigationEvent.NewPage, web.Source, (web.Source as UrlWebViewSource)?.Url, WebNavigationResult.Success)));
            web.PropertyChanged += (_, e) => { if (e.PropertyName == WebView.SourceProperty.PropertyName && web.Source != null) Load(); };
            if (web.Source != null) Load();
        }
    }
}
