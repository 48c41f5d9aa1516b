// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res: contexts, intents, and the app's resources read from its Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Graphics.Drawables;

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		static readonly Context application = new Context();

		public Res.Resources Resources => Res.Resources.App;

		public string PackageName => Resources.PackageName;

		public Context ApplicationContext => application;

		public string GetString(int resId) => Resources.GetString(resId);

		public void StartActivity(Intent intent) => Instrumentation.ExecStartActivity(intent);
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		readonly Dictionary<string, object> extras = new Dictionary<string, object>();
		string type;

		/// <summary>
		/// The context is ignored in this stub; Android takes the package from it to build the
		/// intent's component name.
		/// </summary>
		public Intent(Context packageContext, System.Type type) { Component = type; }

		public Intent(string action) { Action = action; }

		// The activity class that the intent names; null for an intent to another app.
		public System.Type Component { get; }

		public string Action { get; }

		public Net.Uri Data { get; private set; }

		public IReadOnlyDictionary<string, object> Extras => extras;

		public static Intent CreateChooser(Intent target, string title)
		{
			var chooser = new Intent(ActionChooser);
			chooser.extras[ExtraIntent] = target;
			chooser.extras[ExtraTitle] = title;
			return chooser;
		}

		public Intent PutExtra(string name, string value) { extras[name] = value; return this; }

		public Intent PutExtra(string name, int value) { extras[name] = value; return this; }

		public Intent PutExtra(string name, OS.Bundle value) { extras[name] = value; return this; }

		public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value as string : null;

		public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var value) && value is int i ? i : defaultValue;

		public OS.Bundle GetBundleExtra(string name) => extras.TryGetValue(name, out var value) ? value as OS.Bundle : null;

		/// <summary>
		/// This stub keeps type and data side by side, unlike Android, where SetType clears any
		/// data and SetData clears any type.
		/// </summary>
		public Intent SetType(string type) { this.type = type; return this; }

		public Intent SetData(Net.Uri data) { Data = data; return this; }

		public override string ToString() =>
			string.Join(" ", new object[] { Action ?? Component?.Name, Data, type }.Where(p => p != null)
				.Concat(extras.Select(e => $"{e.Key}=[{e.Value}]")));
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }

		public int Which { get; }
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Portrait = 1
	}

	[Flags]
	public enum ConfigChanges
	{
		Orientation = 128
	}
}

namespace Android.Content.Res
{
	// The app's resources: ids are the const fields of its Resource class, files are under Resources/ beside its assembly.
	public class Resources : Java.Lang.Object
	{
		internal static Resources App;

		readonly string folder;
		readonly Type resource;
		Dictionary<string, XElement> values;

		internal Resources(Assembly app)
		{
			string dir = Path.GetDirectoryName(app.Location);
			folder = Path.Combine(dir, "Resources");
			resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
			PackageName = (string)XDocument.Load(Path.Combine(dir, "Properties", "AndroidManifest.xml")).Root.Attribute("package");
		}

		internal string PackageName { get; }

		public string GetResourceEntryName(int resid) =>
			resource.GetNestedTypes().SelectMany(t => t.GetFields()).FirstOrDefault(f => (int)f.GetValue(null) == resid)?.Name
				?? throw new NotFoundException($"Resource ID #0x{resid:x}");

		/// <summary>
		/// defPackage is ignored here and name must be a bare entry name; Android also resolves a
		/// full "package:type/entry" name.
		/// </summary>
		public int GetIdentifier(string name, string defType, string defPackage) =>
			(int?)resource.GetNestedTypes().FirstOrDefault(t => string.Equals(t.Name, defType, StringComparison.OrdinalIgnoreCase))?.GetField(name)?.GetValue(null) ?? 0;

		XElement Value(int id)
		{
			// Only values/strings.xml is read, so a value kept in any other values file is not
			// found, unlike Android, which merges them all.
			if (values == null)
				values = XDocument.Load(Path.Combine(folder, "values", "strings.xml")).Root.Elements().ToDictionary(e => (string)e.Attribute("name"));
			return values.TryGetValue(GetResourceEntryName(id), out var value) ? value : throw new NotFoundException($"Resource ID #0x{id:x}");
		}

		public string GetString(int id) => Value(id).Value;

		public string[] GetStringArray(int id) => Value(id).Elements("item").Select(e => e.Value).ToArray();

		public Drawable GetDrawable(int id)
		{
			string name = GetResourceEntryName(id);
			if (Directory.GetFiles(Path.Combine(folder, "drawable"), name + ".*").Length == 0)
				throw new NotFoundException($"Resource ID #0x{id:x}");
			return new Drawable(name);
		}

		internal XElement Load(string type, int id) => XDocument.Load(Directory.GetFiles(Path.Combine(folder, type), GetResourceEntryName(id) + ".*").Single()).Root;

		// A layout's or menu's text: a literal, or @string/name.
		internal string Text(string value) =>
			value != null && value.StartsWith("@string/") ? GetString(GetIdentifier(value.Substring(8), "string", PackageName)) : value;

		public class Theme : Java.Lang.Object
		{
		}

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message) { }
		}
	}
}
