/*
 * Shows the article list screen. It builds the toolbar, side drawer and navigation menu, then
 * fetches articles on a pool thread behind a blocking spinner dialog. ShowArticulos is the one
 * path that fetches, closes any dialog it was given and binds the result to the ListView on the UI
 * thread. Pull-to-refresh and the Snackbar retry both go back through it. The articulos field is
 * shared between that binding and the item-click handler, which sends the whole list and the
 * tapped position to NewsDetailActivity.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using QualaLin.NoticiasRD.BO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using RestSharp;

using Java.Lang;

using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Gms.Ads;
using NoticiasRD.Helpers;

namespace NoticiasRD
{
    /// <summary>
    /// Declaring Orientation in ConfigurationChanges keeps the activity from being recreated on
    /// rotation, so the loaded list and the click-handler flag persist.
    /// </summary>
    [Activity (Label = "Noticias.RD",
        Theme = "@style/Theme.AppCompat.Light.NoActionBar", 
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation)]
	public class MainActivity : AppCompatActivity
	{
		ListView lst;
		/// <summary>
		/// Replaced on each successful load and read by the click handler only when a row is
		/// tapped, so a tap always sends the latest list.
		/// </summary>
		List<vw_Articulos> articulos;
		/// <summary>
		/// ShowArticulos runs again on every refresh and retry, and this flag keeps ItemClick from
		/// getting a second handler.
		/// </summary>
		bool itemClickAdded;

        protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			SetContentView (Resource.Layout.Main);

			Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar> (Resource.Id.toolbar);
			SetSupportActionBar (toolbar);
			
			SupportActionBar.SetDisplayShowTitleEnabled (false);

			var mainDrawer = FindViewById<DrawerLayout> (Resource.Id.MainDrawer);
			mainDrawer.SetDrawerShadow (Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable (this.Resources, Resource.Drawable.drawer_shadow, null), (int)GravityFlags.Start);

			var btnSideMenu = FindViewById<ImageButton> (Resource.Id.btnSideMenu);
			btnSideMenu.Click += (sender, e) => {
				mainDrawer.OpenDrawer ((int)GravityFlags.Start);
			};

			var navDrawer = FindViewById<NavigationView> (Resource.Id.MainNavDrawer);
			navDrawer.InflateHeaderView (Resource.Layout.NavDrawerHeader);
			navDrawer.InflateMenu (Resource.Menu.nav_drawer_menu);
			navDrawer.NavigationItemSelected += (sender, e) => {

                var selectedSection = e.MenuItem.ItemId;
                // Section switching is left to Layouts.LoadMenuSection, which gets the menu item
                // id, the drawer and this activity.
                Layouts.LoadMenuSection(selectedSection, mainDrawer, this);
			
			};

			var toggle = new ActionBarDrawerToggle (this, mainDrawer, Resource.String.open, Resource.String.close);
			mainDrawer.AddDrawerListener (toggle);
			mainDrawer.DrawerOpened += MainDrawer_DrawerOpened;
			mainDrawer.DrawerClosed += MainDrawer_DrawerClosed;

			lst = FindViewById<ListView> (Resource.Id.lstArticulos);

			// Show loading dialog
			var progress = new ProgressDialog (this);

            progress.SetTitle(Resource.String.LoadingText);
            progress.SetMessage(GetString(Resource.String.LoadingMessage));
			progress.SetProgressStyle (ProgressDialogStyle.Spinner);
			// The dialog can't be cancelled or dismissed by an outside touch, so the screen stays
			// blocked until ShowArticulos dismisses it.
			progress.SetCancelable (false);
			progress.SetCanceledOnTouchOutside (false);
			progress.Show ();

			// Both jobs start on pool threads so OnCreate returns at once; the articles and the ad
			// banner load independently.
			ThreadPool.QueueUserWorkItem (o => ShowArticulos (progress));
			ThreadPool.QueueUserWorkItem (o => LoadAds());
		}

		/// <summary>
		/// Runs on a pool thread and sends the ad request to the UI thread. It also wires
		/// pull-to-refresh, which reloads with a null dialog.
		/// </summary>
		private void LoadAds() {

            RunOnUiThread(() =>
            {
				var mAdView = FindViewById<AdView> (Resource.Id.adView);

				AdRequest.Builder builder = new AdRequest.Builder ();
				mAdView.LoadAd (builder.AddTestDevice ("TEST_DEVICE_ID").Build ());
            });

            var refresher = FindViewById<SwipeRefreshLayout> (Resource.Id.swipeRefresher);
            refresher.SetColorSchemeColors ((int)Color.Red, (int)Color.Blue, (int)Color.Yellow, (int)Color.Green);
            refresher.Refresh += (object sender, EventArgs e) => {
                ThreadPool.QueueUserWorkItem (o => ShowArticulos (null));
                // The spinner is cleared as soon as the reload is queued, not when the fetch ends.
                refresher.Refreshing = false;
            };
		}

		/// <summary>
		/// Fetches synchronously on the calling worker, dismisses the dialog if one was passed
		/// (null on refresh), then does all view work through RunOnUiThread.
		/// </summary>
		private void ShowArticulos(ProgressDialog progress) {
			var loaded = LoadArticulos ();

			// If a progress dialog was passed in, close it
			if (progress != null)
				progress.Dismiss ();
			
            RunOnUiThread(() => {

                // A null result counts as a failure: the previous list and adapter stay in place,
                // and a Snackbar offers a retry with the same dialog reference.
                if (loaded != null)
                {
                    articulos = loaded;
                    var adapter = new NewsItemAdapter(this, articulos);
                    adapter.NotifyDataSetChanged();
                    lst.Adapter = adapter;

                    //Make sure that the event handler was not added more than once
                    if (!itemClickAdded)
                        lst.ItemClick += (sender, e) =>
                        {
                            var intentNewsDetails = new Intent(this, typeof(NewsDetailActivity));
                            var bundle = new Bundle();
                            // Items are written through vw_Articulos.WriteToParcel, so only the
                            // fields written there reach the detail screen; ArticuloID,
                            // ResumenNoticiasID, SeccionID and Secuencia arrive at their defaults.
                            bundle.PutParcelableArray("com.obvenix.noticiasrd.ArticulosBundleArray", articulos.ToArray());
                            intentNewsDetails.PutExtra("com.obvenix.noticiasrd.NewsFeed", bundle);
                            intentNewsDetails.PutExtra("com.obvenix.noticiasrd.CurrentNewsIndex", e.Position);
                            StartActivity(intentNewsDetails);
                        };
                    itemClickAdded = true;
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        Snackbar
                        .Make(FindViewById<DrawerLayout>(Resource.Id.MainDrawer), NoticiasRD.Resource.String.NewsLoadingError, Snackbar.LengthLong)
                        .SetAction(Resource.String.TryAgain, obj => ThreadPool.QueueUserWorkItem(o => ShowArticulos(progress)))
                        .Show(); // Don’t forget to show!


                    });
                }
			});

		}

		private void MainDrawer_DrawerClosed (object sender, DrawerLayout.DrawerClosedEventArgs e) {
			var helpText = FindViewById<TextView> (Resource.Id.helperText);
			helpText.Text = Resources.GetString(NoticiasRD.Resource.String.SlideMenuPrimaryRight);
		}

		private void MainDrawer_DrawerOpened (object sender, DrawerLayout.DrawerOpenedEventArgs e) {
			var helpText = FindViewById<TextView> (Resource.Id.helperText);
			helpText.Text = "Menú Principal";
		}

		/// <summary>
		/// The launching intent's extras pick the source. A section of "offline" reads the saved
		/// articles, a null or empty section becomes "covernews", and any other section goes to
		/// Layouts.GetNews along with the newspaper extra, which may be null. For example, with no
		/// extras the call is GetNews("covernews", null).
		/// </summary>
		private List<vw_Articulos> LoadArticulos() {

            string section = Intent.GetStringExtra("com.obvenix.noticiasrd.CurrentSection");
            string newspaper = Intent.GetStringExtra("com.obvenix.noticiasrd.CurrentNewspaper");

            if (section == "offline")
                return LoadArticulosOffline();

            if (string.IsNullOrEmpty(section))
                section = "covernews";

            return Layouts.GetNews(section, newspaper);
		}

		private List<vw_Articulos> LoadArticulosOffline() {
            return Layouts.LoadOfflineArticles();
		}
	}
}
