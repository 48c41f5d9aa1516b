/*
 * Shows a screen of fuel prices, each with its change from an earlier period. OnCreate sets up the
 * toolbar and the navigation drawer, shows a blocking progress dialog, then fetches all price
 * records on a thread-pool thread through Layouts.GetGasPrices. Back on the UI thread, it does the
 * same thing for seven fuel codes: it picks that fuel's record from the latest and the earliest
 * period, shows the latest price, and styles a tag by whether the price went down, up or stayed
 * the same. Locals declared in OnCreate are captured and reused by both lambdas and all seven
 * blocks, so the blocks must keep running in sequence. The two drawer handlers only swap a header
 * text while the drawer is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V7.App;
using System.Threading;
using QualaLin.NoticiasRD.BO;
using Android.Net;
using NoticiasRD.Helpers;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;

using Android.Gms.Ads;
using Android.Support.V4.Widget;
using Android.Support.V4.Content.Res;
using System.Dynamic;
using System.Globalization;
using RestSharp;


namespace NoticiasRD
{
    /// <summary>
    /// Locks the screen to portrait, and declares that the activity handles orientation changes
    /// itself instead of being recreated, so the running fetch is not restarted by a rotation.
    /// </summary>
    [Activity(Label = "Noticias.RD", Theme = "@style/Theme.AppCompat.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation)]
    public class GasActivity : AppCompatActivity
    {
        /// <summary>
        /// Builds the whole screen in one pass, and the prices arrive later through the worker
        /// thread and RunOnUiThread. Nothing here is cached across recreations, so each new
        /// instance shows the dialog and fetches again.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Uses the es-DO number format with the currency symbol replaced by "$", so the "C"
            // format gives text like "$255.50" and the "RD" prefix added later turns it into
            // "RD$255.50".
            System.IFormatProvider iFmtProvider = new System.Globalization.CultureInfo("es-DO") { NumberFormat = { CurrencySymbol = "$" } };

            // base.OnCreate must run before SetContentView, and the layout must be set before any
            // FindViewById call below, or those lookups find nothing.
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ActivityGasPrice);

            // These locals are shared by the closures below. The list is filled on the worker
            // thread, and the other four are overwritten by each fuel block in turn on the UI
            // thread, so one block's values never carry into the next.
            IEnumerable<ValuacionCombustible> currentGasPrices = null;
            ValuacionCombustible objValuacion = null;
            decimal currentVal;
            decimal previousVal;
            decimal diff;

            // The layout's toolbar serves as the action bar with its title hidden, because the
            // theme provides no action bar of its own.
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            this.SupportActionBar.SetDisplayShowTitleEnabled(false);

            var mainDrawer = FindViewById<Android.Support.V4.Widget.DrawerLayout>(Resource.Id.mainDrawerLayout);
            // Draws the drawer shadow on the start edge, the same edge the menu button and the
            // toggle open.
            mainDrawer.SetDrawerShadow(ResourcesCompat.GetDrawable(Resources, Resource.Drawable.drawer_shadow, null), (int)GravityFlags.Start);

            var menuButton = FindViewById<ImageButton>(Resource.Id.menu_button);
            // The drawer opens from this custom button because the toolbar shows no home
            // indicator.
            menuButton.Click += delegate {
                mainDrawer.OpenDrawer((int)GravityFlags.Start);
            };

            var mainNavigation = FindViewById<NavigationView>(Resource.Id.nvView);
            // The header and menu are inflated in code rather than from the layout. Every selected
            // item is passed by id, with the drawer and this activity, to Layouts.LoadMenuSection,
            // which decides what to open.
            mainNavigation.InflateHeaderView(Resource.Layout.DrawerHeader);
            mainNavigation.InflateMenu(Resource.Menu.drawermenu);
            mainNavigation.NavigationItemSelected += delegate (object sender, NavigationView.NavigationItemSelectedEventArgs e)
            {
                Layouts.LoadMenuSection(e.MenuItem.ItemId, mainDrawer, this);
            };

            // The toggle is registered as a drawer listener so it follows the drawer's open and
            // close state.
            var mainDrawerToggle = new Android.Support.V7.App.ActionBarDrawerToggle(this, mainDrawer, Resource.Drawable.ic_menu_black_24dp, Resource.Drawable.ic_menu_black_24dp);
            mainDrawer.AddDrawerListener(mainDrawerToggle);

            // These handlers only change the header text; see the two methods at the end.
            mainDrawer.DrawerOpened += MainDrawer_DrawerOpened;
            mainDrawer.DrawerClosed += MainDrawer_DrawerClosed;

            // One price label for each fuel; the latest price is written into it as "RD" plus the
            // formatted value.
            var txvPremiumPrice = FindViewById<TextView>(Resource.Id.txvPremiumPrice);
            var txvRegularPrice = FindViewById<TextView>(Resource.Id.txvRegularPrice);
            var txvGasoilPremiumPrice = FindViewById<TextView>(Resource.Id.txvGasoilPremiumPrice);
            var txvGasoilRegularPrice = FindViewById<TextView>(Resource.Id.txvGasoilRegularPrice);
            var txvKerosenePrice = FindViewById<TextView>(Resource.Id.txvKerosenePrice);
            var txvGLPPrice = FindViewById<TextView>(Resource.Id.txvGLPPrice);
            var txvGNVPrice = FindViewById<TextView>(Resource.Id.txvGNVPrice);

            // Each fuel has a group of three views: a tag layout whose background shows the
            // direction, an arrow icon, and the text of the difference.
            var lytPremiumDiff = FindViewById<LinearLayout>(Resource.Id.lytPremiumDiff);
            var imgPremiumDiff = FindViewById<ImageView>(Resource.Id.imgPremiumDiff);
            var txvPremiumDiff = FindViewById<TextView>(Resource.Id.txvPremiumDiff);

            var lytRegularDiff = FindViewById<LinearLayout>(Resource.Id.lytRegularDiff);
            var imgRegularDiff = FindViewById<ImageView>(Resource.Id.imgRegularDiff);
            var txvRegularDiff = FindViewById<TextView>(Resource.Id.txvRegularDiff);

            var lytGasoilPremiumDiff = FindViewById<LinearLayout>(Resource.Id.lytGasoilPremiumDiff);
            var imgGasoilPremiumDiff = FindViewById<ImageView>(Resource.Id.imgGasoilPremiumDiff);
            var txvGasoilPremiumDiff = FindViewById<TextView>(Resource.Id.txvGasoilPremiumDiff);

            var lytGasoilRegularDiff = FindViewById<LinearLayout>(Resource.Id.lytGasoilRegularDiff);
            var imgGasoilRegularDiff = FindViewById<ImageView>(Resource.Id.imgGasoilRegularDiff);
            var txvGasoilRegularDiff = FindViewById<TextView>(Resource.Id.txvGasoilRegularDiff);

            var lytKeroseneDiff = FindViewById<LinearLayout>(Resource.Id.lytKeroseneDiff);
            var imgKeroseneDiff = FindViewById<ImageView>(Resource.Id.imgKeroseneDiff);
            var txvKeroseneDiff = FindViewById<TextView>(Resource.Id.txvKeroseneDiff);

            var lytGLPDiff = FindViewById<LinearLayout>(Resource.Id.lytGLPDiff);
            var imgGLPDiff = FindViewById<ImageView>(Resource.Id.imgGLPDiff);
            var txvGLPDiff = FindViewById<TextView>(Resource.Id.txvGLPDiff);

            var lytGNVDiff = FindViewById<LinearLayout>(Resource.Id.lytGNVDiff);
            var imgGNVDiff = FindViewById<ImageView>(Resource.Id.imgGNVDiff);
            var txvGNVDiff = FindViewById<TextView>(Resource.Id.txvGNVDiff);




            // The dialog cannot be dismissed by the user, so the screen stays blocked until the
            // worker thread dismisses it once the fetch returns.
            ProgressDialog progress = new ProgressDialog(this);
            progress.SetTitle(Resource.String.emp_dialog_text);
            progress.SetMessage(GetString(Resource.String.emp_sending));
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetCancelable(false);
            progress.SetCanceledOnTouchOutside(false);
            progress.Show();

            // The fetch runs on a thread-pool thread so it does not block the UI thread; every
            // view update is then sent back through RunOnUiThread.
            ThreadPool.QueueUserWorkItem(o =>
            {                                
                // The dialog is dismissed as soon as the records return, before any label is
                // filled in.
                currentGasPrices = Layouts.GetGasPrices();
                progress.Dismiss();

                // The four period bounds are computed once and used by every fuel query. Only
                // maxFechaDesde and minFechaHasta narrow the results; see the worked example in
                // the first fuel block.
                var minFechaDesde = currentGasPrices.Select(p => p.FechaDesde).Min();
                var maxFechaDesde = currentGasPrices.Select(p => p.FechaDesde).Max();
                var minFechaHasta = currentGasPrices.Select(p => p.FechaHasta).Min();
                var maxFechaHasta = currentGasPrices.Select(p => p.FechaHasta).Max();
                



                // Views may only be changed on the UI thread. The seven blocks below are copies of
                // one pattern, differing only in the fuel code and the views they write to.
                this.RunOnUiThread(() =>
                {

                    // Code "P" fills the premium views. No FechaDesde is greater than the maximum,
                    // so the first test keeps only records starting on maxFechaDesde, and the
                    // second test is always true. Example: record A runs from day 1 to day 7 at
                    // 250.00 and record B from day 8 to day 14 at 255.50; maxFechaDesde is day 8,
                    // so B is chosen and currentVal is 255.50.
                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= maxFechaDesde && p.FechaHasta <= maxFechaHasta && p.CombustibleID == "P").FirstOrDefault();
                    // If the fuel has no record for that period, the price is treated as 0.00, so
                    // the label shows RD$0.00 and the difference equals minus the previous price.
                    currentVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    // Here the first test is always true and the second keeps only records ending
                    // on minFechaHasta. In the example, minFechaHasta is day 7, so A is chosen and
                    // previousVal is 250.00, which gives a diff of 5.50. When the data holds only
                    // one period, both queries return the same record and the diff is 0.
                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= minFechaDesde && p.FechaHasta <= minFechaHasta && p.CombustibleID == "P").FirstOrDefault();
                    previousVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    txvPremiumPrice.Text = "RD" + currentVal.ToString("C", iFmtProvider);

                    diff = currentVal - previousVal;


                    // The three branches cover every decimal diff. A drop gets the danger
                    // background and a down arrow, a rise gets the default tag and a green up
                    // arrow, and no change gets the regular tag and a blue icon. In the example,
                    // 5.50 takes the rise branch and shows "+RD$5.50".
                    if (diff < 0)
                    {

                        lytPremiumDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_danger);
                        imgPremiumDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_down_danger, null));
                        // The sign is written by hand and the value passed through Math.Abs, so
                        // the culture's pattern for negative currency never appears in the text. A
                        // diff of -3.25 shows as "-RD$3.25".
                        txvPremiumDiff.Text = "-RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff > 0)
                    {
                        lytPremiumDiff.SetBackgroundResource(Resource.Drawable.card_background_tag);
                        imgPremiumDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_up_green, null));
                        txvPremiumDiff.Text = "+RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }else if (diff == 0)
                    {
                        lytPremiumDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_regular);
                        imgPremiumDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_normal_blue, null));
                        // The zero case uses fixed text instead of the format provider, so it does
                        // not follow changes to iFmtProvider.
                        txvPremiumDiff.Text = "RD$0.00";
                    }

                    // Code "R" fills the regular views, using the same period selection and 0.00
                    // fallback as the premium block.
                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= maxFechaDesde && p.FechaHasta <= maxFechaHasta && p.CombustibleID == "R").FirstOrDefault();
                    currentVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= minFechaDesde && p.FechaHasta <= minFechaHasta && p.CombustibleID == "R").FirstOrDefault();
                    previousVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    txvRegularPrice.Text = "RD" + currentVal.ToString("C", iFmtProvider);
                    diff = currentVal - previousVal;

                    if (diff < 0)
                    {

                        lytRegularDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_danger);
                        imgRegularDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_down_danger, null));
                        txvRegularDiff.Text = "-RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff > 0)
                    {
                        lytRegularDiff.SetBackgroundResource(Resource.Drawable.card_background_tag);
                        imgRegularDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_up_green, null));
                        txvRegularDiff.Text = "+RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff == 0)
                    {
                        lytRegularDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_regular);
                        imgRegularDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_normal_blue, null));
                        txvRegularDiff.Text = "RD$0.00";
                    }


                    // Code "O" fills the gasoil premium views; the period tests are the same as
                    // for "P".
                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= maxFechaDesde && p.FechaHasta <= maxFechaHasta && p.CombustibleID == "O").FirstOrDefault();
                    currentVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= minFechaDesde && p.FechaHasta <= minFechaHasta && p.CombustibleID == "O").FirstOrDefault();
                    previousVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    txvGasoilPremiumPrice.Text = "RD" + currentVal.ToString("C", iFmtProvider);
                    diff = currentVal - previousVal;






                    // Same three-way styling as for premium; only the target views differ.
                    if (diff < 0)
                    {

                        lytGasoilPremiumDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_danger);
                        imgGasoilPremiumDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_down_danger, null));
                        txvGasoilPremiumDiff.Text = "-RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff > 0)
                    {
                        lytGasoilPremiumDiff.SetBackgroundResource(Resource.Drawable.card_background_tag);
                        imgGasoilPremiumDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_up_green, null));
                        txvGasoilPremiumDiff.Text = "+RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff == 0)
                    {
                        lytGasoilPremiumDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_regular);
                        imgGasoilPremiumDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_normal_blue, null));
                        txvGasoilPremiumDiff.Text = "RD$0.00";
                    }

                    // Code "G" fills the gasoil regular views.
                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= maxFechaDesde && p.FechaHasta <= maxFechaHasta && p.CombustibleID == "G").FirstOrDefault();
                    currentVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= minFechaDesde && p.FechaHasta <= minFechaHasta && p.CombustibleID == "G").FirstOrDefault();
                    previousVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    txvGasoilRegularPrice.Text = "RD" + currentVal.ToString("C", iFmtProvider);
                    diff = currentVal - previousVal;
                    if (diff < 0)
                    {

                        lytGasoilRegularDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_danger);
                        imgGasoilRegularDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_down_danger, null));
                        txvGasoilRegularDiff.Text = "-RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff > 0)
                    {
                        lytGasoilRegularDiff.SetBackgroundResource(Resource.Drawable.card_background_tag);
                        imgGasoilRegularDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_up_green, null));
                        txvGasoilRegularDiff.Text = "+RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff == 0)
                    {
                        lytGasoilRegularDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_regular);
                        imgGasoilRegularDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_normal_blue, null));
                        txvGasoilRegularDiff.Text = "RD$0.00";
                    }

                    // Code "K" fills the kerosene views.
                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= maxFechaDesde && p.FechaHasta <= maxFechaHasta && p.CombustibleID == "K").FirstOrDefault();
                    currentVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= minFechaDesde && p.FechaHasta <= minFechaHasta && p.CombustibleID == "K").FirstOrDefault();
                    previousVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    txvKerosenePrice.Text = "RD" + currentVal.ToString("C", iFmtProvider);
                    diff = currentVal - previousVal;

                    if (diff < 0)
                    {

                        lytKeroseneDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_danger);
                        imgKeroseneDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_down_danger, null));
                        txvKeroseneDiff.Text = "-RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff > 0)
                    {
                        lytKeroseneDiff.SetBackgroundResource(Resource.Drawable.card_background_tag);
                        imgKeroseneDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_up_green, null));
                        txvKeroseneDiff.Text = "+RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff == 0)
                    {
                        lytKeroseneDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_regular);
                        imgKeroseneDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_normal_blue, null));
                        txvKeroseneDiff.Text = "RD$0.00";
                    }

                    // Code "L" fills the GLP views.
                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= maxFechaDesde && p.FechaHasta <= maxFechaHasta && p.CombustibleID == "L").FirstOrDefault();
                    currentVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= minFechaDesde && p.FechaHasta <= minFechaHasta && p.CombustibleID == "L").FirstOrDefault();
                    previousVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    txvGLPPrice.Text = "RD" + currentVal.ToString("C", iFmtProvider);
                    diff = currentVal - previousVal;

                    if (diff < 0)
                    {

                        lytGLPDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_danger);
                        imgGLPDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_down_danger, null));
                        txvGLPDiff.Text = "-RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff > 0)
                    {
                        lytGLPDiff.SetBackgroundResource(Resource.Drawable.card_background_tag);
                        imgGLPDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_up_green, null));
                        txvGLPDiff.Text = "+RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff == 0)
                    {
                        lytGLPDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_regular);
                        imgGLPDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_normal_blue, null));
                        txvGLPDiff.Text = "RD$0.00";
                    }


                    // Code "N" fills the GNV views, the last block. Any new fuel needs a matching
                    // trio of views found above and one more copy of this block.
                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= maxFechaDesde && p.FechaHasta <= maxFechaHasta && p.CombustibleID == "N").FirstOrDefault();
                    currentVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    objValuacion = currentGasPrices.Where(p => p.FechaDesde >= minFechaDesde && p.FechaHasta <= minFechaHasta && p.CombustibleID == "N").FirstOrDefault();
                    previousVal = objValuacion != null ? objValuacion.Precio : 0.00M;

                    txvGNVPrice.Text = "RD" + currentVal.ToString("C", iFmtProvider);
                    diff = currentVal - previousVal;

                    if (diff < 0)
                    {
                        lytGNVDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_danger);
                        imgGNVDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_down_danger, null));
                        txvGNVDiff.Text = "-RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff > 0)
                    {
                        lytGNVDiff.SetBackgroundResource(Resource.Drawable.card_background_tag);
                        imgGNVDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_arrow_up_green, null));
                        txvGNVDiff.Text = "+RD" + Math.Abs(diff).ToString("C", iFmtProvider);
                    }
                    else if (diff == 0)
                    {
                        lytGNVDiff.SetBackgroundResource(Resource.Drawable.card_background_tag_regular);
                        imgGNVDiff.SetImageDrawable(ResourcesCompat.GetDrawable(this.Resources, Resource.Drawable.ic_normal_blue, null));
                        txvGNVDiff.Text = "RD$0.00";
                    }

                });


            });
        }

        /// <summary>
        /// When the drawer closes, the header text goes back to the welcome string resource. The
        /// view is looked up again on every event rather than kept in a field.
        /// </summary>
        private void MainDrawer_DrawerClosed(object sender, Android.Support.V4.Widget.DrawerLayout.DrawerClosedEventArgs e)
        {
            FindViewById<TextView>(Resource.Id.txtView).Text = this.Resources.GetString(Resource.String.mainMenuWelcome);
        }

        /// <summary>
        /// While the drawer is open, the same view shows a fixed Spanish label instead of a string
        /// resource, so this text is not localized.
        /// </summary>
        private void MainDrawer_DrawerOpened(object sender, Android.Support.V4.Widget.DrawerLayout.DrawerOpenedEventArgs e)
        {
            FindViewById<TextView>(Resource.Id.txtView).Text = "Menú Principal";
        }
    }
}
