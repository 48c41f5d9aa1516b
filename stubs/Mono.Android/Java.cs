// Stand-in for Xamarin.Android's Java bridge (Java.Lang, Java.Interop, Android.Runtime): .NET objects stand for the Java peers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Java.Lang
{
	public class Object
	{
		IntPtr handle;

		// The JNI handle of the peer: here a weak handle to the .NET object itself.
		public IntPtr Handle => handle != IntPtr.Zero ? handle : handle = GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak));

		internal static Object GetObject(IntPtr handle) => (Object)GCHandle.FromIntPtr(handle).Target;

		public static implicit operator Object(string value) => value == null ? null : new String(value);
	}

	sealed class String : Object
	{
		readonly string value;

		public String(string value) { this.value = value; }

		public override bool Equals(object obj) => obj is String other && other.value == value;

		public override int GetHashCode() => value.GetHashCode();

		public override string ToString() => value;
	}

	public class Runtime
	{
		public static Runtime GetRuntime() => new Runtime();

		public long MaxMemory() => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
	}
}

namespace Java.Interop
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ExportFieldAttribute : Attribute
	{
		public ExportFieldAttribute(string name) { Name = name; }

		public string Name { get; }
	}
}

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}

	// Classes and methods are found by their Java names; a call runs the getter of the same name on the peer (getByteCount: ByteCount).
	public static class JNIEnv
	{
		static readonly List<string> names = new List<string> { null };

		static IntPtr Register(string name)
		{
			lock (names)
			{
				int index = names.IndexOf(name);
				if (index < 0)
				{
					names.Add(name);
					index = names.Count - 1;
				}
				return (IntPtr)index;
			}
		}

		public static IntPtr FindClass(string classname) => Register(classname);

		public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Register(name);

		public static int CallIntMethod(IntPtr jobject, IntPtr jmethod)
		{
			var target = Java.Lang.Object.GetObject(jobject);
			string name;
			lock (names)
				name = names[(int)jmethod];
			return (int)target.GetType().GetProperty(name.Substring(3)).GetValue(target);
		}
	}
}
