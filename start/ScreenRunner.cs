using System.Collections;
using System.Globalization;
using System.Reactive;
using System.Reactive.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using ReactiveUI;
using Suica.App;
using Suica.ViewModel;

namespace Suica.Start;

/// <summary>
/// Does the phone's part for any view model, with no code per screen: shows the current screen as
/// text, sets properties, runs commands, answers interactions as a dialog would, and follows each
/// view model's TransitionStream to the next view model, resolved from the app's container. As on
/// the phone, screens are shown and their commands run on the one UI thread.
/// </summary>
public sealed class ScreenRunner
{
    private const string GoBackKey = "GoBackKey";

    /// <summary>
    /// Where each return key a screen sends pops back to (its name and the flows that send it): the
    /// newest of the named screens open; with none open, the first is opened.
    /// </summary>
    private static readonly Dictionary<string, string[]> ReturnKeys = new()
    {
        ["RedisplayTutoril"] = new[] { "TutorialListViewModel" },
        ["StartRegisterCreditCardKey"] = new[] { "SuicaControlCreditCardTopViewModel", "SuicaManagementTopViewModel", "SuicaMainViewModel" },
        ["StartRegisterCreditCardKeyWhenRegisterMembership"] = new[] { "SelectRegisterCreditCardViewModel" },
        ["StartChangeMembershipInfo"] = new[] { "ChangeMemberInfoViewModel" },
        ["StartReceiveSuicaPocket"] = new[] { "SuicaPocketUnreceivedViewModel", "SuicaPocketTabViewModel" },
        ["ReturnNetPaymentTop"] = new[] { "NetPaymentUnPaidViewModel", "NetPaymentTabViewModel" },
        ["CancelNewIssueSuica"] = new[] { "SuicaMembershipInfoViewModel" },
        ["CancelAutoChargeSetting"] = new[] { "AutoChargeSettingViewModel" },
        ["StudentPassGuide"] = new[] { "CommuterPassStudentGuideViewModel" },
        ["UpdateMailAddress"] = new[] { "RegisterSubMailAddressViewModel" },
        ["ReturnFirstLogin"] = new[] { "FirstLoginViewModel" },
        ["ReturnNormalLogin"] = new[] { "LoginViewModel" },
        ["FirstMembershipLogin"] = new[] { "FirstMembershipLoginViewModel" },
        ["ReturnGreenTicketParentKey"] = new[] { "GreenTicketParentViewModel" },
    };

    private readonly UiThread _ui = UiThread.Instance;
    private readonly Browser _browser = new();
    private readonly Func<Type, object?, object> _resolve;
    private readonly IReadOnlyList<Assembly> _viewModelAssemblies;
    private readonly TextWriter _out;
    private readonly object _gate = new();
    private readonly List<object> _stack = new();
    private readonly List<PendingInteraction> _pending = new();
    private readonly List<Task> _running = new();
    private readonly HashSet<object> _executing = new(ReferenceEqualityComparer.Instance);
    private readonly HashSet<object> _attached = new(ReferenceEqualityComparer.Instance);
    private readonly List<string> _events = new();
    private readonly Dictionary<(object vm, string name), object?> _streamRows = new();
    /// <summary>A dialog open for a waiting interaction, the screen that asked, and what waits on it (the interaction, the tap's work).</summary>
    private (object dialog, SuicaBaseViewModel asking)? _suspension;
    private readonly HashSet<object> _suspended = new(ReferenceEqualityComparer.Instance);
    private TaskCompletionSource _changed = NewSignal();

    /// <summary>How long a line may keep running before the prompt comes back anyway.</summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);

    /// <summary>
    /// How long a popup stays on screen before the screen behind it takes a tap again, as a
    /// dialog must be closed first (the view models release their busy guard 500 ms after an error).
    /// </summary>
    public TimeSpan PopupTime { get; set; } = TimeSpan.FromMilliseconds(600);

    private DateTime _popupShownAt = DateTime.MinValue;

    /// <summary>The last web page the app asked the phone to open (an interaction given its URL).</summary>
    private string? _pageAsked;

    /// <param name="resolve">Makes a view model, given the screen that asks for it.</param>
    public ScreenRunner(Func<Type, object?, object> resolve, IEnumerable<Assembly> viewModelAssemblies, TextWriter output)
    {
        _resolve = resolve;
        _viewModelAssemblies = viewModelAssemblies.ToList();
        _out = output;
        _ui.Crashed += ex =>
        {
            lock (_gate) _events.Add($"! the app stopped on its UI thread: {ex.GetBaseException().GetType().Name}: {ex.GetBaseException().Message}");
        };
    }

    /// <summary>Hands the app a URL that opens it and gives the splash that starts with it.</summary>
    public Func<string, object>? Launch { get; init; }

    /// <summary>The view model on screen.</summary>
    public object? Current { get { lock (_gate) return _stack.LastOrDefault(); } }

    /// <summary>Interactions waiting for an answer.</summary>
    public IReadOnlyList<PendingInteraction> Pending { get { lock (_gate) return _pending.ToList(); } }

    /// <summary>Popups, streams and transitions seen since the last call.</summary>
    public IReadOnlyList<string> TakeEvents()
    {
        lock (_gate)
        {
            var events = _events.ToList();
            _events.Clear();
            return events;
        }
    }

    /// <summary>Puts a view model on screen, as the app's first screen or through `open`.</summary>
    public void Show(object viewModel) => _ui.Invoke(() => ShowHere(viewModel));

    private void ShowHere(object viewModel)
    {
        object? previous;
        lock (_gate)
        {
            previous = _stack.LastOrDefault();
            _stack.Add(viewModel);
        }
        if (previous != null) Deactivate(previous);
        Attach(viewModel);
        Activate(viewModel);
    }

    /// <summary>Runs one typed line; returns false for `quit`.</summary>
    public async Task<bool> ExecuteAsync(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith('#')) return true;
        var (verb, rest) = Split(line);
        if (verb is "quit" or "exit") return false;
        try
        {
            switch (verb)
            {
                case "run":
                    var popupLeft = _popupShownAt + PopupTime - DateTime.UtcNow;
                    if (popupLeft > TimeSpan.Zero) await Task.Delay(popupLeft);
                    break;
                case "set":
                    await WaitForRowsAsync(rest);
                    break;
                case "browse":
                    await ShowPageAsync(await _browser.OpenAsync(rest.Length == 0
                        ? _pageAsked ?? throw new InvalidOperationException("The app has asked for no page.")
                        : ScreenValue(rest) ?? rest));
                    break;
                case "submit":
                    await SubmitAsync(_browser.Last?.Forms.FirstOrDefault() ?? throw new InvalidOperationException("The page has no form."), rest);
                    break;
                case "launch":
                    LaunchApp(rest);
                    break;
            }
            if (!await _ui.RunAsync(() => Execute(verb, rest))) return true;
        }
        catch (Exception ex)
        {
            _out.WriteLine($"! {ex.GetBaseException().Message}");
            return true;
        }
        await WaitUntilQuietAsync();
        Print();
        return true;
    }

    /// <summary>The line's work on the UI thread; false for an unknown line.</summary>
    private bool Execute(string verb, string rest)
    {
        var (name, value) = Split(rest);
        switch (verb)
        {
            case "show":
            case "browse":
            case "submit":
            case "launch":
                break;
            case "set":
                Set(name, value);
                break;
            case "run":
                Track(Run(name, value));
                break;
            case "answer":
                Answer(name, value);
                break;
            case "open":
                var asking = Current;
                ShowHere(_resolve(FindViewModelType(rest) ?? throw new ArgumentException($"No view model named {rest}"), asking));
                Suspend(asking);
                break;
            case "back":
                Back();
                break;
            default:
                _out.WriteLine($"? unknown command '{verb}'. Commands: show, set Prop value, set Prop List[i], set List[i].Member value, run Command|Method [arg], "
                               + "answer Interaction value, open ViewModel, back, launch url, browse url|Prop, submit [name=value&...], quit");
                return false;
        }
        return true;
    }

    /// <summary>Waits until the UI thread is idle and nothing runs (no command either), or an interaction waits for its answer.</summary>
    public async Task WaitUntilQuietAsync()
    {
        var deadline = DateTime.UtcNow + Timeout;
        var quietChecks = 0;
        while (DateTime.UtcNow < deadline && quietChecks < 2)
        {
            Task signal;
            lock (_gate)
            {
                _running.RemoveAll(t => t.IsCompleted);
                var quiet = _ui.IsIdle && (_running.Concat<object>(_executing).All(_suspended.Contains) || _pending.Any(p => !_suspended.Contains(p)));
                quietChecks = quiet ? quietChecks + 1 : 0;
                signal = quiet ? Task.Delay(50) : _changed.Task;
            }
            // Work just scheduled (a transition right after a command) lands before the second check.
            await Task.WhenAny(signal, Task.Delay(50));
        }
    }

    #region screen text

    public void Print() => _ui.Invoke(PrintHere);

    private void PrintHere()
    {
        foreach (var e in TakeEvents()) _out.WriteLine(e);
        var vm = Current;
        if (vm == null)
        {
            _out.WriteLine("(no screen)");
            return;
        }
        _out.WriteLine($"== {vm.GetType().Name}");
        foreach (var (name, value) in ReadableProperties(vm))
        {
            _out.WriteLine($"   {name} = {value}");
        }
        foreach (var (name, get) in Lists(vm))
        {
            var rows = ListRows.Of(SafeValue(get));
            _out.WriteLine($"   {name}: {rows.Count} row{(rows.Count == 1 ? "" : "s")}");
            for (var i = 0; i < Math.Min(rows.Count, 30); i++) _out.WriteLine($"     [{i}] {Format(rows[i], 1, records: true)}");
        }
        var commands = Members(vm).Where(m => IsCommand(m.type)).Select(m => m.name).ToList();
        if (commands.Count > 0) _out.WriteLine($"   commands: {string.Join(", ", commands)}");
        var methods = ScreenMethods(vm).Where(m => m.DeclaringType == vm.GetType()).Select(m => m.Name).Distinct().ToList();
        if (methods.Count > 0) _out.WriteLine($"   methods: {string.Join(", ", methods)}");
        var interactions = Members(vm).Where(m => InteractionTypes(m.type) != null).Select(m => m.name).ToList();
        if (interactions.Count > 0) _out.WriteLine($"   interactions: {string.Join(", ", interactions)}");
        foreach (var p in Pending)
        {
            _out.WriteLine($"   waiting: answer {p.Name} <{p.OutputType.Name}>   (input: {Format(p.Input)})");
        }
    }

    /// <summary>Readable properties: values, lists and records; not commands, interactions, streams or delegates.</summary>
    public IEnumerable<(string name, string value)> ReadableProperties(object vm)
    {
        foreach (var property in vm.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.GetIndexParameters().Length > 0 || property.GetMethod?.IsPublic != true) continue;
            if (property.DeclaringType == typeof(ReactiveObject) || !IsReadable(property.PropertyType) || ListRows.RowType(property.PropertyType) != null) continue;
            string text;
            try
            {
                text = Format(property.GetValue(vm));
            }
            catch (Exception ex)
            {
                text = $"<{ex.GetBaseException().GetType().Name}>";
            }
            yield return (property.Name, text);
        }
    }

    /// <summary>Values, lists and records; with lists, also a list that is disposable (a DynamicData list).</summary>
    private static bool IsReadable(Type type, bool lists = false) =>
        !typeof(Delegate).IsAssignableFrom(type) && !IsCommand(type) && InteractionTypes(type) == null
        && ObservableElement(type) == null && type != typeof(ViewModelActivator) && (lists || !typeof(IDisposable).IsAssignableFrom(type));

    private static bool IsScalar(Type type)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
               || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
    }

    /// <summary>A value as text; a record shows its plain members, one level down.</summary>
    private static string Format(object? value) => Format(value, 0);

    /// <param name="records">A view model shows its plain members too, as a list's row.</param>
    private static string Format(object? value, int depth, bool records = false) => value switch
    {
        null => "null",
        string s => $"\"{s}\"",
        Unit => "()",
        IFormattable f when IsScalar(value.GetType()) => f.ToString(null, CultureInfo.InvariantCulture),
        _ when IsScalar(value.GetType()) => value.ToString() ?? "",
        IEnumerable items => $"[{string.Join(", ", items.Cast<object?>().Take(10).Select(i => Format(i, depth + 1)))}]",
        ReactiveObject when !records => $"<{value.GetType().Name}>",
        _ when depth < 2 => "{" + string.Join(", ", Members(value)
            .Where(m => IsReadable(m.type) && (IsScalar(m.type) || depth == 0))
            .Select(m => $"{m.name}={SafeGet(m.get, depth)}")) + "}",
        _ => $"<{value.GetType().Name}>",
    };

    private static object? SafeValue(Func<object?> get)
    {
        try
        {
            return get();
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static string SafeGet(Func<object?> get, int depth)
    {
        try
        {
            return Format(get(), depth + 1);
        }
        catch (Exception ex)
        {
            return $"<{ex.GetBaseException().GetType().Name}>";
        }
    }

    #endregion

    #region set / run / answer

    /// <summary>
    /// Sets a property or field of the screen (`Prop`) or of a row of its list (`List[i].Member`), as
    /// a text box, a switch or a tap on the row would; the value may be a row the screen lists (`List[i]`).
    /// </summary>
    private void Set(string name, string value)
    {
        var vm = Current ?? throw new InvalidOperationException("No screen.");
        var target = RowReference.Match(name) is { Success: true, Groups: var g } && g[3].Success ? Row(vm, g[1].Value, g[2].Value)! : vm;
        var memberName = name[(name.LastIndexOf('.') + 1)..];
        var property = target.GetType().GetProperty(memberName, BindingFlags.Public | BindingFlags.Instance);
        var field = target.GetType().GetField(memberName, BindingFlags.Public | BindingFlags.Instance);
        var type = property?.PropertyType ?? field?.FieldType ?? throw new ArgumentException($"{target.GetType().Name} has no property {memberName}");
        if (property != null ? property.SetMethod?.IsPublic != true : field!.IsInitOnly) throw new ArgumentException($"{memberName} cannot be set");

        var row = RowReference.Match(value) is { Success: true, Groups: var v } && !v[3].Success ? Row(vm, v[1].Value, v[2].Value) : null;
        if (row != null && !type.IsInstanceOfType(row)) throw new ArgumentException($"{value} is a {row.GetType().Name}, not a {type.Name}");
        var converted = row ?? Convert(value, type);
        if (property != null) property.SetValue(target, converted);
        else field!.SetValue(target, converted);
    }

    private static readonly Regex RowReference = new(@"^(\w+)\[(\d+)\](\.\w+)?$");

    /// <summary>Row i of the screen's list.</summary>
    private object? Row(object vm, string list, string index)
    {
        var member = Lists(vm).FirstOrDefault(m => m.name == list);
        if (member.name == null) throw new ArgumentException($"{vm.GetType().Name} has no list {list}");
        var rows = ListRows.Of(member.get());
        var i = int.Parse(index, CultureInfo.InvariantCulture);
        return i < rows.Count ? rows[i] : throw new ArgumentException($"{list} has {rows.Count} rows");
    }

    /// <summary>Waits (a few seconds at most), as a user waits for a list to fill, until the rows the line names are listed.</summary>
    private async Task WaitForRowsAsync(string line)
    {
        var deadline = DateTime.UtcNow + TimeSpan.FromSeconds(5);
        foreach (var word in line.Split(' ', 2))
        {
            if (RowReference.Match(word) is not { Success: true } row) continue;
            var index = int.Parse(row.Groups[2].Value, CultureInfo.InvariantCulture);
            while (DateTime.UtcNow < deadline && _ui.Invoke(() => Current is { } vm
                       && Lists(vm).FirstOrDefault(l => l.name == row.Groups[1].Value).get is { } get ? ListRows.Of(SafeValue(get)).Count : 0) <= index)
            {
                await Task.Delay(50);
            }
        }
    }

    /// <summary>The screen's lists: its list members, and the streams of lists it shows (the last list each gave).</summary>
    private IEnumerable<(string name, Func<object?> get)> Lists(object vm)
    {
        foreach (var (name, _, get) in Members(vm).Where(m => ListRows.RowType(m.type) != null && IsReadable(m.type, lists: true))) yield return (name, get);
        List<KeyValuePair<(object vm, string name), object?>> streams;
        lock (_gate) streams = _streamRows.Where(r => r.Key.vm == vm).ToList();
        foreach (var ((_, name), rows) in streams) yield return (name, () => rows);
    }

    /// <summary>Runs a command as a tap would (refused while it is disabled, as a greyed-out button), or a public method the screen's view calls.</summary>
    private Task Run(string name, string arg, object? screen = null)
    {
        var vm = screen ?? Current ?? throw new InvalidOperationException("No screen.");
        var member = Members(vm).FirstOrDefault(m => m.name == name && IsCommand(m.type));
        if (member.name == null)
        {
            return ScreenMethods(vm).FirstOrDefault(m => m.Name == name) is { } method
                ? Call(vm, method, arg)
                : throw new ArgumentException($"{vm.GetType().Name} has no command {name}");
        }
        var command = member.get() ?? throw new InvalidOperationException($"{name} is not set");
        var parameterType = ParameterType(command.GetType());
        var parameter = parameterType != null ? Convert(arg, parameterType) : arg.Length == 0 ? null : arg;
        // A greyed-out button: its command cannot execute, or the screen's Is<Button>Enabled says no (FooterButton_Click: IsFooterButtonEnabled).
        if (!((ICommand)command).CanExecute(parameter) || GetMember(vm, "Is" + Regex.Replace(name, "^Cmd_|_?Click$", "") + "Enabled") is false)
        {
            throw new InvalidOperationException($"{name} is disabled now (greyed out)");
        }

        // A ReactiveCommand<TParam, TResult> runs through Execute(param) and is awaited to its end.
        var execute = command.GetType().GetMethod("Execute", BindingFlags.Public | BindingFlags.Instance, new[] { parameterType ?? typeof(object) });
        if (execute != null && parameterType != null)
        {
            return AwaitObservable(execute.Invoke(command, new[] { parameter })!);
        }
        ((ICommand)command).Execute(parameter);
        return Task.CompletedTask;
    }

    /// <summary>The public methods of the screen's own classes that take at most one value.</summary>
    private IEnumerable<MethodInfo> ScreenMethods(object vm) =>
        vm.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => !m.IsSpecialName && m.GetParameters().Length <= 1 && m.Name != "Dispose" && _viewModelAssemblies.Contains(m.DeclaringType!.Assembly));

    private static Task Call(object vm, MethodInfo method, string arg)
    {
        var parameters = method.GetParameters().Select(p => Convert(arg, p.ParameterType)).ToArray();
        return method.Invoke(vm, parameters) as Task ?? Task.CompletedTask;
    }

    private static Type? ParameterType(Type commandType)
    {
        for (var t = commandType; t != null; t = t.BaseType)
        {
            if (t.IsGenericType && t.GetGenericArguments().Length == 2 && t.Name.StartsWith("ReactiveCommand", StringComparison.Ordinal))
            {
                return t.GetGenericArguments()[0];
            }
        }
        return null;
    }

    private static Task AwaitObservable(object observable)
    {
        var elementType = observable.GetType().GetInterfaces()
            .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IObservable<>)).GetGenericArguments()[0];
        var method = typeof(ScreenRunner).GetMethod(nameof(AwaitTyped), BindingFlags.NonPublic | BindingFlags.Static)!.MakeGenericMethod(elementType);
        return (Task)method.Invoke(null, new[] { observable })!;
    }

    private static async Task AwaitTyped<T>(IObservable<T> observable) => await observable.DefaultIfEmpty();

    private void Answer(string name, string value)
    {
        PendingInteraction? pending;
        lock (_gate)
        {
            pending = _pending.FirstOrDefault(p => p.Name == name) ?? (name.Length == 0 ? _pending.FirstOrDefault() : null);
            if (pending != null) _pending.Remove(pending);
        }
        if (pending == null) throw new ArgumentException($"No interaction {name} is waiting");
        // The dialog shown for it (opened above the screen that asks) closes with its answer.
        if (_stack.IndexOf(pending.ViewModel) is var asking and >= 0 && asking < _stack.Count - 1) PopTo(asking);
        pending.Answer.TrySetResult(Convert(value, pending.OutputType));
        Signal();
    }

    private static object? Convert(string text, Type type)
    {
        var target = Nullable.GetUnderlyingType(type) ?? type;
        if (target == typeof(Unit)) return Unit.Default;
        if (target == typeof(string)) return text;
        if (text.Length == 0 || text == "null") return target.IsValueType ? Activator.CreateInstance(target) : null;
        if (target == typeof(bool)) return text is "1" or "yes" or "ok" || bool.Parse(text) ;
        if (target.IsEnum) return Enum.Parse(target, text, ignoreCase: true);
        if (typeof(IConvertible).IsAssignableFrom(target)) return System.Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        return JsonConvert.DeserializeObject(text, target);
    }

    #endregion

    #region screens

    private void Back()
    {
        lock (_gate)
        {
            if (_stack.Count < 2) throw new InvalidOperationException("Nothing to go back to.");
        }
        PopTo(_stack.Count - 2);
    }

    /// <summary>Closes the screens above the one at the index, which shows again.</summary>
    private void PopTo(int index)
    {
        object left, shown;
        lock (_gate)
        {
            left = _stack[^1];
            if (_suspension is { } suspension && _stack.IndexOf(suspension.dialog) > index) Resume();
            _stack.RemoveRange(index + 1, _stack.Count - index - 1);
            shown = _stack[^1];
        }
        Deactivate(left);
        Activate(shown);
    }

    /// <summary>
    /// The phone moves to the next screen on its UI thread after the work that asked for it (so
    /// the next screen is built after the command that asked has returned): a view model by its
    /// name, back one screen for GoBackKey, back to the screen a return key names.
    /// </summary>
    private void OnTransition(object from, string tag)
    {
        lock (_gate) _events.Add($"-> {tag}");
        _ui.Post(_ =>
        {
            if (!ReferenceEquals(Current, from)) return;
            if (FindViewModelType(tag) is { } type)
            {
                ShowHere(_resolve(type, from));
            }
            else if (tag != GoBackKey && ReturnKeys.TryGetValue(tag, out var targets))
            {
                var index = _stack.FindLastIndex(s => targets.Contains(s.GetType().Name));
                if (index >= 0) PopTo(index);
                else ShowHere(_resolve(FindViewModelType(targets[0])!, from));
            }
            else
            {
                if (tag != GoBackKey) lock (_gate) _events.Add($"   ({tag} is no view model: going back)");
                if (_stack.Count > 1) Back();
            }
            Signal();
        }, null);
    }

    private void Close(object vm)
    {
        var index = _stack.IndexOf(vm);
        if (index > 0 && index == _stack.Count - 1) PopTo(index - 1);
        else if (index > 0) lock (_gate)
        {
            if (vm == _suspension?.dialog) Resume();
            _stack.RemoveAt(index);
        }
    }

    /// <summary>
    /// As the phone's dialog host: a dialog opened over a screen whose interaction waits is a
    /// fragment, and the screen's operation is suspended so the dialog's own buttons run.
    /// </summary>
    private void Suspend(object? asking)
    {
        lock (_gate)
        {
            if (Current is not SuicaDialogBaseViewModel dialog || asking is not SuicaBaseViewModel screen
                || _pending.FirstOrDefault(p => p.ViewModel == asking) is not { } waiting) return;
            dialog.IsDialogFragment = true;
            screen.SuspendMethodForIntaraction();
            _suspension = (dialog, screen);
            _suspended.UnionWith(_running.Concat<object>(_executing).Append(waiting));
        }
    }

    /// <summary>The dialog closes: the screen's operation goes on (its interaction still waits for the dialog's answer).</summary>
    private void Resume()
    {
        _suspension!.Value.asking.ResumeMethodForIntaraction();
        _suspension = null;
        _suspended.Clear();
    }

    /// <summary>The phone opens the app with a URL (its scheme's link): the splash starts anew with it.</summary>
    private void LaunchApp(string url)
    {
        var launch = Launch ?? throw new InvalidOperationException("No app to hand the URL to.");
        _ui.Invoke(() =>
        {
            var splash = launch(url);
            object? left;
            lock (_gate)
            {
                left = _stack.LastOrDefault();
                _stack.Clear();
                _events.Add($"-> the app opens with {url}");
            }
            if (left != null) Deactivate(left);
            ShowHere(splash);
        });
    }

    private Type? FindViewModelType(string name) =>
        _viewModelAssemblies.SelectMany(SafeTypes)
            .Where(t => t.Name == name && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(ReactiveObject).IsAssignableFrom(t))
            .OrderBy(t => t.Namespace == "Suica.ViewModel" ? 0 : 1)
            .FirstOrDefault();

    private static IEnumerable<Type> SafeTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            return ex.Types.Where(t => t != null)!;
        }
    }

    /// <summary>What a screen does when it appears: activates the view model, runs its saved callback and its resume command.</summary>
    private void Activate(object vm)
    {
        SetMember(vm, "IsActiveated", true);
        (GetMember(vm, "Activator") as ViewModelActivator)?.Activate();
        OnNext(GetMember(vm, "IsActivatedSubject"), true);
        if (vm.GetType().GetMethod("ExecuteCallback", Type.EmptyTypes)?.Invoke(vm, null) is Task callback)
        {
            Track(callback);
        }
        // The view runs its resume command (Cmd_OnResume, ShowOnResume ...) and its notices (ShowNoticesSequeintial, the main screen's onboarding Cmd_InitializeNotificationJson) each time the screen appears.
        Task[] showing;
        lock (_gate) showing = _running.ToArray();
        foreach (var resume in Members(vm).Where(m => IsCommand(m.type) && (m.name.Contains("OnResume", StringComparison.Ordinal) || m.name.StartsWith("ShowNotices", StringComparison.Ordinal) || m.name == "Cmd_InitializeNotificationJson")))
        {
            Track(ResumeAsync(vm, resume.name, showing));
        }
    }

    /// <summary>Runs a resume command once the work that showed the screen is done, as the phone resumes a screen after the tap that opened it.</summary>
    private async Task ResumeAsync(object vm, string name, Task[] showing)
    {
        await Task.WhenAny(Task.WhenAll(showing));
        await await _ui.RunAsync(() => GetMember(vm, name) is ICommand command && command.CanExecute(null) ? Run(name, "", vm) : Task.CompletedTask);
    }

    private void Deactivate(object vm)
    {
        SetMember(vm, "IsActiveated", false);
        (GetMember(vm, "Activator") as ViewModelActivator)?.Deactivate();
        OnNext(GetMember(vm, "IsActivatedSubject"), false);
    }

    /// <summary>Listens to the view model's transitions and streams, and handles its interactions.</summary>
    private void Attach(object vm)
    {
        lock (_gate)
        {
            if (!_attached.Add(vm)) return;
        }
        foreach (var (name, type, get) in Members(vm))
        {
            object? value;
            try
            {
                value = get();
            }
            catch (Exception)
            {
                continue;
            }
            if (value == null) continue;
            if (InteractionTypes(type) is { } io)
            {
                typeof(ScreenRunner).GetMethod(nameof(HandleInteraction), BindingFlags.NonPublic | BindingFlags.Instance)!
                    .MakeGenericMethod(io).Invoke(this, new[] { vm, name, value });
            }
            else if (value is IReactiveCommand command)
            {
                // A command the app runs itself (from a message, or going on after an answered dialog) is waited for as one `run` starts.
                command.IsExecuting.Subscribe(executing =>
                {
                    lock (_gate) _ = executing ? _executing.Add(command) : _executing.Remove(command);
                    Signal();
                });
            }
            else if (name == "TransitionStream" && value is IObservable<string> transitions)
            {
                transitions.Subscribe(tag => OnTransition(vm, tag));
            }
            else if (ObservableElement(type) is { } element && !IsCommand(type) && name != "TransitionStream")
            {
                typeof(ScreenRunner).GetMethod(nameof(Listen), BindingFlags.NonPublic | BindingFlags.Instance)!
                    .MakeGenericMethod(element).Invoke(this, new[] { vm, name, value });
            }
        }
    }

    private void HandleInteraction<TInput, TOutput>(object vm, string name, Interaction<TInput, TOutput> interaction)
    {
        interaction.RegisterHandler(async context =>
        {
            var pending = new PendingInteraction(vm, name, context.Input, typeof(TOutput));
            lock (_gate)
            {
                _pending.Add(pending);
                if (context.Input is string url && Uri.TryCreate(url, UriKind.Absolute, out var page) && page.Scheme.StartsWith("http")) _pageAsked = url;
                _events.Add($"?? {vm.GetType().Name}.{name}({Format(context.Input)})  -> answer {name} <{typeof(TOutput).Name}>");
            }
            Signal();
            var answer = await pending.Answer.Task;
            context.SetOutput((TOutput)answer!);
        });
    }

    private void Listen<T>(object vm, string name, IObservable<T> stream)
    {
        stream.Subscribe(
            value =>
            {
                // A popup stream carries its text in suicaMessageString, as the screen's dialog would show it.
                var message = name.StartsWith("ShowCmnPopup", StringComparison.Ordinal) ? GetMember(vm, "suicaMessageString") : null;
                lock (_gate)
                {
                    // A stream of lists feeds the list the screen shows: its rows are listed with the screen.
                    if (ListRows.RowType(typeof(T)) != null) _streamRows[(vm, name)] = value;
                    else _events.Add($"!! {name}({Format(value)}){(message != null ? ": " + message : "")}");
                    if (message != null) _popupShownAt = DateTime.UtcNow;
                }
                // A dialog that dismisses itself closes.
                if (name == "DismissStream") _ui.Post(_ => Close(vm), null);
                Signal();
            },
            _ => { });
    }

    #endregion

    #region pages

    /// <summary>A text value of the screen's by its name (a URL the screen holds), or null.</summary>
    private string? ScreenValue(string name) => _ui.Invoke(() =>
        Current is { } vm ? Members(vm).FirstOrDefault(m => m.name == name && m.type == typeof(string)).get?.Invoke() as string : null);

    /// <summary>
    /// Shows a page the phone's browser or web view opened. A page that leads to the app's own
    /// scheme opens the app with that URL. In a web view, a form the screen's values fill (same
    /// names) is filled and sent, and the page's script calls of the screen's methods are made.
    /// </summary>
    private async Task ShowPageAsync(WebPage page)
    {
        _out.WriteLine($"[page {page.Status} {page.Url}]");
        foreach (var line in page.Text) _out.WriteLine($"   | {line}");
        foreach (var form in page.Forms) _out.WriteLine($"   form {form.Method} {form.Action}: {string.Join(", ", form.Inputs.Select(i => i.Type == "hidden" ? i.Name + "=" + i.Value : i.Name))}");
        foreach (var (text, url) in page.Links) _out.WriteLine($"   link {text}: {url}");
        if (page.AppUrl != null)
        {
            LaunchApp(page.AppUrl);
            return;
        }
        foreach (var (method, argument) in page.ScriptCalls)
        {
            if (Current is { } vm && ScreenMethods(vm).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == 1) is { } call)
            {
                _out.WriteLine($"   (the page calls {vm.GetType().Name}.{method})");
                _ui.Invoke(() => Track(Call(vm, call, argument)));
            }
        }
        var visible = page.Forms.FirstOrDefault()?.Inputs.Where(i => i.Type != "hidden").ToList();
        if (visible is { Count: > 0 } && visible.All(i => ScreenValue(i.Name) != null))
        {
            _out.WriteLine("   (the web view fills the form from the screen and sends it)");
            await SubmitAsync(page.Forms[0], "");
        }
    }

    /// <summary>Sends a form: its own values, the screen's of the same names, then the typed ones (name=value&amp;...).</summary>
    private async Task SubmitAsync(WebForm form, string typed)
    {
        var values = form.Inputs.ToDictionary(i => i.Name, i => ScreenValue(i.Name) ?? i.Value);
        foreach (var pair in typed.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            var equals = pair.IndexOf('=');
            values[equals < 0 ? pair : pair[..equals]] = equals < 0 ? "" : Uri.UnescapeDataString(pair[(equals + 1)..]);
        }
        await ShowPageAsync(await _browser.OpenAsync(form.Action.ToString(), form.Method, values));
    }

    #endregion

    #region reflection helpers

    private static IEnumerable<(string name, Type type, Func<object?> get)> Members(object vm)
    {
        var flags = BindingFlags.Public | BindingFlags.Instance;
        foreach (var p in vm.GetType().GetProperties(flags))
        {
            if (p.GetIndexParameters().Length > 0 || p.GetMethod?.IsPublic != true || p.DeclaringType == typeof(ReactiveObject)) continue;
            yield return (p.Name, p.PropertyType, () => p.GetValue(vm));
        }
        foreach (var f in vm.GetType().GetFields(flags))
        {
            yield return (f.Name, f.FieldType, () => f.GetValue(vm));
        }
    }

    private static bool IsCommand(Type type) => typeof(ICommand).IsAssignableFrom(type);

    private static Type[]? InteractionTypes(Type type)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Interaction<,>)) return t.GetGenericArguments();
        }
        return null;
    }

    private static Type? ObservableElement(Type type) =>
        type.GetInterfaces().Append(type).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IObservable<>))?.GetGenericArguments()[0];

    private static object? GetMember(object vm, string name)
    {
        var type = vm.GetType();
        return type.GetProperty(name)?.GetValue(vm) ?? type.GetField(name)?.GetValue(vm);
    }

    private static void SetMember(object vm, string name, object value)
    {
        var property = vm.GetType().GetProperty(name);
        if (property?.SetMethod != null) property.SetValue(vm, value);
    }

    private static void OnNext(object? subject, bool value)
    {
        if (subject is IObserver<bool> observer) observer.OnNext(value);
    }

    #endregion

    private void Track(Task task)
    {
        lock (_gate) _running.Add(task);
        task.ContinueWith(t =>
        {
            if (t.Exception != null) lock (_gate) _events.Add($"! {t.Exception.GetBaseException().Message}");
            Signal();
        }, TaskScheduler.Default);
    }

    private void Signal()
    {
        TaskCompletionSource changed;
        lock (_gate)
        {
            changed = _changed;
            _changed = NewSignal();
        }
        changed.TrySetResult();
    }

    private static TaskCompletionSource NewSignal() => new(TaskCreationOptions.RunContinuationsAsynchronously);

    private static (string head, string rest) Split(string text)
    {
        text = text.Trim();
        var space = text.IndexOf(' ');
        return space < 0 ? (text, "") : (text[..space], text[(space + 1)..].Trim());
    }
}

/// <summary>An interaction the view model raised and waits on, as a dialog on screen.</summary>
public sealed record PendingInteraction(object ViewModel, string Name, object? Input, Type OutputType)
{
    public TaskCompletionSource<object?> Answer { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
}
