// Stand-in for Realms.RealmObject of the Realm .NET database (package "Realm"), which is not served here.
// A model object becomes managed once a Realm holds it: from then on GetValue/SetValue read and write the values the
// Realm keeps for it, and changes raise PropertyChanged. As in Realm, a to-many relation declared `IList<T> X { get; }`
// is created by the database: the constructor gives each such property that is still null an empty list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Realms
{
    public abstract class RealmObject : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object?> _values = new();

        protected RealmObject()
        {
            // Field initializers of the derived class have run already, so a list set here is not overwritten.
            foreach (var property in PersistedProperties(GetType()))
            {
                if (property.CanWrite || !TryGetListItemType(property.PropertyType, out var itemType))
                {
                    continue;
                }
                var backingField = FindBackingField(property);
                if (backingField != null && backingField.GetValue(this) == null)
                {
                    backingField.SetValue(this, Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType)));
                }
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>True while a Realm holds this object.</summary>
        [JsonIgnore]
        public bool IsManaged => Store != null;

        internal RealmStore? Store { get; private set; }

        /// <summary>Reads the value the Realm keeps for a property of this managed object.</summary>
        protected object? GetValue(string propertyName)
        {
            ThrowIfUnmanaged();
            if (_values.TryGetValue(propertyName, out var value))
            {
                return value;
            }
            // An auto property keeps its value in its own backing field.
            var property = GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
            return property == null ? null : FindBackingField(property)?.GetValue(this);
        }

        /// <summary>Writes the value the Realm keeps for a property of this managed object.</summary>
        protected void SetValue(string propertyName, object? value)
        {
            ThrowIfUnmanaged();
            _values[propertyName] = value;
            RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Takes this object (and the objects its relations hold) into a store.</summary>
        internal void Manage(RealmStore store)
        {
            if (Store == store)
            {
                return;
            }
            foreach (var property in PersistedProperties(GetType()))
            {
                var value = property.GetValue(this);
                if (property.CanWrite && FindBackingField(property) == null)
                {
                    // Read while still unmanaged, so a property over GetValue/SetValue hands over its backing field.
                    _values[property.Name] = value;
                }
                foreach (var related in RelatedObjects(value))
                {
                    related.Manage(store);
                }
            }
            Store = store;
        }

        /// <summary>Lets go of this object (and the objects its relations hold), as a removal does.</summary>
        internal void Unmanage()
        {
            if (Store == null)
            {
                return;
            }
            var properties = PersistedProperties(GetType()).ToList();
            var related = properties.SelectMany(p => RelatedObjects(p.GetValue(this))).ToList();
            var kept = new Dictionary<string, object?>(_values);
            Store = null;
            _values.Clear();
            foreach (var property in properties.Where(p => p.CanWrite && kept.ContainsKey(p.Name)))
            {
                // Hand the kept value back to the backing field of a property over GetValue/SetValue.
                property.SetValue(this, kept[property.Name]);
            }
            foreach (var r in related)
            {
                r.Unmanage();
            }
        }

        internal static IEnumerable<PropertyInfo> PersistedProperties(Type type)
            => type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.DeclaringType != typeof(RealmObject) && p.CanRead && p.GetIndexParameters().Length == 0);

        internal static bool TryGetListItemType(Type type, out Type itemType)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>))
            {
                itemType = type.GetGenericArguments()[0];
                return true;
            }
            itemType = typeof(object);
            return false;
        }

        private static IEnumerable<RealmObject> RelatedObjects(object? value)
            => value switch
            {
                RealmObject related => new[] { related },
                IList list => list.OfType<RealmObject>(),
                _ => Enumerable.Empty<RealmObject>(),
            };

        private static FieldInfo? FindBackingField(PropertyInfo property)
        {
            for (var type = property.DeclaringType; type != null; type = type.BaseType)
            {
                var field = type.GetField($"<{property.Name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        private void ThrowIfUnmanaged()
        {
            if (Store == null)
            {
                throw new InvalidOperationException("This object is not managed by a Realm.");
            }
        }
    }
}
