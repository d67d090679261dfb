// Stands in for Foundation.NSArray, NSArray<T>, NSMutableArray, NSDictionary, NSDictionary<K,V>,
// NSMutableDictionary, NSIndexSet and NSMutableIndexSet of Apple's platform assembly: collections
// of NSObjects kept in managed lists and dictionaries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObjCRuntime;

namespace Foundation
{
    [Register ("NSArray", true)]
    public class NSArray : NSObject, IEnumerable<NSObject>
    {
        internal readonly List<NSObject> items = new List<NSObject> ();

        public NSArray ()
        {
        }

        protected NSArray (NSObjectFlag t) : base (t)
        {
        }

        protected internal NSArray (NativeHandle handle) : base (handle)
        {
        }

        internal IReadOnlyList<NSObject> Items => items;

        public nuint Count => (nuint) items.Count;

        public static NSArray FromNSObjects (params NSObject [] items) => FromNSObjects<NSObject> (items);

        public static NSArray FromNSObjects<T> (params T [] items) where T : class, INativeObject
        {
            var array = new NSArray ();
            if (items is not null) {
                foreach (var item in items)
                    array.items.Add (item as NSObject ?? (item is null ? NSNull.Null : Runtime.GetNSObject (item.Handle)));
            }
            return array;
        }

        public static NSArray FromNSObjects (int count, params NSObject [] items) => FromNSObjects (items.Take (count).ToArray ());

        public static NSArray FromObjects (params object [] items)
        {
            var array = new NSArray ();
            if (items is not null) {
                foreach (var item in items)
                    array.items.Add (item is null ? NSNull.Null : NSObject.FromObject (item));
            }
            return array;
        }

        public static NSArray FromStrings (params string [] items)
        {
            var array = new NSArray ();
            if (items is not null) {
                foreach (var item in items)
                    array.items.Add (item is null ? NSNull.Null : new NSString (item));
            }
            return array;
        }

        public static NSArray FromStrings (IReadOnlyList<string> items) => FromStrings (items?.ToArray ());

        public static T [] ArrayFromHandle<T> (NativeHandle handle) where T : class, INativeObject
        {
            var array = Runtime.GetNSObject (handle) as NSArray;
            return array?.items.OfType<T> ().ToArray ();
        }

        public static string [] StringArrayFromHandle (NativeHandle handle)
        {
            var array = Runtime.GetNSObject (handle) as NSArray;
            return array?.items.Select (item => item is NSNull ? null : item?.ToString ()).ToArray ();
        }

        public T GetItem<T> (nuint index) where T : class, INativeObject => items [(int) index] as T;

        public NativeHandle ValueAt (nuint index) => items [(int) index].GetHandle ();

        public nuint IndexOf (NSObject obj)
        {
            var index = items.FindIndex (item => item is not null && (ReferenceEquals (item, obj) || item.Equals ((object) obj)));
            // A missing object gives nuint.MaxValue here, whereas Foundation reports NSNotFound,
            // which is nint.MaxValue when read as nuint.
            return index < 0 ? nuint.MaxValue : (nuint) index;
        }

        public bool Contains (NSObject obj) => IndexOf (obj) != nuint.MaxValue;

        public NSObject this [nint index] => items [(int) index];

        public IEnumerator<NSObject> GetEnumerator () => items.GetEnumerator ();

        IEnumerator IEnumerable.GetEnumerator () => items.GetEnumerator ();

        /// <summary>
        /// This stub writes the items on one line as (a, b), while Foundation's description puts
        /// each item on its own indented line.
        /// </summary>
        public override string Description => "(" + string.Join (", ", items.Select (item => item?.ToString ())) + ")";
    }

    [Register ("NSArray", true)]
    public sealed class NSArray<TValue> : NSArray, IEnumerable<TValue> where TValue : class, INativeObject
    {
        public NSArray ()
        {
        }

        public static NSArray<TValue> FromNSObjects (params TValue [] items)
        {
            var array = new NSArray<TValue> ();
            foreach (var item in items)
                array.items.Add (item as NSObject);
            return array;
        }

        public new TValue this [nint index] => items [(int) index] as TValue;

        public new IEnumerator<TValue> GetEnumerator () => items.OfType<TValue> ().GetEnumerator ();
    }

    [Register ("NSMutableArray", true)]
    public class NSMutableArray : NSArray
    {
        public NSMutableArray ()
        {
        }

        /// <summary>
        /// The capacity is ignored in this stub, and the array starts empty just as it does in
        /// Foundation.
        /// </summary>
        public NSMutableArray (nuint capacity)
        {
        }

        public void Add (NSObject obj) => items.Add (obj ?? throw new ArgumentNullException (nameof (obj)));

        public void AddObjects (params NSObject [] source)
        {
            foreach (var item in source)
                Add (item);
        }

        /// <summary>
        /// Unlike Add, Insert and ReplaceObject store a null here without any check, while a
        /// Foundation array cannot hold nil.
        /// </summary>
        public void Insert (NSObject obj, nint index) => items.Insert ((int) index, obj);

        public void RemoveObject (nint index) => items.RemoveAt ((int) index);

        public void RemoveAllObjects () => items.Clear ();

        public void ReplaceObject (nint index, NSObject withObject) => items [(int) index] = withObject;
    }

    [Register ("NSMutableArray", true)]
    public sealed class NSMutableArray<TValue> : NSMutableArray, IEnumerable<TValue> where TValue : class, INativeObject
    {
        public NSMutableArray ()
        {
        }

        public void Add (TValue obj) => base.Add (obj as NSObject);

        public new TValue this [nint index] => items [(int) index] as TValue;

        public new IEnumerator<TValue> GetEnumerator () => items.OfType<TValue> ().GetEnumerator ();
    }

    [Register ("NSDictionary", true)]
    public class NSDictionary : NSObject, IEnumerable<KeyValuePair<NSObject, NSObject>>
    {
        internal readonly List<KeyValuePair<NSObject, NSObject>> entries = new List<KeyValuePair<NSObject, NSObject>> ();

        public NSDictionary ()
        {
        }

        protected internal NSDictionary (NativeHandle handle) : base (handle)
        {
        }

        public NSDictionary (NSObject first, NSObject second, params NSObject [] args)
        {
            SetEntry (first, second);
            for (int i = 0; i + 1 < args.Length; i += 2)
                SetEntry (args [i], args [i + 1]);
        }

        public NSDictionary (object first, object second, params object [] args)
        {
            SetEntry (NSObject.FromObject (first), NSObject.FromObject (second));
            for (int i = 0; i + 1 < args.Length; i += 2)
                SetEntry (NSObject.FromObject (args [i]), NSObject.FromObject (args [i + 1]));
        }

        public static NSDictionary FromObjectAndKey (NSObject obj, NSObject key)
        {
            var dictionary = new NSDictionary ();
            dictionary.SetEntry (key, obj);
            return dictionary;
        }

        public static NSDictionary FromObjectsAndKeys (NSObject [] objects, NSObject [] keys)
        {
            var dictionary = new NSDictionary ();
            // Arrays of unequal length are paired only up to the shorter one in this stub, while
            // the real method throws ArgumentException when the sizes differ.
            for (int i = 0; i < objects.Length && i < keys.Length; i++)
                dictionary.SetEntry (keys [i], objects [i]);
            return dictionary;
        }

        int IndexOfKey (NSObject key) => key is null ? -1 : entries.FindIndex (entry => entry.Key is not null && (ReferenceEquals (entry.Key, key) || entry.Key.Equals ((object) key)));

        internal void SetEntry (NSObject key, NSObject value)
        {
            var index = IndexOfKey (key);
            if (value is null) {
                if (index >= 0)
                    entries.RemoveAt (index);
                return;
            }
            if (index >= 0)
                entries [index] = new KeyValuePair<NSObject, NSObject> (key, value);
            else
                entries.Add (new KeyValuePair<NSObject, NSObject> (key, value));
        }

        public nuint Count => (nuint) entries.Count;

        public NSObject [] Keys => entries.Select (entry => entry.Key).ToArray ();

        public NSObject [] Values => entries.Select (entry => entry.Value).ToArray ();

        public NSObject ObjectForKey (NSObject key)
        {
            var index = IndexOfKey (key);
            return index < 0 ? null : entries [index].Value;
        }

        public bool ContainsKey (NSObject key) => IndexOfKey (key) >= 0;

        public bool TryGetValue (NSObject key, out NSObject value)
        {
            value = ObjectForKey (key);
            return value is not null;
        }

        /// <summary>
        /// In this stub, setting through these indexers stores the entry even on an immutable
        /// NSDictionary, and a null value removes the key, whereas the real NSDictionary setter
        /// throws NotSupportedException.
        /// </summary>
        public virtual NSObject this [NSObject key] {
            get => ObjectForKey (key);
            set => SetEntry (key, value);
        }

        public virtual NSObject this [NSString key] {
            get => ObjectForKey (key);
            set => SetEntry (key, value);
        }

        public virtual NSObject this [string key] {
            get => ObjectForKey (new NSString (key));
            set => SetEntry (new NSString (key), value);
        }

        public IEnumerator<KeyValuePair<NSObject, NSObject>> GetEnumerator () => entries.GetEnumerator ();

        IEnumerator IEnumerable.GetEnumerator () => entries.GetEnumerator ();
    }

    [Register ("NSDictionary", true)]
    public sealed class NSDictionary<TKey, TValue> : NSDictionary where TKey : class, INativeObject where TValue : class, INativeObject
    {
        public NSDictionary ()
        {
        }

        public TValue this [TKey key] {
            get => ObjectForKey (key as NSObject) as TValue;
        }
    }

    [Register ("NSMutableDictionary", true)]
    public class NSMutableDictionary : NSDictionary
    {
        public NSMutableDictionary ()
        {
        }

        public static new NSMutableDictionary FromObjectAndKey (NSObject obj, NSObject key)
        {
            var dictionary = new NSMutableDictionary ();
            dictionary.SetEntry (key, obj);
            return dictionary;
        }

        public void Add (NSObject key, NSObject value) => SetEntry (key, value);

        public void Remove (NSObject key) => SetEntry (key, null);

        public void RemoveAllObjects () => entries.Clear ();
    }

    [Register ("NSIndexSet", true)]
    public class NSIndexSet : NSObject, IEnumerable<nuint>
    {
        internal readonly SortedSet<nuint> indexes = new SortedSet<nuint> ();

        public NSIndexSet ()
        {
        }

        public NSIndexSet (nuint index)
        {
            indexes.Add (index);
        }

        public NSIndexSet (int index)
        {
            indexes.Add ((nuint) index);
        }

        public static NSIndexSet FromArray (int [] items)
        {
            var set = new NSIndexSet ();
            foreach (var item in items)
                set.indexes.Add ((nuint) item);
            return set;
        }

        public nuint Count => (nuint) indexes.Count;

        /// <summary>
        /// An empty set gives nuint.MaxValue for FirstIndex and LastIndex here, whereas Foundation
        /// returns NSNotFound, which is nint.MaxValue.
        /// </summary>
        public nuint FirstIndex => indexes.Count == 0 ? nuint.MaxValue : indexes.Min;

        public nuint LastIndex => indexes.Count == 0 ? nuint.MaxValue : indexes.Max;

        public bool Contains (nuint index) => indexes.Contains (index);

        public bool Contains (int index) => index >= 0 && indexes.Contains ((nuint) index);

        public nuint [] ToArray () => indexes.ToArray ();

        public IEnumerator<nuint> GetEnumerator () => indexes.GetEnumerator ();

        IEnumerator IEnumerable.GetEnumerator () => indexes.GetEnumerator ();
    }

    [Register ("NSMutableIndexSet", true)]
    public class NSMutableIndexSet : NSIndexSet
    {
        public NSMutableIndexSet ()
        {
        }

        public void Add (nuint index) => indexes.Add (index);

        public void Add (NSIndexSet other)
        {
            foreach (var index in other.indexes)
                indexes.Add (index);
        }

        public void Remove (nuint index) => indexes.Remove (index);

        public void Clear () => indexes.Clear ();
    }
}
