/*
 * Runs the app's jobs end to end, one xUnit test per job, against a local news API serving
 * SampleApi.Data. Each test starts with Launch and drives screens through the Device helpers. It
 * waits with Expect or Rows for results that arrive asynchronously. A single SampleApi is shared
 * by every test of the class, so the test that rewrites its data file puts the original back in
 * finally. Two tests run their own TCP listeners to hold, drop or answer requests by hand,
 * checking what the app shows while a load is pending or after it fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Webkit;
using Xunit;
using static NoticiasRD.Tests.Device;

namespace NoticiasRD.Tests
{
	public class SampleApi : NewsApiServer
	{
		const string Listin = "36E9F4B9-4D51-4CD8-9FF1-B6CFBD866F57";
		/// <summary>
		/// The raw string uses $$, so only {{...}} interpolates and single braces stay JSON. The
		/// first URL holds a tab and a newline. FechaPublicacion is three hours back, which reads
		/// "hace 3 horas". Adjunto is a path into the API's img folder. Per fuel the two weeks give
		/// the change the price screen shows: P 287.60 to 290.10 is +2.50, R 250.00 to 249.00 is
		/// -1.00, and O stays at 240.00.
		/// </summary>
		public static readonly string Data = $$"""
			{ "articles": {
			  "covernews": [
			    { "FuenteID": "{{Listin}}", "Fuente": "Listín Diario", "Titulo": "Lluvias en el norte", "URL": "https://listindiario.com/pais/\tlluvias\n",
			      "Descripcion": "Siete provincias.\n\nHasta el domingo.", "Sinopsis": "El COE alerta.", "Categoria": "País", "Autor": "Ana Peña",
			      "FechaPublicacion": "{{DateTime.Now.AddHours(-3):s}}", "Adjunto": "img/portada.png" },
			    { "FuenteID": "129C7ED3-8367-4D2D-B2BB-E6EEE07F60BB", "Fuente": "Diario Libre", "Titulo": "Presupuesto", "URL": "https://diariolibre.com/p",
			      "Descripcion": "Aprobado.", "Sinopsis": "Diputados.", "Categoria": "", "Autor": "", "FechaPublicacion": null, "Adjunto": "" } ],
			  "sportsnews": [
			    { "FuenteID": "{{Listin}}", "Titulo": "Escogido gana", "URL": "https://listindiario.com/e", "Descripcion": "5-3.", "Sinopsis": "Gana.",
			      "Categoria": "Béisbol", "Autor": "Pedro", "FechaPublicacion": null, "Adjunto": "" },
			    { "FuenteID": "CC413F80-8704-4D39-94FA-D07714A8458E", "Titulo": "Licey pierde", "URL": "https://hoy.com.do/l", "Descripcion": "2-1.", "Sinopsis": "Pierde.",
			      "Categoria": "Béisbol", "Autor": "Luis", "FechaPublicacion": null, "Adjunto": "" } ] },
			  "gasprices": [
			    { "CombustibleID": "P", "FechaDesde": "2026-11-28", "FechaHasta": "2026-12-04", "Precio": 287.60 },
			    { "CombustibleID": "P", "FechaDesde": "2026-12-05", "FechaHasta": "2026-12-11", "Precio": 290.10 },
			    { "CombustibleID": "R", "FechaDesde": "2026-11-28", "FechaHasta": "2026-12-04", "Precio": 250.00 },
			    { "CombustibleID": "R", "FechaDesde": "2026-12-05", "FechaHasta": "2026-12-11", "Precio": 249.00 },
			    { "CombustibleID": "O", "FechaDesde": "2026-11-28", "FechaHasta": "2026-12-04", "Precio": 240.00 },
			    { "CombustibleID": "O", "FechaDesde": "2026-12-05", "FechaHasta": "2026-12-11", "Precio": 240.00 } ] }
			""";

		public SampleApi() : base(Data) { }
	}

	// The jobs of the app, each done through it as the device does them.
	[Collection("app")]
	public class JobTests : IClassFixture<SampleApi>
	{
		readonly SampleApi api;

		public JobTests(SampleApi api) { this.api = api; }

		string Title(int row) => Row(row).Show(Resource.Id.txtTitle);

		/// <summary>
		/// Opens the first article, "Lluvias en el norte", and waits for NewsDetailActivity, since
		/// the tap starts it asynchronously. Its items are then reached through
		/// Instrumentation.ContextMenu.
		/// </summary>
		void OpenArticleMenu()
		{
			Launch(api.Url);
			Rows(2);
			OnUi(() => Find<Android.Widget.ListView>(Resource.Id.lstArticulos).PerformItemClick(null, 0, 0));
			Expect(nameof(NewsDetailActivity), () => Top?.ToString());
			OnUi(() => Find<FloatingActionButton>(Resource.Id.fab).ShowContextMenu());
		}

		/// <summary>
		/// The newest intent handed to another app; Last throws if none was sent.
		/// </summary>
		Intent HandedOut() => OnUi(() => Instrumentation.OtherAppIntents.Last());

		[Fact]
		public void StartShowsTheCoverNewsOfAllNewspapers()
		{
			Launch(api.Url);
			Expect(nameof(MainActivity), () => Top?.ToString());
			// A single activity left means the splash screen has finished.
			Assert.Single(OnUi(() => Instrumentation.Activities.ToArray()));
			Rows(2);
			var full = Row(0);
			Assert.Equal(new[] { "Lluvias en el norte", "País", "hace 3 horas", "El COE alerta.", "listin" },
				new[] { Resource.Id.txtTitle, Resource.Id.txtCategory, Resource.Id.txtPubDate, Resource.Id.txtDescription, Resource.Id.txtNewspaper }.Select(id => full.Show(id)));
			// The picture arrives after the row is filled, so it is awaited rather than asserted
			// at once.
			Expect("bitmap 4x3", () => full.Show(Resource.Id.txtNewsImg));
			var empty = Row(1);
			// An empty category and a null date hide those views, so Show gives null. An empty
			// Adjunto leaves the default picture.
			Assert.Equal(new[] { "Presupuesto", null, null, "default_img", "diariolibre" },
				new[] { Resource.Id.txtTitle, Resource.Id.txtCategory, Resource.Id.txtPubDate, Resource.Id.txtNewsImg, Resource.Id.txtNewspaper }.Select(id => empty.Show(id)));
		}

		[Fact]
		public void SideMenuButtonOpensTheDrawerAndClosingPutsBackTheHelpText()
		{
			Launch(api.Url);
			Rows(2);
			Tap(Resource.Id.btnSideMenu);
			Assert.Equal("menú abierto", Text(Resource.Id.MainDrawer));
			Assert.Equal("Menú Principal", Text(Resource.Id.helperText));
			OnUi(() => Find<DrawerLayout>(Resource.Id.MainDrawer).CloseDrawer((int)GravityFlags.Start));
			Assert.Equal("Desliza a la derecha para ver el menú", Text(Resource.Id.helperText));
		}

		[Fact]
		public void SectionFromTheDrawerKeepsTheChosenNewspaper()
		{
			Launch(api.Url);
			Rows(2);
			Nav(Resource.Id.nav_onlinenewspapers);
			// Item 4 is Hoy, which has no cover article in the sample, so the list empties. The
			// sports section then keeps that filter and lists only its one article.
			Pick(4);
			Rows(0);
			Nav(Resource.Id.nav_sportnews);
			Rows(1);
			Assert.Equal("Licey pierde", Title(0));
		}

		[Fact]
		public void NewspaperDialogFiltersAndItemZeroListsAll()
		{
			Launch(api.Url);
			Rows(2);
			Nav(Resource.Id.nav_onlinenewspapers);
			Assert.Equal("Periódicos en línea: 0 Todos los periódicos | 1 Acento | 2 El Caribe | 3 El Dinero | 4 Hoy | 5 Diario Libre | 6 Listín Diario",
				OnUi(() => Dialogs<AlertDialog>().ToString()));
			// Item 5 is Diario Libre, whose only cover article is Presupuesto.
			Pick(5);
			Rows(1);
			Assert.Equal("Presupuesto", Title(0));
			Nav(Resource.Id.nav_onlinenewspapers);
			// Item 0 drops the filter, bringing back both cover articles.
			Pick(0);
			Rows(2);
		}

		[Fact]
		public void ArticleShowsItsFieldsAndTheShareButtonComesBackOnTouch()
		{
			Launch(api.Url);
			Rows(2);
			OnUi(() => Find<Android.Widget.ListView>(Resource.Id.lstArticulos).PerformItemClick(null, 0, 0));
			Expect("Lluvias en el norte", () => Text(Resource.Id.txtTitle));
			Assert.Equal("Ana Peña - hace 3 horas", Text(Resource.Id.txtAuthorPubDate));
			// The blank line in the description, two newlines, becomes a single <br /> inside a
			// justified paragraph.
			Assert.Equal("<html><body><p align=\"justify\">Siete provincias.<br />Hasta el domingo.</p> </body></html>", Text(Resource.Id.txtHtmlBody));
			Assert.Equal("listin", Text(Resource.Id.txtNewspaper));
			Expect("bitmap 4x3", () => Text(Resource.Id.imgNewsImg));
			Expect(ViewStates.Gone, () => Find<View>(Resource.Id.fab).Visibility);
			OnUi(() => Find<WebView>(Resource.Id.txtHtmlBody).DispatchTouchEvent());
			Assert.Equal(ViewStates.Visible, Find<View>(Resource.Id.fab).Visibility);

			// Finishing the detail returns to the list. Row 1 has no picture, author or date, so
			// its image view is Gone and the author line is empty.
			OnUi(() => Top.Finish());
			OnUi(() => Find<Android.Widget.ListView>(Resource.Id.lstArticulos).PerformItemClick(null, 1, 1));
			Expect("Presupuesto", () => Text(Resource.Id.txtTitle));
			Assert.Equal(ViewStates.Gone, Find<View>(Resource.Id.imgNewsImg).Visibility);
			Assert.Equal("", Text(Resource.Id.txtAuthorPubDate));
		}

		[Fact]
		public void OpenInBrowserHandsTheCleanUrlToAnotherApp()
		{
			OpenArticleMenu();
			OnUi(() => Instrumentation.ContextMenu.PerformIdentifierAction(Resource.Id.article_menu_open_safari, 0));
			var intent = HandedOut();
			// The tab and newline of the sample URL are stripped before it goes to the browser.
			Assert.Equal((Intent.ActionView, "https://listindiario.com/pais/lluvias"), (intent.Action, intent.Data.ToString()));
			// The browser's application-id extra carries the app's package name.
			Assert.Equal("com.obvenix.noticiasrd", intent.GetStringExtra(Android.Provider.Browser.ExtraApplicationId));
		}

		[Fact]
		public void ShareHandsTitleAndUrlToAChooser()
		{
			OpenArticleMenu();
			OnUi(() => Instrumentation.ContextMenu.PerformIdentifierAction(Resource.Id.article_menu_share, 0));
			var chooser = HandedOut();
			// The chooser carries the ACTION_SEND intent in EXTRA_INTENT.
			var send = (Intent)chooser.Extras[Intent.ExtraIntent];
			Assert.Equal((Intent.ActionChooser, "Compartir vía"), (chooser.Action, chooser.GetStringExtra(Intent.ExtraTitle)));
			Assert.Equal("Lluvias en el norte", send.GetStringExtra(Intent.ExtraSubject));
			// Unlike the browser URL, the shared text keeps the tab and newline, then two CRLF
			// pairs and the signature.
			Assert.Equal("https://listindiario.com/pais/\tlluvias\n\r\n\r\nCompartido por Noticias.RD", send.GetStringExtra(Intent.ExtraText));
		}

		[Fact]
		public void SavedArticleIsListedInTheOfflineSection()
		{
			OpenArticleMenu();
			OnUi(() => Instrumentation.ContextMenu.PerformIdentifierAction(Resource.Id.article_menu_save_offline, 0));
			// The detail is finished afterwards so the main screen's drawer can be used.
			Assert.Equal("Artículo guardado para leer sin conexión", OnUi(() => Instrumentation.Snackbar.ToString()));
			OnUi(() => Top.Finish());
			Nav(Resource.Id.nav_offlinenews);
			Rows(1);
			Assert.Equal("Lluvias en el norte", Title(0));
			OnUi(() => Find<Android.Widget.ListView>(Resource.Id.lstArticulos).PerformItemClick(null, 0, 0));
			// The offline copy keeps author and publication date, giving the same line as the
			// online article.
			Expect("Ana Peña - hace 3 horas", () => Text(Resource.Id.txtAuthorPubDate));
		}

		[Fact]
		public void OfflineSectionWithNothingSavedIsEmpty()
		{
			Launch(api.Url);
			Rows(2);
			Nav(Resource.Id.nav_offlinenews);
			Rows(0);
			Assert.Equal(nameof(MainActivity), Top.ToString());
			// Opening an empty offline section records no error in Instrumentation.Errors and
			// stays on MainActivity.
			Assert.Empty(Instrumentation.Errors);
		}
	
		[Fact]
		public void PullToRefreshReloadsTheList()
		{
			// A listener on port 0 gets a free port from the OS and stands in for the picture
			// host. The test then decides when each picture request is answered.
			var pictures = new TcpListener(IPAddress.Loopback, 0);
			pictures.Start();
			byte[] png = new HttpClient().GetByteArrayAsync(api.Url + "img/portada.png").Result;
			string data = SampleApi.Data.Replace("img/portada.png", $"http://127.0.0.1:{((IPEndPoint)pictures.LocalEndpoint).Port}/portada.png");
			// Adjunto now holds an absolute URL to that listener. The shared data file is restored
			// in finally.
			File.WriteAllText(api.DataFile, data);
			try
			{
				Launch(api.Url);
				Rows(2);
				// Accepting without answering holds the app's request for the first row's picture
				// open.
				using (var late = pictures.AcceptTcpClient())
				{
					// A new article with no attachment is put first, so after the refresh row 0
					// shows it and the pictured article moves to row 1.
					File.WriteAllText(api.DataFile, data.Replace("\"covernews\": [", "\"covernews\": [ { \"FuenteID\": \"AC699201-35C3-4138-9320-42BE88BB895A\", \"Titulo\": \"Nueva\", \"Categoria\": \"\", \"Adjunto\": \"\" },"));
					OnUi(() => Find<SwipeRefreshLayout>(Resource.Id.swipeRefresher).PerformRefresh());
					Rows(3);
					Assert.Equal("Nueva", Title(0));
					Assert.False(Find<SwipeRefreshLayout>(Resource.Id.swipeRefresher).Refreshing);
					// The held picture arrives only now, after its row already shows the new
					// article.
					Answer(late, png);
				}
				// The picture that came late stays off the reused row, which now shows an article without one.
				using (var picture = pictures.AcceptTcpClient())
					Answer(picture, png);
				Expect("bitmap 4x3", () => Row(1).Show(Resource.Id.txtNewsImg));
				Assert.Equal("default_img", Row(0).Show(Resource.Id.txtNewsImg));
			}
			finally
			{
				File.WriteAllText(api.DataFile, SampleApi.Data);
				pictures.Stop();
			}
		}

		/// <summary>
		/// Reads request lines up to the blank line that ends the headers, or to end of stream. It
		/// then writes a minimal HTTP/1.1 200 reply with Content-Length and Connection: close,
		/// followed by the PNG bytes. The caller's using closes the connection.
		/// </summary>
		static void Answer(TcpClient client, byte[] png)
		{
			var stream = client.GetStream();
			var request = new StreamReader(stream);
			while (request.ReadLine() is { Length: > 0 }) { }
			stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Type: image/png\r\nContent-Length: {png.Length}\r\nConnection: close\r\n\r\n"));
			stream.Write(png);
		}

		[Fact]
		public void UnreachableApiOffersToTryAgainAndThenLoads()
		{
			int port = NewsApiServer.FreePort();
			// Requests are accepted and then dropped unanswered, so the API looks unreachable.
			// While the listener is stopped, connections are refused.
			var gate = new TcpListener(IPAddress.Loopback, port);
			gate.Start();
			Launch($"http://127.0.0.1:{port}/");
			// While the first request is held, the progress dialog is up. Closing the connection
			// at the end of the using makes the load fail.
			using (var request = gate.AcceptTcpClient())
				Assert.Equal("Cargando: Cargando las noticias, por favor espere…", OnUi(() => Dialogs<ProgressDialog>()?.ToString()));
			gate.Stop();
			Expect("No se pudieron cargar las noticias. [Reintentar]", () => Instrumentation.Snackbar?.ToString());
			Assert.Null(OnUi(() => Dialogs<ProgressDialog>()));
			// The retry loads away from the UI thread, which stays free meanwhile.
			gate.Start();
			// RunOnUiThread is called from the test thread, so the retry is posted rather than
			// awaited, and the test thread is free to accept the request it makes.
			Top.RunOnUiThread(() => Instrumentation.Snackbar.PerformAction());
			using (var request = gate.AcceptTcpClient())
				Assert.True(Task.Run(() => Text(Resource.Id.helperText)).Wait(TimeSpan.FromSeconds(5)));
			gate.Stop();
			Expect("No se pudieron cargar las noticias. [Reintentar]", () => Instrumentation.Snackbar?.ToString());
			// Loaded at last by a pull to refresh, the articles open on a tap, even after a refresh that fails.
			using (new NewsApiServer(SampleApi.Data, port))
			{
				OnUi(() => Find<SwipeRefreshLayout>(Resource.Id.swipeRefresher).PerformRefresh());
				Rows(2);
			}
			var failed = OnUi(() => Instrumentation.Snackbar);
			OnUi(() => Find<SwipeRefreshLayout>(Resource.Id.swipeRefresher).PerformRefresh());
			// Both failures carry the same text, so a new Snackbar object is what shows the second
			// refresh failed.
			Expect(true, () => Instrumentation.Snackbar != failed);
			OnUi(() => Find<Android.Widget.ListView>(Resource.Id.lstArticulos).PerformItemClick(null, 0, 0));
			Expect(nameof(NewsDetailActivity), () => Top?.ToString());
		}

		[Fact]
		public void FuelPricesShowRiseFallAndNoChangeAndTheDrawerLeadsBack()
		{
			Launch(api.Url);
			Rows(2);
			Nav(Resource.Id.nav_bestpricefuel);
			Expect("RD$290.10", () => Text(Resource.Id.txvPremiumPrice));
			// Joins the diff card's background name, the arrow drawable name and the diff text.
			string Diff(int layout, int image, int text) => $"{Text(layout)} {Text(image)} {Text(text)}";
			// 290.10 - 287.60 = +2.50, a rise: the plain tag and the green up arrow.
			Assert.Equal("card_background_tag ic_arrow_up_green +RD$2.50", Diff(Resource.Id.lytPremiumDiff, Resource.Id.imgPremiumDiff, Resource.Id.txvPremiumDiff));
			Assert.Equal("RD$249.00", Text(Resource.Id.txvRegularPrice));
			// 249.00 - 250.00 = -1.00, a fall: the danger tag and the down arrow.
			Assert.Equal("card_background_tag_danger ic_arrow_down_danger -RD$1.00", Diff(Resource.Id.lytRegularDiff, Resource.Id.imgRegularDiff, Resource.Id.txvRegularDiff));
			// 240.00 both weeks, no change: the regular tag, the blue mark and RD$0.00.
			Assert.Equal("card_background_tag_regular ic_normal_blue RD$0.00", Diff(Resource.Id.lytGasoilPremiumDiff, Resource.Id.imgGasoilPremiumDiff, Resource.Id.txvGasoilPremiumDiff));
			// The menu button opens the drawer and changes the toolbar text. Closing the drawer
			// restores it.
			Tap(Resource.Id.menu_button);
			Assert.Equal("Menú Principal", Text(Resource.Id.txtView));
			OnUi(() => Find<DrawerLayout>(Resource.Id.mainDrawerLayout).CloseDrawer((int)GravityFlags.Start));
			Assert.Equal("Precios de los combustibles", Text(Resource.Id.txtView));
			// From the fuel screen the drawer leads back to the cover news list.
			Nav(Resource.Id.nav_covernews);
			Rows(2);
		}
	}
}
