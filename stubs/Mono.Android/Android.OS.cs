// Stand-in for Android.OS, Android.Util, Android.Net and Android.Provider: Bundle, Parcel, LruCache, Uri, Browser.
using System.Collections.Generic;
using Java.Lang;

namespace Android.OS
{
	public class Bundle : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void PutParcelableArray(string key, IParcelable[] value) => values[key] = value;

		/// <summary>
		/// A value of another type under key throws InvalidCastException here, where Android logs a
		/// warning and returns null.
		/// </summary>
		public IParcelable[] GetParcelableArray(string key) => values.TryGetValue(key, out var value) ? (IParcelable[])value : null;
	}

	[System.Flags]
	public enum ParcelableWriteFlags
	{
		None = 0
	}

	public interface IParcelable
	{
		int DescribeContents();

		void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
	}

	public interface IParcelableCreator
	{
		Object CreateFromParcel(Parcel source);

		Object[] NewArray(int size);
	}

	// Reads back what was written, in order.
	public class Parcel : Object
	{
		readonly List<string> data = new List<string>();
		int position;

		public static Parcel Obtain() => new Parcel();

		public void WriteString(string val) => data.Add(val);

		public string ReadString() => position < data.Count ? data[position++] : null;
	}
}

namespace Android.Util
{
	// Keeps at most maxSize (as SizeOf counts) and drops the least recently used entries beyond it.
	public class LruCache : Object
	{
		readonly List<KeyValuePair<Object, Object>> entries = new List<KeyValuePair<Object, Object>>();
		readonly int maxSize;
		int size;

		public LruCache(int maxSize) { this.maxSize = maxSize; }

		protected virtual int SizeOf(Object key, Object value) => 1;

		public Object Get(Object key)
		{
			lock (entries)
			{
				int index = entries.FindIndex(e => e.Key.Equals(key));
				if (index < 0)
					return null;
				var entry = entries[index];
				entries.RemoveAt(index);
				entries.Add(entry);
				return entry.Value;
			}
		}

		public Object Put(Object key, Object value)
		{
			// A null key or value is accepted here, where Android's LruCache throws
			// NullPointerException.
			lock (entries)
			{
				var previous = Get(key);
				if (previous != null)
				{
					entries.RemoveAt(entries.Count - 1);
					size -= SizeOf(key, previous);
				}
				entries.Add(new KeyValuePair<Object, Object>(key, value));
				size += SizeOf(key, value);
				while (size > maxSize && entries.Count > 0)
				{
					size -= SizeOf(entries[0].Key, entries[0].Value);
					entries.RemoveAt(0);
				}
				return previous;
			}
		}
	}
}

namespace Android.Net
{
	public class Uri : Object
	{
		readonly string uriString;

		Uri(string uriString) { this.uriString = uriString; }

		public static Uri Parse(string uriString) => new Uri(uriString);

		public override string ToString() => uriString;
	}
}

namespace Android.Provider
{
	public static class Browser
	{
		public const string ExtraApplicationId = "com.android.browser.application_id";
	}
}
