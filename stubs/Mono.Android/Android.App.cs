// Stand-in for Android.App: activities, dialogs, and Instrumentation, the host with one UI thread that starts activities and keeps what is on screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	public class Activity : Context
	{
		public Intent Intent { get; internal set; }

		public Window Window { get; } = new Window();

		public LayoutInflater LayoutInflater => new LayoutInflater(this);

		public MenuInflater MenuInflater => new MenuInflater(this);

		protected virtual void OnCreate(Bundle savedInstanceState) { }

		/// <summary>
		/// OnCreate always gets a null bundle in this stub, so no saved state is ever restored;
		/// Android passes the saved bundle when it recreates an activity.
		/// </summary>
		internal void PerformCreate() => OnCreate(null);

		public void SetContentView(int layoutResID) => Window.DecorView = LayoutInflater.Inflate(layoutResID, null);

		public T FindViewById<T>(int id) where T : View => Window.DecorView?.FindViewById<T>(id);

		public void RunOnUiThread(Action action)
		{
			if (Instrumentation.IsMainThread)
				action();
			else
				Instrumentation.Post(action);
		}

		/// <summary>
		/// Finishing here only drops the activity from the stack on the UI thread; unlike Android,
		/// no OnPause, OnStop or OnDestroy callback runs.
		/// </summary>
		public void Finish() => Instrumentation.Post(() => Instrumentation.Activities.Remove(this));

		public void RegisterForContextMenu(View view) => view.ContextMenuOwner = this;

		public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }

		public virtual bool OnContextItemSelected(IMenuItem item) => false;

		public override string ToString() => GetType().Name;
	}

	public enum ProgressDialogStyle
	{
		Spinner = 0
	}

	public class Dialog : Java.Lang.Object
	{
		protected string title;

		public Dialog(Context context) { Context = context; }

		public Context Context { get; }

		public void SetTitle(int titleId) => title = Context.GetString(titleId);

		/// <summary>
		/// The flag is ignored in this stub, unlike Android, where it decides whether the back key
		/// can cancel the dialog.
		/// </summary>
		public void SetCancelable(bool flag) { }

		public void SetCanceledOnTouchOutside(bool cancel) { }

		public void Show() { lock (Instrumentation.Dialogs) Instrumentation.Dialogs.Add(this); }

		public void Dismiss() { lock (Instrumentation.Dialogs) Instrumentation.Dialogs.Remove(this); }
	}

	public class ProgressDialog : Dialog
	{
		string message;

		public ProgressDialog(Context context) : base(context) { }

		public void SetMessage(string message) => this.message = message;

		public void SetProgressStyle(ProgressDialogStyle style) { }

		public override string ToString() => $"{title}: {message}";
	}

	public class AlertDialog : Dialog
	{
		AlertDialog(Context context) : base(context) { ListView = new ListView(context); }

		// The dialog's list: a click on item N is the user's choice.
		public ListView ListView { get; }

		public override string ToString() => $"{title}: " + string.Join(" | ", Enumerable.Range(0, ListView.ChildCount).Select(i => $"{i} {ListView.GetChildAt(i)}"));

		public class Builder
		{
			readonly Context context;
			int itemsId, titleId;
			EventHandler<DialogClickEventArgs> handler;

			public Builder(Context context) { this.context = context; }

			public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler)
			{
				this.itemsId = itemsId;
				this.handler = handler;
				return this;
			}

			public Builder SetTitle(int titleId) { this.titleId = titleId; return this; }

			public AlertDialog Show()
			{
				var dialog = new AlertDialog(context);
				foreach (var item in context.Resources.GetStringArray(itemsId))
					dialog.ListView.AddView(new TextView(context) { Text = item });
				dialog.SetTitle(titleId);
				dialog.ListView.ItemClick += (sender, e) =>
				{
					dialog.Dismiss();
					handler(dialog, new DialogClickEventArgs(e.Position));
				};
				dialog.Show();
				return dialog;
			}
		}
	}

	// The host: one UI thread running what is posted to it, the activity stack (top last), and what else is open.
	public static class Instrumentation
	{
		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		static readonly Thread main = new Thread(Loop) { IsBackground = true, Name = "main" };
		static DateTime lastWork = DateTime.UtcNow;
		static bool running;

		public static readonly List<Activity> Activities = new List<Activity>();
		public static readonly List<Dialog> Dialogs = new List<Dialog>();
		public static readonly List<Intent> OtherAppIntents = new List<Intent>();
		public static readonly List<Exception> Errors = new List<Exception>();
		public static Snackbar Snackbar { get; internal set; }
		public static IContextMenu ContextMenu { get; internal set; }

		static Instrumentation() => main.Start();

		static void Loop()
		{
			foreach (var action in queue.GetConsumingEnumerable())
			{
				running = true;
				try { action(); }
				catch (Exception e)
				{
					lock (Errors) Errors.Add(e);
					Console.Error.WriteLine(e);
				}
				lastWork = DateTime.UtcNow;
				running = false;
			}
		}

		public static bool IsMainThread => Thread.CurrentThread == main;

		public static Activity TopActivity => Activities.LastOrDefault();

		internal static void Post(Action action) => queue.Add(action);

		public static void RunOnMainSync(Action action)
		{
			if (IsMainThread)
			{
				action();
				return;
			}
			ExceptionDispatchInfo error = null;
			using (var done = new ManualResetEventSlim())
			{
				Post(() =>
				{
					try { action(); }
					catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
					finally { done.Set(); }
				});
				done.Wait();
			}
			error?.Throw();
		}

		// As a launcher or another activity does: an intent naming an activity class creates it on the UI thread; any other goes to another app.
		internal static void ExecStartActivity(Intent intent)
		{
			if (intent.Component == null)
			{
				lock (OtherAppIntents) OtherAppIntents.Add(intent);
				return;
			}
			Content.Res.Resources.App ??= new Content.Res.Resources(intent.Component.Assembly);
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			Post(() =>
			{
				Activities.Add(activity);
				activity.PerformCreate();
			});
		}

		public static void StartActivitySync(Intent intent)
		{
			ExecStartActivity(intent);
			WaitForIdleSync();
		}

		// Idle: nothing left for the UI thread and no worker busy, or nothing for it for a second while a worker only waits.
		public static void WaitForIdleSync()
		{
			// The wait gives up without error after 30 seconds and also counts thread-pool work,
			// whereas Android's WaitForIdleSync blocks until the main thread's queue is idle.
			var deadline = DateTime.UtcNow.AddSeconds(30);
			while (DateTime.UtcNow < deadline)
			{
				ThreadPool.GetAvailableThreads(out int available, out _);
				ThreadPool.GetMaxThreads(out int max, out _);
				var quiet = DateTime.UtcNow - lastWork;
				if (queue.Count == 0 && !running && ThreadPool.PendingWorkItemCount == 0 && quiet > TimeSpan.FromMilliseconds(available == max ? 200 : 1000))
					return;
				Thread.Sleep(20);
			}
		}
	}
}
