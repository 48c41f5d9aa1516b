// Stand-in for Android.Views: views, menus, and inflation of the app's layouts (Resources/layout) and menus (Resources/menu).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Gone = 8
	}

	[Flags]
	public enum GravityFlags
	{
		Start = 8388611
	}

	public class View : Java.Lang.Object
	{
		internal Activity ContextMenuOwner;

		public View(Context context) { Context = context; }

		public Context Context { get; }

		public int Id { get; set; } = -1;

		public ViewStates Visibility { get; set; }

		public Java.Lang.Object Tag { get; set; }

		public ViewGroup Parent { get; internal set; }

		public Graphics.Drawables.Drawable Background { get; private set; }

		public event EventHandler Click;

		public event EventHandler<TouchEventArgs> Touch;

		public void SetBackgroundResource(int resid) => Background = Context.Resources.GetDrawable(resid);

		public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

		internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		public bool DispatchTouchEvent()
		{
			Touch?.Invoke(this, new TouchEventArgs());
			return Touch != null;
		}

		// On a view registered for a context menu: the activity fills the menu, and the item chosen goes to OnContextItemSelected.
		public bool ShowContextMenu()
		{
			if (ContextMenuOwner == null)
				return false;
			var owner = ContextMenuOwner;
			var menu = new Menu(item =>
			{
				Instrumentation.ContextMenu = null;
				return owner.OnContextItemSelected(item);
			});
			owner.OnCreateContextMenu(menu, this, null);
			Instrumentation.ContextMenu = menu;
			return true;
		}

		public override string ToString() => Background?.ToString() ?? "";

		public class TouchEventArgs : EventArgs
		{
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public int ChildCount => children.Count;

		public View GetChildAt(int index) => children[index];

		public void AddView(View child)
		{
			children.Add(child);
			child.Parent = this;
		}

		/// <summary>
		/// Children keep their Parent here, unlike Android, where removeAllViews detaches them so
		/// getParent gives null.
		/// </summary>
		public void RemoveAllViews() => children.Clear();

		internal override View FindViewTraversal(int id) =>
			base.FindViewTraversal(id) ?? children.Select(c => c.FindViewTraversal(id)).FirstOrDefault(v => v != null);
	}

	public class Window
	{
		public View DecorView { get; internal set; }
	}

	public interface IMenuItem
	{
		int ItemId { get; }
	}

	public interface IMenu
	{
		int Size();

		IMenuItem GetItem(int index);

		bool PerformIdentifierAction(int id, int flags);
	}

	public interface IContextMenu : IMenu
	{
	}

	public interface IContextMenuContextMenuInfo
	{
	}

	class Menu : Java.Lang.Object, IContextMenu
	{
		readonly List<MenuItem> items = new List<MenuItem>();
		readonly Func<IMenuItem, bool> selected;

		public Menu(Func<IMenuItem, bool> selected) { this.selected = selected; }

		public void Add(int itemId, string title) => items.Add(new MenuItem { ItemId = itemId, Title = title });

		public int Size() => items.Count;

		public IMenuItem GetItem(int index) => items[index];

		public bool PerformIdentifierAction(int id, int flags)
		{
			var item = items.FirstOrDefault(i => i.ItemId == id);
			return item != null && selected(item);
		}

		public override string ToString() => string.Join(" | ", items.Select(i => i.Title));
	}

	class MenuItem : Java.Lang.Object, IMenuItem
	{
		public int ItemId { get; set; }

		public string Title { get; set; }
	}

	public class MenuInflater
	{
		readonly Context context;

		public MenuInflater(Context context) { this.context = context; }

		public void Inflate(int menuRes, IMenu menu)
		{
			XNamespace android = "http://schemas.android.com/apk/res/android";
			var res = context.Resources;
			foreach (var item in res.Load("menu", menuRes).Elements("item"))
				((Menu)menu).Add(res.GetIdentifier(((string)item.Attribute(android + "id")).Substring(5), "id", res.PackageName), res.Text((string)item.Attribute(android + "title")));
		}
	}

	// An element's last dotted segment names the view class; android:id, android:text and android:src are read.
	public class LayoutInflater
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		static readonly Dictionary<string, Type> views = typeof(View).Assembly.GetTypes()
			.Where(t => typeof(View).IsAssignableFrom(t)).ToDictionary(t => t.Name);

		readonly Context context;

		public LayoutInflater(Context context) { this.context = context; }

		/// <summary>
		/// Returns the inflated view even when root is given and the view is added to it, unlike
		/// Android's inflate(resource, root), which then returns root.
		/// </summary>
		public View Inflate(int resource, ViewGroup root)
		{
			var view = Build(context.Resources.Load("layout", resource));
			root?.AddView(view);
			return view;
		}

		View Build(XElement element)
		{
			var res = context.Resources;
			var view = (View)Activator.CreateInstance(views[element.Name.LocalName.Split('.').Last()], context);
			string id = (string)element.Attribute(android + "id");
			if (id != null)
				view.Id = res.GetIdentifier(id.Substring(id.IndexOf('/') + 1), "id", res.PackageName);
			if (element.Attribute(android + "text") is XAttribute text)
				((TextView)view).Text = res.Text(text.Value);
			if (element.Attribute(android + "src") is XAttribute src)
				((ImageView)view).SetImageDrawable(res.GetDrawable(res.GetIdentifier(src.Value.Substring(10), "drawable", res.PackageName)));
			foreach (var child in element.Elements())
				((ViewGroup)view).AddView(Build(child));
			return view;
		}
	}
}
