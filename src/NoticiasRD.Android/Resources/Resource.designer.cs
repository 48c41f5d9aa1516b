// Resource ids as Xamarin.Android writes them (aapt's 0x7f… values), one const field per resource.

namespace NoticiasRD
{
	public partial class Resource
	{
		public partial class Array
		{
			public const int onlineNetspaperNames = 0x7f010000;
		}

		public partial class Drawable
		{
			public const int acento = 0x7f020000;
			public const int card_background_tag = 0x7f020001;
			public const int card_background_tag_danger = 0x7f020002;
			public const int card_background_tag_regular = 0x7f020003;
			public const int default_img = 0x7f020004;
			public const int diariolibre = 0x7f020005;
			public const int diginet = 0x7f020006;
			public const int drawer_shadow = 0x7f020007;
			public const int elcaribe = 0x7f020008;
			public const int elcaribesd = 0x7f020009;
			public const int eldinero = 0x7f02000a;
			public const int hoy = 0x7f02000b;
			public const int ic_arrow_down_danger = 0x7f02000c;
			public const int ic_arrow_up_green = 0x7f02000d;
			public const int ic_menu_black_24dp = 0x7f02000e;
			public const int ic_normal_blue = 0x7f02000f;
			public const int listin = 0x7f020010;
		}

		public partial class Id
		{
			public const int mainDrawerLayout = 0x7f030000;
			public const int toolbar = 0x7f030001;
			public const int menu_button = 0x7f030002;
			public const int txtView = 0x7f030003;
			public const int txvPremiumPrice = 0x7f030004;
			public const int lytPremiumDiff = 0x7f030005;
			public const int imgPremiumDiff = 0x7f030006;
			public const int txvPremiumDiff = 0x7f030007;
			public const int txvRegularPrice = 0x7f030008;
			public const int lytRegularDiff = 0x7f030009;
			public const int imgRegularDiff = 0x7f03000a;
			public const int txvRegularDiff = 0x7f03000b;
			public const int txvGasoilPremiumPrice = 0x7f03000c;
			public const int lytGasoilPremiumDiff = 0x7f03000d;
			public const int imgGasoilPremiumDiff = 0x7f03000e;
			public const int txvGasoilPremiumDiff = 0x7f03000f;
			public const int txvGasoilRegularPrice = 0x7f030010;
			public const int lytGasoilRegularDiff = 0x7f030011;
			public const int imgGasoilRegularDiff = 0x7f030012;
			public const int txvGasoilRegularDiff = 0x7f030013;
			public const int txvKerosenePrice = 0x7f030014;
			public const int lytKeroseneDiff = 0x7f030015;
			public const int imgKeroseneDiff = 0x7f030016;
			public const int txvKeroseneDiff = 0x7f030017;
			public const int txvGLPPrice = 0x7f030018;
			public const int lytGLPDiff = 0x7f030019;
			public const int imgGLPDiff = 0x7f03001a;
			public const int txvGLPDiff = 0x7f03001b;
			public const int txvGNVPrice = 0x7f03001c;
			public const int lytGNVDiff = 0x7f03001d;
			public const int imgGNVDiff = 0x7f03001e;
			public const int txvGNVDiff = 0x7f03001f;
			public const int nvView = 0x7f030020;
			public const int articleDetail = 0x7f030021;
			public const int imgNewsImg = 0x7f030022;
			public const int txtTitle = 0x7f030023;
			public const int webBody = 0x7f030024;
			public const int txtHtmlBody = 0x7f030025;
			public const int txtNewspaper = 0x7f030026;
			public const int txtAuthorPubDate = 0x7f030027;
			public const int fab = 0x7f030028;
			public const int adView = 0x7f030029;
			public const int MainDrawer = 0x7f03002a;
			public const int btnSideMenu = 0x7f03002b;
			public const int helperText = 0x7f03002c;
			public const int swipeRefresher = 0x7f03002d;
			public const int lstArticulos = 0x7f03002e;
			public const int MainNavDrawer = 0x7f03002f;
			public const int txtNewsImg = 0x7f030030;
			public const int txtCategory = 0x7f030031;
			public const int txtPubDate = 0x7f030032;
			public const int txtDescription = 0x7f030033;
			public const int article_menu_open_safari = 0x7f030034;
			public const int article_menu_share = 0x7f030035;
			public const int article_menu_save_offline = 0x7f030036;
			public const int nav_covernews = 0x7f030037;
			public const int nav_sportnews = 0x7f030038;
			public const int nav_financialnews = 0x7f030039;
			public const int nav_entertainmentnews = 0x7f03003a;
			public const int nav_scitechnews = 0x7f03003b;
			public const int nav_onlinenewspapers = 0x7f03003c;
			public const int nav_bestpricefuel = 0x7f03003d;
			public const int nav_offlinenews = 0x7f03003e;
		}

		public partial class Layout
		{
			public const int ActivityGasPrice = 0x7f040000;
			public const int Detail = 0x7f040001;
			public const int DrawerHeader = 0x7f040002;
			public const int Main = 0x7f040003;
			public const int NavDrawerHeader = 0x7f040004;
			public const int NewsItem = 0x7f040005;
		}

		public partial class Menu
		{
			public const int article_menu = 0x7f050000;
			public const int drawermenu = 0x7f050001;
			public const int nav_drawer_menu = 0x7f050002;
		}

		public partial class Mipmap
		{
			public const int ic_launcher = 0x7f060000;
		}

		public partial class String
		{
			public const int LoadingText = 0x7f070000;
			public const int LoadingMessage = 0x7f070001;
			public const int NewsLoadingError = 0x7f070002;
			public const int TryAgain = 0x7f070003;
			public const int SlideMenuPrimaryRight = 0x7f070004;
			public const int mainMenuWelcome = 0x7f070005;
			public const int open = 0x7f070006;
			public const int close = 0x7f070007;
			public const int nav_onlinenewspapers = 0x7f070008;
			public const int emp_dialog_text = 0x7f070009;
			public const int emp_sending = 0x7f07000a;
			public const int share_via = 0x7f07000b;
			public const int article_saved_offline = 0x7f07000c;
		}

		public partial class Style
		{
			public const int SplashTheme = 0x7f080000;
		}
	}
}
