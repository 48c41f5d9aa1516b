// Stand-in for the Android Support libraries (V4, V7 AppCompat, Design): drawers, toolbar, pull to refresh, navigation menu, floating button, snackbar.
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.Content.Res
{
	public static class ResourcesCompat
	{
		/// <summary>
		/// The theme is ignored in this stub; Android resolves the drawable's theme attributes
		/// against it.
		/// </summary>
		public static Drawable GetDrawable(Resources res, int id, Resources.Theme theme) => res.GetDrawable(id);
	}
}

namespace Android.Support.V4.Widget
{
	// Keeps whether its drawer is open, and tells the listeners when that changes.
	public class DrawerLayout : ViewGroup
	{
		bool open;

		public DrawerLayout(Context context) : base(context) { }

		public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;

		public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

		public void SetDrawerShadow(Drawable shadowDrawable, int gravity) { }

		/// <summary>
		/// A listener added here is never called, unlike Android, which tells it when the drawer
		/// slides, opens, closes or changes state.
		/// </summary>
		public void AddDrawerListener(IDrawerListener listener) { }

		public bool IsDrawerOpen(int drawerGravity) => open;

		/// <summary>
		/// gravity is ignored: one open flag serves the whole layout, whereas Android opens and
		/// tracks the drawer at the given edge.
		/// </summary>
		public void OpenDrawer(int gravity)
		{
			if (open)
				return;
			open = true;
			DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs());
		}

		public void CloseDrawer(int gravity)
		{
			if (!open)
				return;
			open = false;
			DrawerClosed?.Invoke(this, new DrawerClosedEventArgs());
		}

		public override string ToString() => open ? "menú abierto" : "menú cerrado";

		public interface IDrawerListener
		{
		}

		public class DrawerOpenedEventArgs : EventArgs
		{
		}

		public class DrawerClosedEventArgs : EventArgs
		{
		}
	}

	public class SwipeRefreshLayout : ViewGroup
	{
		public SwipeRefreshLayout(Context context) : base(context) { }

		public event EventHandler Refresh;

		public bool Refreshing { get; set; }

		public void SetColorSchemeColors(params int[] colors) { }

		// The user's pull.
		public void PerformRefresh()
		{
			Refreshing = true;
			Refresh?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace Android.Support.V7.App
{
	public class ActionBar
	{
		public void SetDisplayShowTitleEnabled(bool showTitle) { }
	}

	public class AppCompatActivity : Activity
	{
		public ActionBar SupportActionBar { get; private set; }

		/// <summary>
		/// The toolbar is ignored; Android makes it the activity's action bar, while this ActionBar
		/// does nothing.
		/// </summary>
		public void SetSupportActionBar(V7.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar();
	}

	public class ActionBarDrawerToggle : Java.Lang.Object, V4.Widget.DrawerLayout.IDrawerListener
	{
		public ActionBarDrawerToggle(Activity activity, V4.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
	}
}

namespace Android.Support.V7.Widget
{
	public class Toolbar : ViewGroup
	{
		public Toolbar(Context context) : base(context) { }
	}
}

namespace Android.Support.Design.Widget
{
	// Its menu shows while the drawer that holds it is open.
	public class NavigationView : ViewGroup
	{
		public NavigationView(Context context) : base(context)
		{
			Menu = new Views.Menu(item =>
			{
				NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(item));
				return true;
			});
		}

		public IMenu Menu { get; }

		public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

		public View InflateHeaderView(int res) => new LayoutInflater(Context).Inflate(res, this);

		public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

		public override string ToString() => Parent is V4.Widget.DrawerLayout drawer && drawer.IsDrawerOpen((int)GravityFlags.Start) ? Menu.ToString() : "";

		public class NavigationItemSelectedEventArgs : EventArgs
		{
			public NavigationItemSelectedEventArgs(IMenuItem menuItem) { MenuItem = menuItem; }

			public IMenuItem MenuItem { get; }
		}
	}

	public class FloatingActionButton : ImageButton
	{
		public FloatingActionButton(Context context) : base(context) { }

		public void Show() => Visibility = ViewStates.Visible;

		public void Hide() => Visibility = ViewStates.Gone;
	}

	// The snackbar on screen stays until another replaces it or its action is pressed.
	public class Snackbar : Java.Lang.Object
	{
		public const int LengthLong = 0;

		Action<View> action;

		Snackbar(View view, string text)
		{
			View = view;
			Text = text;
		}

		public View View { get; }
		public string Text { get; }
		public string ActionText { get; private set; }

		public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text);

		public static Snackbar Make(View view, int resId, int duration) => new Snackbar(view, view.Context.GetString(resId));

		public Snackbar SetAction(int resId, Action<View> listener)
		{
			ActionText = View.Context.GetString(resId);
			action = listener;
			return this;
		}

		public void Show() => Instrumentation.Snackbar = this;

		public void PerformAction()
		{
			Instrumentation.Snackbar = null;
			action?.Invoke(View);
		}

		public override string ToString() => ActionText == null ? Text : $"{Text} [{ActionText}]";
	}
}
