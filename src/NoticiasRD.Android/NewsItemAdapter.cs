/*
 * Binds the loaded article list to ListView rows. GetView fills the title, optional category,
 * relative date, synopsis and source logo, then queues the article image load on a pool thread. A
 * recycled row first has its image reset to the placeholder, and each image view's Tag is set to
 * the article the row now shows. The adapter keeps the caller's list reference, not a copy, plus
 * an image cache sized from the process memory ceiling.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;


using QualaLin.NoticiasRD.BO;

using System.Threading;
using NoticiasRD.Helpers;

namespace NoticiasRD
{
	partial class NewsItemAdapter : BaseAdapter<vw_Articulos>
	{
		/// <summary>
		/// Same list instance MainActivity holds in articulos; the adapter reads it, never changes
		/// it.
		/// </summary>
		List<vw_Articulos> _items;
		Activity _context;
        ImageCache _cache;

		/// <summary>
		/// Each MainActivity load creates a new adapter, and with it a new image cache.
		/// </summary>
		public NewsItemAdapter(Activity context, List<vw_Articulos> items) :base ()
		{
			this._context = context;
			this._items = items;


            CreateImageCache();
		}


        private void CreateImageCache() {
            // One eighth of the maximum heap, in kilobytes. For example, a 256 MB ceiling is
            // 262144 KB, which gives a cache size of 32768.
            int cacheSize = (int)(Java.Lang.Runtime.GetRuntime().MaxMemory() / 1024) / 8;
            _cache = new ImageCache(cacheSize);
        }

        public override vw_Articulos this[int position]
        {
            get
            {
                return _items[position];
            }
        }

        public override int Count
        {
            get
            {
                return _items.Count;
            }
        }

        /// <summary>
        /// Ids are just positions, so they are not stable across reloads.
        /// </summary>
        public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = _items[position];

			var view = convertView;


            // A fresh row is inflated only when there is no view to recycle. A recycled row still
            // shows the previous article's image, so it is reset to the placeholder before reuse.
            if (view == null) {
                view = _context.LayoutInflater.Inflate(Resource.Layout.NewsItem, null);


            } else {
                view.FindViewById<ImageView>(Resource.Id.txtNewsImg).SetImageDrawable(ResourcesCompat.GetDrawable(this._context.Resources, Resource.Drawable.default_img, null));
            
            }

            view.FindViewById<TextView>(Resource.Id.txtTitle).Text = item.Titulo;

            // Visibility is set on both branches because a recycled row may have hidden or shown
            // this field for an earlier item.
            if (item.Categoria.Trim() != string.Empty)
            {
                view.FindViewById<TextView>(Resource.Id.txtCategory).Text = item.Categoria;
                view.FindViewById<TextView>(Resource.Id.txtCategory).Visibility = ViewStates.Visible;
            }
            else
                view.FindViewById<TextView>(Resource.Id.txtCategory).Visibility = ViewStates.Gone;

            // Same reset rule as the category: a missing date hides the field, and a present one
            // shows it again.
            if (item.FechaPublicacion.HasValue)
            {
                view.FindViewById<TextView>(Resource.Id.txtPubDate).Text = Layouts.RelativeTime(item.FechaPublicacion.Value);
                view.FindViewById<TextView>(Resource.Id.txtPubDate).Visibility = ViewStates.Visible;
            }
            else
                view.FindViewById<TextView>(Resource.Id.txtPubDate).Visibility = ViewStates.Gone;

            view.FindViewById<TextView>(Resource.Id.txtDescription).Text = item.Sinopsis;
            // Unknown sources get -1 from the lookup below.
            view.FindViewById<ImageView>(Resource.Id.txtNewspaper).SetImageDrawable(ResourcesCompat.GetDrawable(this._context.Resources, GetDrawableFromNewsSource(item.FuenteID), null));

            // The Tag records which article the image view belongs to at this moment.
            view.FindViewById<ImageView>(Resource.Id.txtNewsImg).Tag = item;
            // The item, the image view and the position are captured for the pool-thread load, so
            // each queued load keeps the values from its own GetView call.
            ThreadPool.QueueUserWorkItem(o => LoadImage(item.Adjunto, view.FindViewById<ImageView>(Resource.Id.txtNewsImg), position));



            return view;
        }

        /// <summary>
        /// Placeholder first, article image second, with cross-fade so the switch can fade between
        /// them.
        /// </summary>
        private TransitionDrawable CreateImageTransition(Drawable img)
        {

            return new TransitionDrawable(new[] {
                    ResourcesCompat.GetDrawable (this._context.Resources, NoticiasRD.Resource.Drawable.default_img, null),
                    img
                }) { CrossFadeEnabled = true };
        }

        /// <summary>
        /// Same eight-entry GUID-to-logo table as in NewsDetailActivity; -1 for any other source.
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
            else if (fuenteID == Guid.Parse("AC699201-35C3-4138-9320-42BE88BB895A"))
                return Resource.Drawable.eldinero;
            else
                return -1;
        }

	}
}
