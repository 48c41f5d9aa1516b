/*
 * Test helpers that run every read and touch on the app's UI thread through
 * Instrumentation.RunOnMainSync, with OnUi handing back the value read. Launch resets the process
 * environment and the shared Instrumentation state, then starts SplashActivity. Tests then reach
 * views of whichever activity is on top through Find, Text, Row and Show. Expect and Rows poll
 * until asynchronous loads settle.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Xunit;

namespace NoticiasRD.Tests
{
	// Drives the app on the Android stand-in as a user would, reading the screen on its UI thread.
	static class Device
	{
		public static Activity Top => OnUi(() => Instrumentation.TopActivity);

		public static T OnUi<T>(Func<T> probe)
		{
			T value = default;
			Instrumentation.RunOnMainSync(() => value = probe());
			return value;
		}

		public static void OnUi(Action action) => Instrumentation.RunOnMainSync(action);

		// Launches the app as the launcher does, against that API and with a fresh folder for the offline file.
		public static void Launch(string apiUrl)
		{
			Environment.SetEnvironmentVariable("NOTICIASRD_API_URL", apiUrl);
			string home = Directory.CreateTempSubdirectory().FullName;
			Directory.CreateDirectory(Path.Combine(home, "Documents"));
			Environment.SetEnvironmentVariable("HOME", home);
			OnUi(() =>
			{
				// Activities and dialogs left by an earlier test are dropped on the UI thread, so
				// Top and Dialogs see only this launch. The dialog list is also locked because it
				// is read under that lock elsewhere.
				Instrumentation.Activities.Clear();
				lock (Instrumentation.Dialogs) Instrumentation.Dialogs.Clear();
			});
			new Context().StartActivity(new Intent(null, typeof(SplashActivity)));
		}

		public static T Find<T>(int id) where T : View => OnUi(() => Instrumentation.TopActivity?.FindViewById<T>(id));

		public static string Text(int id) => OnUi(() => Instrumentation.TopActivity?.FindViewById<View>(id)?.ToString());

		public static View Row(int index) => OnUi(() => Find<ListView>(Resource.Id.lstArticulos).GetChildAt(index));

		/// <summary>
		/// Gives null when the view is missing or Gone, so a test can tell a hidden field from one
		/// showing an empty string.
		/// </summary>
		public static string Show(this View view, int id) => OnUi(() => view.FindViewById<View>(id) is View v && v.Visibility != ViewStates.Gone ? v.ToString() : null);

		// Waits, with a time-out, until the probe reads what is expected.
		public static void Expect<T>(T expected, Func<T> probe)
		{
			var deadline = DateTime.UtcNow.AddSeconds(20);
			T actual;
			// The probe is re-read every 20 ms on the UI thread. Once 20 seconds pass, the
			// assertion fails with the last value read.
			while (!Equals(actual = OnUi(probe), expected) && DateTime.UtcNow < deadline)
				Thread.Sleep(20);
			Assert.Equal(expected, actual);
		}

		/// <summary>
		/// -1 when the screen has no list, so Rows(0) is only met by an empty list, not by another
		/// screen.
		/// </summary>
		public static void Rows(int count) => Expect(count, () => Find<ListView>(Resource.Id.lstArticulos)?.ChildCount ?? -1);

		public static void Tap(int id) => OnUi(() => Find<View>(id).PerformClick());

		/// <summary>
		/// MainNavDrawer is tried first, then nvView, so one call serves whichever of these drawers
		/// the top screen has.
		/// </summary>
		public static void Nav(int id) => OnUi(() =>
			(Find<NavigationView>(Resource.Id.MainNavDrawer) ?? Find<NavigationView>(Resource.Id.nvView)).Menu.PerformIdentifierAction(id, 0));

		public static void Pick(int item)
		{
			// The dialog may appear after the call that opens it, so it is awaited first. The item
			// index is passed as both position and id.
			Expect(true, () => Dialogs<AlertDialog>() != null);
			OnUi(() => Dialogs<AlertDialog>().ListView.PerformItemClick(null, item, item));
		}

		public static T Dialogs<T>() where T : Dialog
		{
			lock (Instrumentation.Dialogs)
				return Instrumentation.Dialogs.OfType<T>().LastOrDefault(d => d.Context == Instrumentation.TopActivity);
		}
	}
}
