using System.Collections;
using System.Globalization;
using System.Reactive;
using System.Reactive.Linq;
using System.Reflection;
using System.Windows.Input;
using Newtonsoft.Json;
using ReactiveUI;

namespace Suica.Start;

/// <summary>
/// Does the phone's part for any view model, with no code per screen: shows the current screen as
/// text, sets properties, runs commands, answers interactions as a dialog would, and follows each
/// view model's TransitionStream to the next view model, resolved from the app's container.
/// </summary>
public sealed class ScreenRunner
{
    private const string GoBackKey = "GoBackKey";

    private readonly Func<Type, object> _resolve;
    private readonly IReadOnlyList<Assembly> _viewModelAssemblies;
    private readonly TextWriter _out;
    private readonly object _gate = new();
    private readonly List<object> _stack = new();
    private readonly List<PendingInteraction> _pending = new();
    private readonly List<Task> _running = new();
    private readonly HashSet<object> _attached = new(ReferenceEqualityComparer.Instance);
    private readonly List<string> _events = new();
    private TaskCompletionSource _changed = NewSignal();

    /// <summary>How long a line may keep running before the prompt comes back anyway.</summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);

    /// <summary>
    /// How long a popup stays on screen before the screen behind it takes a tap again, as a
    /// dialog must be closed first (the view models release their busy guard 500 ms after an error).
    /// </summary>
    public TimeSpan PopupTime { get; set; } = TimeSpan.FromMilliseconds(600);

    private DateTime _popupShownAt = DateTime.MinValue;

    public ScreenRunner(Func<Type, object> resolve, IEnumerable<Assembly> viewModelAssemblies, TextWriter output)
    {
        _resolve = resolve;
        _viewModelAssemblies = viewModelAssemblies.ToList();
        _out = output;
    }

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
    public void Show(object viewModel)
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
        try
        {
            switch (verb)
            {
                case "quit":
                case "exit":
                    return false;
                case "show":
                    break;
                case "set":
                    {
                        var (name, value) = Split(rest);
                        Set(name, value);
                        break;
                    }
                case "run":
                    {
                        var (name, arg) = Split(rest);
                        var popupLeft = _popupShownAt + PopupTime - DateTime.UtcNow;
                        if (popupLeft > TimeSpan.Zero) await Task.Delay(popupLeft);
                        Track(Run(name, arg));
                        break;
                    }
                case "answer":
                    {
                        var (name, value) = Split(rest);
                        Answer(name, value);
                        break;
                    }
                case "open":
                    Show(_resolve(FindViewModelType(rest) ?? throw new ArgumentException($"No view model named {rest}")));
                    break;
                case "back":
                    Back();
                    break;
                default:
                    _out.WriteLine($"? unknown command '{verb}'. Commands: show, set Prop value, run Command [arg], answer Interaction value, open ViewModel, back, quit");
                    return true;
            }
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

    /// <summary>Waits until nothing runs, or an interaction waits for its answer.</summary>
    public async Task WaitUntilQuietAsync()
    {
        var deadline = DateTime.UtcNow + Timeout;
        while (DateTime.UtcNow < deadline)
        {
            Task signal;
            lock (_gate)
            {
                _running.RemoveAll(t => t.IsCompleted);
                if (_running.Count == 0 || _pending.Count > 0) break;
                signal = _changed.Task;
            }
            await Task.WhenAny(signal, Task.Delay(200));
        }
        // Lets continuations that were already scheduled (a transition right after a command) land.
        await Task.Delay(50);
    }

    #region screen text

    public void Print()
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
        var commands = Members(vm).Where(m => IsCommand(m.type)).Select(m => m.name).ToList();
        if (commands.Count > 0) _out.WriteLine($"   commands: {string.Join(", ", commands)}");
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
            if (property.DeclaringType == typeof(ReactiveObject) || !IsReadable(property.PropertyType)) continue;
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

    private static bool IsReadable(Type type) =>
        !typeof(Delegate).IsAssignableFrom(type) && !IsCommand(type) && InteractionTypes(type) == null
        && ObservableElement(type) == null && type != typeof(ViewModelActivator) && !typeof(IDisposable).IsAssignableFrom(type);

    private static bool IsScalar(Type type)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
               || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
    }

    /// <summary>A value as text; a record shows its plain members, one level down.</summary>
    private static string Format(object? value) => Format(value, 0);

    private static string Format(object? value, int depth) => value switch
    {
        null => "null",
        string s => $"\"{s}\"",
        Unit => "()",
        IFormattable f when IsScalar(value.GetType()) => f.ToString(null, CultureInfo.InvariantCulture),
        _ when IsScalar(value.GetType()) => value.ToString() ?? "",
        IEnumerable items => $"[{string.Join(", ", items.Cast<object?>().Take(10).Select(i => Format(i, depth + 1)))}]",
        ReactiveObject => $"<{value.GetType().Name}>",
        _ when depth < 2 => "{" + string.Join(", ", value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0 && IsReadable(p.PropertyType) && (IsScalar(p.PropertyType) || depth == 0))
            .Select(p => $"{p.Name}={SafeGet(p, value, depth)}")) + "}",
        _ => $"<{value.GetType().Name}>",
    };

    private static string SafeGet(PropertyInfo property, object owner, int depth)
    {
        try
        {
            return Format(property.GetValue(owner), depth + 1);
        }
        catch (Exception ex)
        {
            return $"<{ex.GetBaseException().GetType().Name}>";
        }
    }

    #endregion

    #region set / run / answer

    private void Set(string name, string value)
    {
        var vm = Current ?? throw new InvalidOperationException("No screen.");
        var property = vm.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance)
                       ?? throw new ArgumentException($"{vm.GetType().Name} has no property {name}");
        if (property.SetMethod?.IsPublic != true) throw new ArgumentException($"{name} cannot be set");
        property.SetValue(vm, Convert(value, property.PropertyType));
    }

    private Task Run(string name, string arg)
    {
        var vm = Current ?? throw new InvalidOperationException("No screen.");
        var member = Members(vm).FirstOrDefault(m => m.name == name && IsCommand(m.type));
        if (member.name == null) throw new ArgumentException($"{vm.GetType().Name} has no command {name}");
        var command = member.get() ?? throw new InvalidOperationException($"{name} is not set");

        // A ReactiveCommand<TParam, TResult> runs through Execute(param) and is awaited to its end.
        var execute = command.GetType().GetMethod("Execute", BindingFlags.Public | BindingFlags.Instance, new[] { ParameterType(command.GetType()) ?? typeof(object) });
        if (execute != null && ParameterType(command.GetType()) is { } parameterType)
        {
            var observable = execute.Invoke(command, new[] { Convert(arg, parameterType) })!;
            return AwaitObservable(observable);
        }
        var plain = (ICommand)command;
        var parameter = arg.Length == 0 ? null : arg;
        if (!plain.CanExecute(parameter)) throw new InvalidOperationException($"{name} cannot run now");
        plain.Execute(parameter);
        return Task.CompletedTask;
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
        object? left, shown;
        lock (_gate)
        {
            if (_stack.Count < 2) throw new InvalidOperationException("Nothing to go back to.");
            left = _stack[^1];
            _stack.RemoveAt(_stack.Count - 1);
            shown = _stack[^1];
        }
        Deactivate(left);
        Activate(shown);
    }

    private void OnTransition(object from, string tag)
    {
        lock (_gate) _events.Add($"-> {tag}");
        if (!ReferenceEquals(Current, from)) return;
        if (FindViewModelType(tag) is { } type)
        {
            Show(ResolveOutsideCommand(type));
        }
        else
        {
            // GoBackKey and the other pop-stack keys go back to the screen before.
            if (tag != GoBackKey) lock (_gate) _events.Add($"   ({tag} is no view model: going back)");
            if (_stack.Count > 1) Back();
        }
        Signal();
    }

    /// <summary>
    /// The phone builds the next screen after the command that asked for it has returned. A synchronous
    /// command runs inside Rx's current-thread queue, where values the command has just pushed are not
    /// delivered yet, so the screen is built on another thread there; the command waits for it.
    /// </summary>
    private object ResolveOutsideCommand(Type type) =>
        System.Reactive.Concurrency.CurrentThreadScheduler.IsScheduleRequired ? _resolve(type)
            : Task.Factory.StartNew(() => _resolve(type), CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default).GetAwaiter().GetResult();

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

    /// <summary>What a screen does when it appears: activates the view model and runs its saved callback.</summary>
    private void Activate(object vm)
    {
        SetMember(vm, "IsActiveated", true);
        (GetMember(vm, "Activator") as ViewModelActivator)?.Activate();
        OnNext(GetMember(vm, "IsActivatedSubject"), true);
        if (vm.GetType().GetMethod("ExecuteCallback", Type.EmptyTypes)?.Invoke(vm, null) is Task callback)
        {
            Track(callback);
        }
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
                    _events.Add($"!! {name}({Format(value)}){(message != null ? ": " + message : "")}");
                    if (message != null) _popupShownAt = DateTime.UtcNow;
                }
                Signal();
            },
            _ => { });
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
