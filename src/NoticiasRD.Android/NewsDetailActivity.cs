/*
 * Shows one article from the list that MainActivity passes in. OnCreate unpacks the parcelable
 * array and the tapped index from the intent. It fills the title, the author and relative-date
 * line, the justified HTML body and the source logo, then queues the image and ad loads on pool
 * threads. A floating button shows for two seconds at start and after each touch of the body. It
 * opens a context menu whose choices open the article URL in a browser, share it through a
 * chooser, or save it offline.
 */
using System;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content.Res;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Gms.Ads;


using QualaLin.NoticiasRD.BO;


using System.Threading.Tasks;
using System.Threading;
using Android.Provider;
using NoticiasRD.Helpers;

namespace NoticiasRD
{
    [Activity(Label = "NewsDetailActivity",
            Theme = "@style/Theme.AppCompat.Light.NoActionBar",
            ScreenOrientation = ScreenOrientation.Portrait,
            ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation)]
	public partial class NewsDetailActivity : AppCompatActivity
	{
		/// <summary>
		/// The index, the article it selects and the unpacked array are set in OnCreate and read
		/// again by OnContextItemSelected.
		/// </summary>
		int currentNewsIndex;
		vw_Articulos currentArticulo;
		IParcelable[] articulos;

		protected override void OnCreate (Bundle savedInstanceState)
		{
            //Setting up feed
            Bundle bundle = this.Intent.GetBundleExtra("com.obvenix.noticiasrd.NewsFeed");
            articulos = bundle.GetParcelableArray("com.obvenix.noticiasrd.ArticulosBundleArray");
			
			base.OnCreate (savedInstanceState);

			// Set our view from the "Detail" layout resource
			SetContentView(Resource.Layout.Detail);

			Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar> (Resource.Id.toolbar);
			SetSupportActionBar (toolbar);
			SupportActionBar.SetDisplayShowTitleEnabled (false);

			ImageView imgNewsImg = FindViewById<ImageView> (Resource.Id.imgNewsImg);
			TextView txtTitle = FindViewById<TextView> (Resource.Id.txtTitle);
			TextView txtDescription = FindViewById<TextView> (Resource.Id.webBody);
			WebView txtHtml = FindViewById<WebView> (Resource.Id.txtHtmlBody);
			ImageView txtNewspaper = FindViewById<ImageView> (Resource.Id.txtNewspaper);
			TextView txtAuthorPubDate = FindViewById<TextView> (Resource.Id.txtAuthorPubDate);

			//Share button
			var fab = FindViewById<FloatingActionButton>(Resource.Id.fab);
			// Registering the button is what lets ShowContextMenu reach OnCreateContextMenu below.
			this.RegisterForContextMenu (fab);

			fab.Click += (sender, e) => {
				fab.ShowContextMenu();
			};

			txtAuthorPubDate.Text = "";

			if (articulos != null) {
				// If the extra is missing, the index falls back to 0, the first article.
				currentNewsIndex = Intent.GetIntExtra ("com.obvenix.noticiasrd.CurrentNewsIndex", 0);
				currentArticulo = (vw_Articulos)articulos [currentNewsIndex];

				// When the attachment is blank, the image area is collapsed so the title moves up.
				if (currentArticulo.Adjunto.Trim () == string.Empty)
					imgNewsImg.Visibility = ViewStates.Gone;
				
			}

			txtTitle.Text = currentArticulo.Titulo;

			// The line is built in steps. With an author and a date it reads "author - relative
			// time", with only one of them it shows that part alone, and with neither it stays
			// empty.
			if (currentArticulo.Autor.Trim () != string.Empty)
				txtAuthorPubDate.Text = currentArticulo.Autor;
			
			if (currentArticulo.FechaPublicacion.HasValue) {

                if (txtAuthorPubDate.Text.Length > 0)
                    txtAuthorPubDate.Text += " - ";

				txtAuthorPubDate.Text += Layouts.RelativeTime(currentArticulo.FechaPublicacion.Value);
			}

			// The description is wrapped by JustifyText and rendered in the WebView as UTF-8 HTML.
			txtHtml.LoadData (JustifyText(currentArticulo.Descripcion), "text/html; charset=UTF-8", null);
			// Unknown sources get -1 from GetDrawableFromNewsSource.
			txtNewspaper.SetImageDrawable (Android.Support.V4.Content.Res.ResourcesCompat.GetDrawable (this.Resources, GetDrawableFromNewsSource(currentArticulo.FuenteID), null));

			// The image is fetched off the UI thread, using the attachment URL and the target
			// view.
			if(imgNewsImg != null)
			ThreadPool.QueueUserWorkItem (state => LoadImage (currentArticulo.Adjunto, imgNewsImg));

			ShowFAB(fab);
			// Every touch on the body shows the button again and starts a new two-second hide
			// timer.
			txtHtml.Touch += (sender, e) => ShowFAB(fab);

			ThreadPool.QueueUserWorkItem (state => LoadAds());
        
		}

		/// <summary>
		/// Shows the button, then a background task waits two seconds and hides it on the UI
		/// thread. Each call starts its own timer, and none is cancelled.
		/// </summary>
		private void ShowFAB(FloatingActionButton fab) {
			fab.Show ();

			Task.Factory.StartNew (() => {

				Task.Delay (TimeSpan.FromSeconds (2)).Wait();
				RunOnUiThread(() => fab.Hide ());

			});
		}

		/// <summary>
		/// Queued from OnCreate; view access happens inside RunOnUiThread.
		/// </summary>
		private void LoadAds() {
			
			RunOnUiThread(() =>
			{
				var mAdView = FindViewById<AdView> (Resource.Id.adView);

				AdRequest.Builder builder = new AdRequest.Builder ();
				mAdView.LoadAd (builder.AddTestDevice ("TEST_DEVICE_ID").Build ());

			});

		}

		/// <summary>
		/// Builds a two-layer drawable with the placeholder first and the given image second.
		/// Cross-fade is on, so starting the transition fades the placeholder out as the image
		/// fades in.
		/// </summary>
		private TransitionDrawable CreateImageTransition(Drawable img) {

            return new TransitionDrawable (new[] {
                    ResourcesCompat.GetDrawable (this.Resources, Resource.Drawable.default_img, null),
                    img
                }) { CrossFadeEnabled = true };
		}

		/// <summary>
		/// Only double newlines become &lt;br /&gt;. Single newlines stay in the text, and HTML
		/// shows them as spaces. For example, "A\n\nB\nC" becomes &lt;p align="justify"&gt;A&lt;br
		/// /&gt;B\nC&lt;/p&gt;.
		/// </summary>
		private string JustifyText(string descripcion) {
			return "<html>" +
				"<body>" +
				"<p align=\"justify\">" + descripcion.Replace ("\n\n", "<br />") + "</p> " +
				"</body>" +
				"</html>";
		}

        /// <summary>
        /// Maps each of eight fixed source GUIDs to a logo drawable and returns -1 for any other.
        /// NewsItemAdapter holds the same table, so a new source has to be added in both places.
        /// </summary>
        private int GetDrawableFromNewsSource(Guid fuenteID)
        {
            if (fuenteID == Guid.Parse("A92AA323-7BC5-4336-82A7-5442BD24DCD5")) 
                return Resource.Drawable.acento;
            else if (fuenteID == Guid.Parse("8690DBCA-1C78-4D3C-ADA0-84DDDD7B5413")) 
                return Resource.Drawable.elcaribesd;
			else if (fuenteID == Guid.Parse("64916554-6D1E-46B8-BB8D-B177E2A39154")) 
                return Resource.Drawable.elcaribe;
			else if (fuenteID == Guid.Parse("36E9F4B9-4D51-4CD8-9FF1-B6CFBD866F57")) 
                return Resource.Drawable.listin;
			else if (fuenteID == Guid.Parse("334E669C-7732-4CBE-BD62-B84468363351")) 
                return Resource.Drawable.diginet;
			else if (fuenteID == Guid.Parse("CC413F80-8704-4D39-94FA-D07714A8458E")) 
                return Resource.Drawable.hoy;
			else if (fuenteID == Guid.Parse("129C7ED3-8367-4D2D-B2BB-E6EEE07F60BB")) 
                return Resource.Drawable.diariolibre;
			else if(fuenteID == Guid.Parse("AC699201-35C3-4138-9320-42BE88BB895A"))
                return Resource.Drawable.eldinero;
			else
                return -1;
		}

		public override void OnCreateContextMenu (IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) {
			// Only the floating button gets the article menu; other views get no items.
			if (v.Id == Resource.Id.fab) {
				MenuInflater.Inflate (Resource.Menu.article_menu, menu);
			}
		}

		public override bool OnContextItemSelected (IMenuItem item) {

			// The index is read from the intent again, which gives the same article OnCreate
			// chose.
			currentNewsIndex = Intent.GetIntExtra ("com.obvenix.noticiasrd.CurrentNewsIndex", 0);
			currentArticulo = (vw_Articulos)articulos [currentNewsIndex];

			var articuloDetail = FindViewById<LinearLayout> (Resource.Id.articleDetail);

			string shareBody, title;

			switch (item.ItemId) {
				case Resource.Id.article_menu_open_safari:
					if (articulos != null) {
						// Newlines and tabs are stripped from the stored URL before it is parsed.
						var uri = currentArticulo.URL.Replace ("\n", "").Replace ("\t", "");
						var intent = new Intent (Intent.ActionView);
						// The intent is tagged with this package's name as the browser application
						// id.
						intent.PutExtra (Android.Provider.Browser.ExtraApplicationId, ApplicationContext.PackageName);
						intent.SetData (Android.Net.Uri.Parse (uri));
						StartActivity (intent);
					}
					return true;
				case Resource.Id.article_menu_share:

					var sharingIntent = new Intent(Intent.ActionSend);
					sharingIntent.SetType("text/plain");
					title = currentArticulo.Titulo;
					// The share text is the URL, a blank line and then an attribution line.
					shareBody = currentArticulo.URL + "\r\n\r\nCompartido por Noticias.RD";
					sharingIntent.PutExtra(Intent.ExtraSubject, title);
					sharingIntent.PutExtra(Intent.ExtraText, shareBody);
					StartActivity(Intent.CreateChooser(sharingIntent, Resources.GetString(Resource.String.share_via)));


					return true;

                case Resource.Id.article_menu_save_offline:
                    // Saved articles are the ones MainActivity shows when the section extra is
                    // "offline".
                    Layouts.AddOfflineArticle(currentArticulo);
					Snackbar
					.Make(articuloDetail, Resources.GetString(Resource.String.article_saved_offline), Snackbar.LengthLong)
					.Show(); // Don’t forget to show!

					return true;
			}
			// Returning false leaves unhandled menu items to other handlers.
			return false;
		}
	}
}
