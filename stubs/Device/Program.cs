// Stand-in for an Android device: starts the app's MainLauncher activity as a launcher does, takes a user's
// touches as typed lines, and after each prints the top screen once the app is idle.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

var app = Assembly.Load("NoticiasRD.Android");
var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Instrumentation.StartActivitySync(new Intent(null, launcher));
int intentsShown = 0, errorsShown = 0;
Instrumentation.RunOnMainSync(Print);

string line;
while ((line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	string answer = null;
	try { Instrumentation.RunOnMainSync(() => answer = Do(words)); }
	catch (Exception e) { answer = $"error: {e.Message}"; }
	if (answer != null)
		Console.WriteLine(answer);
	Instrumentation.WaitForIdleSync();
	Instrumentation.RunOnMainSync(Print);
}

// Does one command as a touch would; says why when it can't.
string Do(string[] words)
{
	var top = Instrumentation.TopActivity;
	string arg = words.Length > 1 ? words[1] : "";
	int Id() => top.Resources.GetIdentifier(arg, "id", top.PackageName);
	View Shown() => top.FindViewById<View>(Id()) is View v && IsShown(v) ? v : null;
	bool done = words[0] switch
	{
		"tap" => Shown()?.PerformClick() == true,
		"touch" => Shown()?.DispatchTouchEvent() == true,
		"item" => Shown() is ListView list && int.TryParse(words.ElementAtOrDefault(2), out int row) && row >= 0 && row < list.ChildCount
			&& list.PerformItemClick(list.GetChildAt(row), row, row),
		"refresh" => Shown() is SwipeRefreshLayout refresher && Run(refresher.PerformRefresh),
		"close" => Shown() is DrawerLayout drawer && Run(() => drawer.CloseDrawer((int)GravityFlags.Start)),
		"nav" => Views(top.Window.DecorView).OfType<NavigationView>().Any(nav => nav.Menu.PerformIdentifierAction(Id(), 0)),
		"menu" => Instrumentation.ContextMenu?.PerformIdentifierAction(Id(), 0) == true,
		"pick" => Dialogs(top).OfType<AlertDialog>().LastOrDefault() is AlertDialog dialog && int.TryParse(arg, out int n)
			&& n >= 0 && n < dialog.ListView.ChildCount && dialog.ListView.PerformItemClick(null, n, n),
		"snack" => Instrumentation.Snackbar is Snackbar snackbar && snackbar.ActionText != null && Run(snackbar.PerformAction),
		_ => false
	};
	return done ? null : $"no se puede: {string.Join(' ', words)}";
}

static bool Run(Action action)
{
	action();
	return true;
}

static bool IsShown(View view) => view == null || view.Visibility != ViewStates.Gone && IsShown(view.Parent);

static System.Collections.Generic.IEnumerable<View> Views(View view) =>
	new[] { view }.Concat(view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Views(group.GetChildAt(i))) : Enumerable.Empty<View>());

static Dialog[] Dialogs(Activity top)
{
	lock (Instrumentation.Dialogs)
		return Instrumentation.Dialogs.Where(d => d.Context == top).ToArray();
}

void Print()
{
	var top = Instrumentation.TopActivity;
	Console.WriteLine($"== {top}");
	PrintView(top, top.Window.DecorView, "");
	foreach (var dialog in Dialogs(top))
		Console.WriteLine($"diálogo: {dialog}");
	if (Instrumentation.ContextMenu != null)
		Console.WriteLine($"menú contextual: {Instrumentation.ContextMenu}");
	if (Instrumentation.Snackbar?.View.Context == top)
		Console.WriteLine($"snackbar: {Instrumentation.Snackbar}");
	lock (Instrumentation.OtherAppIntents)
		foreach (var intent in Instrumentation.OtherAppIntents.Skip(intentsShown))
			Console.WriteLine($"a otra app: {intent}");
	intentsShown = Instrumentation.OtherAppIntents.Count;
	lock (Instrumentation.Errors)
		foreach (var error in Instrumentation.Errors.Skip(errorsShown))
			Console.WriteLine($"error: {error.Message}");
	errorsShown = Instrumentation.Errors.Count;
}

static void PrintView(Activity top, View view, string indent)
{
	if (view == null || view.Visibility == ViewStates.Gone)
		return;
	if (view.Id != -1)
	{
		Console.WriteLine($"{indent}{top.Resources.GetResourceEntryName(view.Id)}: {view}");
		indent += "  ";
	}
	if (view is ViewGroup group)
		for (int i = 0; i < group.ChildCount; i++)
		{
			if (view is ListView)
				Console.WriteLine($"{indent}[{i}]");
			PrintView(top, group.GetChildAt(i), view is ListView ? indent + "  " : indent);
		}
}
