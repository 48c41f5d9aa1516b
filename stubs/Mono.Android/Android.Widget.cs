// Stand-in for Android.Widget and Android.Webkit: the views that the app's layouts hold; a list builds its rows through its adapter.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		public TextView(Context context) : base(context) { }

		public string Text { get; set; }

		public override string ToString() => Text;
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }

		public Drawable Drawable { get; private set; }

		public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

		public override string ToString() => Drawable?.ToString() ?? "";
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		internal event Action Changed;

		public abstract int Count { get; }

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public void NotifyDataSetChanged() => Changed?.Invoke();
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView(Context context) : base(context) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public bool PerformItemClick(View view, int position, long id)
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(position));
			return ItemClick != null;
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(int position) { Position = position; }

			public int Position { get; }
		}
	}

	// The rows are the list's children, made by the adapter's GetView (the old row handed back for reuse).
	public class ListView : AdapterView
	{
		BaseAdapter adapter;

		public ListView(Context context) : base(context) { }

		public BaseAdapter Adapter
		{
			get => adapter;
			set
			{
				if (adapter != null)
					adapter.Changed -= LayoutChildren;
				adapter = value;
				// A null adapter throws NullReferenceException here, where Android's ListView
				// accepts it and shows no rows.
				adapter.Changed += LayoutChildren;
				LayoutChildren();
			}
		}

		/// <summary>
		/// Every row is built at once, where Android builds only the rows that fit on screen.
		/// </summary>
		void LayoutChildren()
		{
			var old = new View[ChildCount];
			for (int i = 0; i < old.Length; i++)
				old[i] = GetChildAt(i);
			RemoveAllViews();
			for (int i = 0; i < adapter.Count; i++)
				AddView(adapter.GetView(i, i < old.Length ? old[i] : null, this));
		}

		public override string ToString() => $"{ChildCount} filas";
	}
}

namespace Android.Webkit
{
	public class WebView : View
	{
		public WebView(Context context) : base(context) { }

		public string Data { get; private set; }

		/// <summary>
		/// mimeType and encoding are ignored and nothing is rendered; only the text is kept.
		/// </summary>
		public void LoadData(string data, string mimeType, string encoding) => Data = data;

		public override string ToString() => Data ?? "";
	}
}
