using System.Collections;
using DynamicData;

namespace Suica.App
{
    /// <summary>The rows of a list a screen shows: a collection's items, or a DynamicData list's Items.</summary>
    public static class ListRows
    {
        /// <summary>The type of a list's rows; null for text, lists of plain numbers and anything else.</summary>
        public static Type? RowType(Type type) =>
            type == typeof(string) ? null
                : type.GetInterfaces().Append(type)
                    .Where(i => i.IsGenericType && (i.GetGenericTypeDefinition() == typeof(IEnumerable<>) || i.GetGenericTypeDefinition() == typeof(IObservableList<>)))
                    .Select(i => i.GetGenericArguments()[0]).FirstOrDefault(t => !t.IsPrimitive);

        public static IReadOnlyList<object?> Of(object? list) =>
            (list is IEnumerable items ? items : list?.GetType().GetProperty("Items")?.GetValue(list) as IEnumerable)?.Cast<object?>().ToList()
            ?? new List<object?>();
    }
}
