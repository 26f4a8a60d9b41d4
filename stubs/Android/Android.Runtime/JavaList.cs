// Stand-in for Android.Runtime.JavaList and JavaDictionary<K, V> of the phone's platform: managed views
// of a java/util list or map in the host object table; items are read back as managed values
// (strings as string, other objects as their peers).
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Java.Interop;

namespace Android.Runtime
{
	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class JavaList : Java.Lang.Object, IList
	{
		public JavaList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		List<object?> Items => JavaHost.ResolveNotNull (Handle).Value as List<object?>
			?? throw new InvalidCastException ("Not a java/util list.");

		public static IList? FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
			handle == IntPtr.Zero ? null : new JavaList (handle, transfer);

		public static IntPtr ToLocalJniHandle (IList? items) =>
			items switch {
				null => IntPtr.Zero,
				JavaList list => JavaHost.NewRef (list.Handle),
				_ => JavaHost.NewRef (JavaHost.ToJava (items)),
			};

		public object? this [int index] {
			get => JavaHost.FromJava (Items [index], typeof (object));
			set => Items [index] = JavaHost.ToJava (value);
		}

		public int Count => Items.Count;
		public bool IsFixedSize => false;
		public bool IsReadOnly => false;
		public bool IsSynchronized => false;
		public object SyncRoot => this;

		public int Add (object? value)
		{
			Items.Add (JavaHost.ToJava (value));
			return Items.Count - 1;
		}

		public void Clear () => Items.Clear ();
		public bool Contains (object? value) => IndexOf (value) >= 0;
		/// <summary>
		/// Only strings and boxed primitives compare by value here; everything else compares by
		/// identity. Java's ArrayList.indexOf uses equals, so there a nested list matches another
		/// list with the same contents.
		/// </summary>
		public int IndexOf (object? value) => Items.FindIndex (v => JavaHost.JavaEquals (v, JavaHost.ToJava (value)));
		public void Insert (int index, object? value) => Items.Insert (index, JavaHost.ToJava (value));
		public void Remove (object? value)
		{
			int k = IndexOf (value);
			if (k >= 0)
				Items.RemoveAt (k);
		}
		public void RemoveAt (int index) => Items.RemoveAt (index);

		public void CopyTo (Array array, int index)
		{
			for (int k = 0; k < Count; k++)
				array.SetValue (this [k], index + k);
		}

		public IEnumerator GetEnumerator ()
		{
			for (int k = 0; k < Count; k++)
				yield return this [k];
		}
	}

	public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
		where K : notnull
	{
		public JavaDictionary (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		JavaMap Map => JavaHost.ResolveNotNull (Handle).Value as JavaMap
			?? throw new InvalidCastException ("Not a java/util map.");

		public static IDictionary<K, V>? FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
			handle == IntPtr.Zero ? null : new JavaDictionary<K, V> (handle, transfer);

		public static IntPtr ToLocalJniHandle (IDictionary<K, V>? dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			if (dictionary is JavaDictionary<K, V> java)
				return JavaHost.NewRef (java.Handle);
			var map = new JavaMap ();
			foreach (var e in dictionary)
				map.Add (new (JavaHost.ToJava (e.Key), JavaHost.ToJava (e.Value)));
			return JavaHost.NewRef (new JavaInstance ("java/util/HashMap", map));
		}

		int Find (K key)
		{
			var k = JavaHost.ToJava (key);
			return Map.FindIndex (e => JavaHost.JavaEquals (e.Key, k));
		}

		public V this [K key] {
			get => TryGetValue (key, out var v) ? v : throw new KeyNotFoundException (key.ToString ());
			set {
				int k = Find (key);
				var entry = new KeyValuePair<object?, object?> (JavaHost.ToJava (key), JavaHost.ToJava (value));
				if (k >= 0)
					Map [k] = entry;
				else
					Map.Add (entry);
			}
		}

		public ICollection<K> Keys => this.Select (e => e.Key).ToList ();
		public ICollection<V> Values => this.Select (e => e.Value).ToList ();
		public int Count => Map.Count;
		public bool IsReadOnly => false;

		public void Add (K key, V value)
		{
			if (Find (key) >= 0)
				throw new ArgumentException ("An item with the same key has already been added.", nameof (key));
			this [key] = value;
		}

		public void Add (KeyValuePair<K, V> item) => Add (item.Key, item.Value);
		public void Clear () => Map.Clear ();
		public bool Contains (KeyValuePair<K, V> item) => TryGetValue (item.Key, out var v) && EqualityComparer<V>.Default.Equals (v, item.Value);
		public bool ContainsKey (K key) => Find (key) >= 0;

		public void CopyTo (KeyValuePair<K, V>[] array, int arrayIndex)
		{
			foreach (var e in this)
				array [arrayIndex++] = e;
		}

		public bool Remove (K key)
		{
			int k = Find (key);
			if (k < 0)
				return false;
			Map.RemoveAt (k);
			return true;
		}

		public bool Remove (KeyValuePair<K, V> item) => Contains (item) && Remove (item.Key);

		public bool TryGetValue (K key, [MaybeNullWhen (false)] out V value)
		{
			int k = Find (key);
			if (k < 0) {
				value = default;
				return false;
			}
			value = (V) JavaHost.FromJava (Map [k].Value, typeof (V))!;
			return true;
		}

		public IEnumerator<KeyValuePair<K, V>> GetEnumerator ()
		{
			// Entries come out in insertion order here. A real java/util/HashMap does not
			// guarantee any iteration order.
			foreach (var e in Map.ToList ())
				yield return new ((K) JavaHost.FromJava (e.Key, typeof (K))!, (V) JavaHost.FromJava (e.Value, typeof (V))!);
		}

		IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
	}
}
