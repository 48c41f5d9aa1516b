/*
 * Fetches the bitmap at url and, unless none comes back, sets it on imageView on the UI thread as
 * a transition started over 500 ms.
 */
using Android.Graphics.Drawables;
using Android.Widget;

namespace NoticiasRD
{
	partial class NewsDetailActivity
	{
		private void LoadImage(string url, ImageView imageView)
		{
			var bitmap = NewsItemAdapter.GetImageBitmapFromUrl(url);
			if (bitmap == null)
				return;

			RunOnUiThread(() =>
			{
				var transition = CreateImageTransition(new BitmapDrawable(Resources, bitmap));
				imageView.SetImageDrawable(transition);
				transition.StartTransition(500);
			});
		}
	}
}
