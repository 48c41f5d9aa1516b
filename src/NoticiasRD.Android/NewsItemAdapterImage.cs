using System;
using System.Net.Http;

using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

namespace NoticiasRD
{
	partial class NewsItemAdapter
	{
		/// <summary>
		/// One client is shared by every image load in the adapter.
		/// </summary>
		static readonly HttpClient http = new HttpClient();

		// The picture at the URL, fetched and decoded; null when it can't be had.
		internal static Bitmap GetImageBitmapFromUrl(string url)
		{
			try
			{
				// Blocks the calling thread until the download ends. Any failure, including a
				// download that can't be decoded, falls to the catch.
				var data = http.GetByteArrayAsync(url).Result;
				return BitmapFactory.DecodeByteArray(data, 0, data.Length);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private void LoadImage(string url, ImageView imageView, int position)
		{
			if (string.IsNullOrEmpty(url))
				return;

			var bitmap = (Bitmap)_cache.Get(url);
			if (bitmap == null)
			{
				bitmap = GetImageBitmapFromUrl(url);
				if (bitmap == null)
					return;
				// Only decoded pictures are cached, so a URL that failed is fetched again next
				// time.
				_cache.Put(url, bitmap);
			}

			_context.RunOnUiThread(() =>
			{
				// The row may have been reused for another article while the picture came.
				if (imageView.Tag != _items[position])
					return;

				var transition = CreateImageTransition(new BitmapDrawable(_context.Resources, bitmap));
				imageView.SetImageDrawable(transition);
				transition.StartTransition(500);
			});
		}
	}
}
