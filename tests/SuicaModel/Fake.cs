using System.Reflection;

namespace Suica.Tests.SuicaModel;

/// <summary>
/// A test double for an interface: every call goes to one handler, given the member name, the
/// arguments and the return type.
/// </summary>
public class Fake<T> : DispatchProxy where T : class
{
    private Func<string, object?[], Type, object?> _handler = null!;

    public static T Create(Func<string, object?[], Type, object?> handler)
    {
        var proxy = Create<T, Fake<T>>();
        ((Fake<T>)(object)proxy)._handler = handler;
        return proxy;
    }

    protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
        => _handler(targetMethod!.Name, args ?? [], targetMethod.ReturnType);
}
