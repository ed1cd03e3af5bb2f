// Stand-in for the phone platform and its screen: it does what a platform does to start the app
// (dispatcher, Preferences store, handlers, alerts), shows the current page as numbered text lines
// and carries out the commands tap, type, date, back, go and quit.
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Storage;
using obvetia;

namespace Host;

public sealed class ConsoleHost
{
    const BindingFlags Internal = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    readonly TextWriter _output;
    readonly MauiContext _context;
    readonly Dictionary<object, View> _itemViews = new();
    readonly List<Element> _elements = new();

    public ConsoleHost(string preferencesPath, TextWriter output)
    {
        _output = output;
        DispatcherProvider.SetCurrent(new ImmediateDispatcher());
        typeof(Preferences).GetMethod("SetDefault", Internal)!.Invoke(null, [new FilePreferences(preferencesPath)]);

        var mauiApp = MauiProgram.CreateMauiApp();
        _context = new MauiContext(new AlertServices(mauiApp.Services, ShowAlert));
        Window = (Window)((IApplication)mauiApp.Services.GetRequiredService<IApplication>()).CreateWindow(null);
        var windowHandler = new WindowHandler();
        windowHandler.SetMauiContext(_context);
        Window.Handler = windowHandler;
        var alertManager = typeof(Window).GetProperty("AlertManager", Internal)!.GetValue(Window)!;
        alertManager.GetType().GetMethod("Subscribe")!.Invoke(alertManager, null);
        GiveHandler(Window.Page!);
    }

    public Window Window { get; }

    public Shell Shell => (Shell)Window.Page!;

    public Page CurrentPage
    {
        get
        {
            // A platform creates the page of the Shell item it shows.
            ((IShellContentController)Shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
            var page = Shell.CurrentPage;
            GiveHandler(page);
            return page;
        }
    }

    public string Screen()
    {
        var page = CurrentPage;
        var text = new StringBuilder();
        text.AppendLine("Flyout: " + string.Join(" | ", Shell.Items.Select(i => i == Shell.CurrentItem ? $"[{i.Title}]" : i.Title)));
        text.AppendLine($"Page: {page.GetType().Name}");
        _elements.Clear();
        Collect(page, text);
        return text.ToString();
    }

    /// <summary>Carries out one command on the elements of the last Screen; false on quit.</summary>
    public bool Execute(string line)
    {
        var parts = line.Trim().Split(' ', 3);
        var element = parts.Length > 1 && int.TryParse(parts[1], out var n) && n >= 1 && n <= _elements.Count ? _elements[n - 1] : null;
        switch (parts[0], element)
        {
            case ("quit", _):
                return false;
            case ("back", _) when CurrentPage.Navigation.NavigationStack.Count > 1:
                CurrentPage.Navigation.PopAsync();
                break;
            case ("go", _) when Shell.Items.FirstOrDefault(i => i.Title == line.Trim()[2..].Trim()) is { } item:
                Shell.CurrentItem = item;
                break;
            case ("tap", Button button):
                ((IButtonController)button).SendClicked();
                break;
            case ("tap", Label label) when label.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is { } tap:
                typeof(TapGestureRecognizer).GetMethod("SendTapped", Internal)!.Invoke(tap, [label, null]);
                break;
            case ("type", Entry entry):
                entry.Text = parts.Length > 2 ? parts[2] : string.Empty;
                break;
            case ("date", DatePicker picker) when parts.Length > 2 &&
                DateTime.TryParseExact(parts[2], "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date):
                picker.Date = date;
                break;
            default:
                _output.WriteLine($"Can't do that here: {line}");
                break;
        }
        return true;
    }

    void Collect(IVisualTreeElement element, StringBuilder text)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        var shown = element switch
        {
            Label { FormattedText: { } formatted } => string.Concat(formatted.Spans.Select(s => s.Text)),
            Label label => label.Text,
            Entry entry => $"[{entry.Placeholder}] " + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)
                + (entry.TextColor is { } color ? $" ({color.ToArgbHex()})" : string.Empty),
            Button button => button.Text ?? (button.ImageSource as FileImageSource)?.File,
            DatePicker picker => picker.Date?.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
            _ => null,
        };
        if (shown is not null)
        {
            _elements.Add((Element)element);
            text.AppendLine($"{_elements.Count,3} {element.GetType().Name}: {Regex.Replace(shown, @"\s+", " ").Trim()}");
        }
        else if (element is ItemsView items)
        {
            // No platform makes the item views: build each from the template, once per item.
            foreach (var item in items.ItemsSource ?? Array.Empty<object>())
            {
                if (!_itemViews.TryGetValue(item, out var view))
                {
                    _itemViews[item] = view = (View)items.ItemTemplate.CreateContent();
                    view.BindingContext = item;
                }
                Collect(view, text);
            }
        }
        else
        {
            foreach (var child in element.GetVisualChildren())
                Collect(child, text);
        }
    }

    void GiveHandler(Page page)
    {
        if (page.Handler is not null)
            return;
        var handler = new PageHandler();
        handler.SetMauiContext(_context);
        page.Handler = handler;
    }

    Task<bool> ShowAlert(Page page, AlertArguments alert)
    {
        _output.WriteLine($"ALERT {alert.Title}: {alert.Message}");
        // Every alert answers true at once instead of waiting for the user's choice, as a platform
        // alert does.
        return Task.FromResult(true);
    }
}

/// <summary>Runs every action at once, on the calling thread.</summary>
public sealed class ImmediateDispatcher : IDispatcher, IDispatcherProvider
{
    /// <summary>
    /// Always false here, so no code is ever posted to another thread; a MAUI dispatcher reports
    /// true when called off its own thread.
    /// </summary>
    public bool IsDispatchRequired => false;

    public bool Dispatch(Action action)
    {
        action();
        return true;
    }

    /// <summary>
    /// The delay is ignored and the action runs at once, unlike MAUI, which runs it only after the
    /// delay.
    /// </summary>
    public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);

    /// <summary>
    /// Creating a timer throws here, where a MAUI dispatcher returns a working timer.
    /// </summary>
    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();

    public IDispatcher? GetForCurrentThread() => this;
}

/// <summary>The platform's Preferences store, kept in a JSON file so that it outlives the process.</summary>
public sealed class FilePreferences(string path) : IPreferences
{
    readonly Dictionary<string, string> _values = File.Exists(path)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))!
        : new();

    /// <summary>
    /// sharedName is ignored in every member, so all shared names share one store, unlike MAUI
    /// Preferences, which keeps each shared name apart.
    /// </summary>
    public bool ContainsKey(string key, string? sharedName = null) => _values.ContainsKey(key);

    public void Remove(string key, string? sharedName = null)
    {
        _values.Remove(key);
        Save();
    }

    public void Clear(string? sharedName = null)
    {
        _values.Clear();
        Save();
    }

    public void Set<T>(string key, T value, string? sharedName = null)
    {
        _values[key] = Convert.ToString(value, CultureInfo.InvariantCulture)!;
        Save();
    }

    public T Get<T>(string key, T defaultValue, string? sharedName = null) =>
        _values.TryGetValue(key, out var value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;

    void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);
        File.WriteAllText(path, JsonSerializer.Serialize(_values));
    }
}

/// <summary>The app's services, plus the platform's answer to alerts.</summary>
sealed class AlertServices(IServiceProvider services, Func<Page, AlertArguments, Task<bool>> alert) : IKeyedServiceProvider
{
    public object? GetService(Type serviceType) => services.GetService(serviceType);

    public object? GetKeyedService(Type serviceType, object? serviceKey) =>
        "Microsoft.Maui.Controls.DisplayAlert".Equals(serviceKey) ? alert : (services as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);

    public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No {serviceType} keyed {serviceKey}.");
}

sealed class WindowHandler() : ElementHandler<IElement, object>(new PropertyMapper<IElement, IElementHandler>())
{
    /// <summary>
    /// The platform element is a bare object and the mapper is empty, so no property ever reaches a
    /// native control, unlike the platform handlers.
    /// </summary>
    protected override object CreatePlatformElement() => new();
}

sealed class PageHandler() : ViewHandler<IView, object>(new PropertyMapper<IView, IViewHandler>())
{
    protected override object CreatePlatformView() => new();
}
